/*
 * Carries the four counter values of an HF people counter (two detectors with two counters each)
 * between managed code and the native struct used by getCounterValues and setCounterValues. The
 * getters read the struct and the setters change only this object's struct. Nothing reaches the
 * device until setCounterValues is called with the object.
 */
namespace NORTAVIO.FunctionUnit
{
    /// <summary>
    /// Configuration for the people counter system.
    /// </summary>
    public class PdevicePeopleCounterValues
    {
        /// <summary>
        /// No constructor initialises the struct, so all fields start at zero and
        /// address().isValid() is false until getCounterValues fills it.
        /// </summary>
        internal Native_NORTAVIO_FunctionUnit_PdevicePeopleCounterValues internalPdevicePeopleCounterValues;

        /// <summary>
        /// Returns the address of the pdevice.
        ///
        /// This variable is read-only.
        /// </summary>
        public PdeviceAddress address()
        {
            // There is no setter, so the address comes only from a native fill.
            return new PdeviceAddress(ref internalPdevicePeopleCounterValues.m_address);
        }
        /// <summary>
        /// First detector, counter 1.
        /// </summary>
        public uint detector1Counter1()
        {
            return internalPdevicePeopleCounterValues.m_detector1Counter1;
        }
        /// <summary>
        /// First detector, counter 2.
        /// </summary>
        public uint detector1Counter2()
        {
            return internalPdevicePeopleCounterValues.m_detector1Counter2;
        }
        /// <summary>
        /// Second detector, counter 1.
        /// </summary>
        public uint detector2Counter1()
        {
            return internalPdevicePeopleCounterValues.m_detector2Counter1;
        }
        /// <summary>
        /// Second detector, counter 2.
        /// </summary>
        public uint detector2Counter2()
        {
            return internalPdevicePeopleCounterValues.m_detector2Counter2;
        }

        /// <summary>
        /// Returns true, if address() is valid and can be used.
        /// </summary>
        public bool isValid()
        {
            // True after a successful getCounterValues has written a port type; the counters
            // themselves are not checked.
            return address().isValid();
        }

        /// <summary>
        /// First detector, counter 1.
        /// </summary>
        public void setDetector1Counter1(uint value)
        {
            // Example: after getCounterValues reads 10 here, setDetector1Counter1(0) changes this
            // object alone. The device is not contacted until setCounterValues sends the object.
            internalPdevicePeopleCounterValues.m_detector1Counter1 = value;
        }

        /// <summary>
        /// First detector, counter 2.
        /// </summary>
        public void setDetector1Counter2(uint value)
        {
            internalPdevicePeopleCounterValues.m_detector1Counter2 = value;
        }
        /// <summary>
        /// Second detector, counter 1.
        /// </summary>
        public void setDetector2Counter1(uint value)
        {
            internalPdevicePeopleCounterValues.m_detector2Counter1 = value;
        }
        /// <summary>
        /// Second detector, counter 2.
        /// </summary>
        public void setDetector2Counter2(uint value)
        {
            internalPdevicePeopleCounterValues.m_detector2Counter2 = value;
        }
    }
}
