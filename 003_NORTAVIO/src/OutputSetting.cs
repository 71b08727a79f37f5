/*
 * One output command for IO.setOutput: which output, its mode, frequency and hold time, held in
 * the native record that setOutput adds to the native list.
 */

namespace NORTAVIO
{
    /// <summary>
    /// Represents the setting of one output.
    /// </summary>
    public class OutputSetting
    {
        internal Native_NORTAVIO_OutputSetting internalOutputSetting;

        /// <summary>
        /// Constructor.
        /// </summary>
        /// <param name="number">Output number.</param>
        /// <param name="mode">Output mode.</param>
        /// <param name="frequency">Output frequency.</param>
        /// <param name="holdTime">Hold time.</param>
        public OutputSetting(byte number, byte mode, byte frequency, uint holdTime)
        {
            internalOutputSetting.m_number = number;
            internalOutputSetting.m_mode = mode;
            internalOutputSetting.m_frequency = frequency;
            internalOutputSetting.m_holdTime = holdTime;
        }
    }
}
