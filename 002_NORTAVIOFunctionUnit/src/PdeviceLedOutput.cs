/*
 * Describes one LED output command, made of a blink mode, a color code and a hold time, which
 * PdeviceLed.setOutput sends through its native struct. The default constructor produces a
 * cleared, invalid command. The three-argument constructor stores its values without any
 * validation.
 */
namespace NORTAVIO.FunctionUnit
{
    /// <summary>
    /// Data structure for led module output.
    /// </summary>
    public class PdeviceLedOutput
    {
        public const int ModeOff = 0;
        public const int Mode1Hz = 1;
        public const int Mode2Hz = 2;
        public const int Mode4Hz = 4;
        public const int Mode8Hz = 8;
        /// <summary>
        /// ModeOn uses 255, so the mode values are not all blink frequencies.
        /// </summary>
        public const int ModeOn = 255;

        public const int ColorRed = 1;
        public const int ColorCyan = 2;
        public const int ColorMagenta = 3;
        public const int ColorBlue = 4;
        public const int ColorGreen = 5;
        public const int ColorYellow = 6;
        public const int ColorWhite = 7;

        internal Native_NORTAVIO_FunctionUnit_PdeviceLedOutput internalPdeviceLedOutput;

        public PdeviceLedOutput()
        {
            clear();
        }

        /// <summary>
        /// Example: new PdeviceLedOutput(Mode2Hz, ColorGreen) stores mode 2, color 5 and hold time
        /// 0, and isValid() is true.
        /// </summary>
        public PdeviceLedOutput(int mode, int color, uint holdTime = 0)
        {
            internalPdeviceLedOutput.m_mode = mode;
            internalPdeviceLedOutput.m_color = color;
            internalPdeviceLedOutput.m_holdTime = holdTime;
        }

        public int mode()
        {
            return internalPdeviceLedOutput.m_mode;
        }

        public int color()
        {
            return internalPdeviceLedOutput.m_color;
        }

        public uint holdTime()
        {
            return internalPdeviceLedOutput.m_holdTime;
        }

        public void clear()
        {
            // A mode of -1 is what makes isValid() false for a cleared command.
            internalPdeviceLedOutput.m_mode = -1;
            internalPdeviceLedOutput.m_color = -1;
            internalPdeviceLedOutput.m_holdTime = 0;
        }

        public bool isValid()
        {
            // Only the mode is checked, so a color of -1 with mode 0 still counts as valid.
            return mode() >= 0;
        }
    }

}
