/*
 * Holds the settings for detecting a reader on a serial port in a Native_NORTAVIO_DetectorSerial
 * record, with one getter and setter per field. The settings are port name, bus address, detection
 * mode, delay and reader-info policy. clear restores the defaults, isValid asks only for a
 * non-empty port name, and toString renders the settings as a colon-separated descriptor.
 * createDetector is a shortcut that starts from the defaults and sets only port and mode.
 */
namespace NORTAVIO
{
    using System;


    public class DetectorSerial
    {
        public const int ModeSlow = 0;
        public const int ModeFast = 1;

        internal Native_NORTAVIO_DetectorSerial internalDetectorSerial;

        public DetectorSerial()
        {
            internalDetectorSerial = new Native_NORTAVIO_DetectorSerial();

            // Fills in the defaults: an empty port, bus address 255, ModeSlow, a delay of 5 and no
            // reader info.
            clear();
        }

        /// <summary>
        /// Returns the COM port.
        /// </summary>
        public System.String comPort()
        {
            return (internalDetectorSerial.m_comPort);
        }

        /// <summary>
        /// Sets the COM port.
        /// </summary>
        public void setComPort(System.String comPort)
        {
            internalDetectorSerial.m_comPort = comPort;
        }

        /// <summary>
        /// Returns the bus address.
        /// </summary>
        public System.Int32 busAddress()
        {
            return (internalDetectorSerial.m_busAddress);
        }

        /// <summary>
        /// Sets the bus address (default: 255).
        /// </summary>
        public void setBusAddress(System.Int32 busAddress)
        {
            internalDetectorSerial.m_busAddress = busAddress;
        }

        /// <summary>
        /// Returns the serial mode.
        /// </summary>
        public System.Int32 mode()
        {
            return (internalDetectorSerial.m_mode);
        }

        /// <summary>
        /// Sets the serial mode (default: 0 = DetectorSerial::ModeSlow).
        /// </summary>
        /// <returns></returns>
        public void setMode(System.Int32 mode)
        {
            internalDetectorSerial.m_mode = mode;
        }

        /// <summary>
        /// Returns the delay.
        /// </summary>
        public System.Int32 delay()
        {
            return (internalDetectorSerial.m_delay);
        }

        /// <summary>
        /// Sets the delay (default: 5).
        /// </summary>
        public void setDelay(System.Int32 delay)
        {
            internalDetectorSerial.m_delay = delay;
        }

        /// <summary>
        /// Returns the info policy.
        /// </summary>
        public NORTAVIO.ReaderInfoPolicy readerInfoPolicy()
        {
            return (internalDetectorSerial.m_readerInfoPolicy);
        }

        /// <summary>
        /// Sets the info policy (default: 0 = ReaderInfoPolicy::PolicyNoReaderInfo).
        /// </summary>
        /// <returns></returns>
        public void setReaderInfoPolicy(ReaderInfoPolicy readerInfoPolicy)
        {
            internalDetectorSerial.m_readerInfoPolicy = readerInfoPolicy;
        }

        /// <summary>
        /// Clear the internal data.
        /// </summary>
        public void clear()
        {
            internalDetectorSerial.m_comPort = "";
            internalDetectorSerial.m_busAddress = 255;
            internalDetectorSerial.m_mode = ModeSlow;
            internalDetectorSerial.m_readerInfoPolicy = ReaderInfoPolicy.NoReaderInfo;
            internalDetectorSerial.m_delay = 5;
        }

        /// <summary>
        /// Is the internal data valid?
        /// </summary>
        /// <returns></returns>
        public System.Boolean isValid()
        {
            // Only the port name decides validity; bus address, mode and delay are never
            // range-checked. A null or empty port makes the object invalid.
            return (false == System.String.IsNullOrEmpty(internalDetectorSerial.m_comPort));
        }

        /// <summary>
        /// Returns the detector as a raw string.
        /// </summary>
        /// <returns></returns>
        public System.String toString()
        {
            // With port COM3 and the defaults this gives
            // COM:Device=COM3:BusAddress=255:DetectMode=0:DetectDelay=5. The reader-info policy is
            // not part of the text.
            return "COM:Device=" + internalDetectorSerial.m_comPort + ":BusAddress=" + internalDetectorSerial.m_busAddress.ToString() + ":DetectMode=" + internalDetectorSerial.m_mode.ToString() + ":DetectDelay=" + internalDetectorSerial.m_delay.ToString();
        }

        public override System.String ToString()
        {
            return toString();
        }

        /// <summary>
        /// Returns the serial detector for a defined COM port and a defined mode.
        /// The bus address is 255.
        /// </summary>
        public static DetectorSerial createDetector(System.String comPort, System.Int32 mode)
        {
            DetectorSerial detector = new DetectorSerial();

            detector.setComPort(comPort);
            // The mode is stored without checking it against ModeSlow or ModeFast. Every other
            // field keeps the default set by the constructor, so the bus address stays 255 and the
            // delay 5.
            detector.setMode(mode);

            return detector;
        }
    }
}
