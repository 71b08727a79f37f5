/*
 * Exposes the identity and revision record of a pdevice, which readInfo on a people counter or LED
 * element fills through a native struct. The accessors read single fields, and the two string
 * methods let the native side format the software type or the whole record. Without a constructor
 * the struct starts zeroed, so its embedded port type equals PortTypeNone and isValid() stays
 * false until a read succeeds.
 */
using NORTAVIO.Internal;

namespace NORTAVIO.FunctionUnit
{
    /// <summary>
    /// Pdevice extended information.
    /// </summary>
    public class PdeviceInfo
    {
        /// <summary>
        /// A device is equipped with the HF people counter software.
        /// </summary>
        public const int SwTypeHfPeopleCounter = 13;

        /// <summary>
        /// A device is equipped with the LED software.
        /// </summary>
        public const int SwTypeLed = 14;

        internal Native_NORTAVIO_FunctionUnit_PdeviceInfo internalPdeviceInfo;

        public PdeviceAddress address()
        {
            return new PdeviceAddress(ref internalPdeviceInfo.m_address);
        }

        /// <summary>
        /// Compare the result with SwTypeHfPeopleCounter (13) or SwTypeLed (14). These codes differ
        /// from PdeviceElement's type codes, where the people counter is 1 and the LED 3.
        /// </summary>
        public int swType()
        {
            return internalPdeviceInfo.m_swType;
        }

        public int hwType()
        {
            return internalPdeviceInfo.m_hwType;
        }

        public int swMajorRevision()
        {
            return internalPdeviceInfo.m_swMajorRevision;
        }

        public int swMinorRevision()
        {
            return internalPdeviceInfo.m_swMinorRevision;
        }

        public int swDevelRevision()
        {
            return internalPdeviceInfo.m_swDevelRevision;
        }

        public int rxBuffer()
        {
            return internalPdeviceInfo.m_rxBuffer;
        }

        public int txBuffer()
        {
            return internalPdeviceInfo.m_txBuffer;
        }

        public int hwInfo()
        {
            return internalPdeviceInfo.m_hwInfo;
        }

        public int dHw()
        {
            return internalPdeviceInfo.m_dHw;
        }

        public int aHw()
        {
            return internalPdeviceInfo.m_aHw;
        }

        public int portType()
        {
            // Read from the info struct's own field, separate from address().portType().
            return internalPdeviceInfo.m_portType;
        }

        public bool isValid()
        {
            // Validity depends only on the embedded address, not on the type or revision fields.
            return address().isValid();
        }

        /// <summary>
        /// Returns a string for the software type.
        /// </summary>
        public string swTypeToString()
        {
            // The native call formats the software type into the buffer, and a nonzero status
            // throws. The buffer is disposed only after the string has been produced.
            using (NortavioStringBuffer buffer = new NortavioStringBuffer())
            {
                int ret = NativeMethods.nortavio_FunctionUnit_PdeviceInfo_swTypeToString(ref internalPdeviceInfo, buffer.Ptr);
                if (ret != FunitErrorCode.Ok)
                {
                    throw new UnexpectedReturnValueFromNativeMethodException(ret, "nortavio_FunctionUnit_PdeviceInfo_swTypeToString");
                }
                return buffer.getString();
            }
        }

        public string toString()
        {
            using (NortavioStringBuffer buffer = new NortavioStringBuffer())
            {
                // Lets the native side format the whole info record. The same status check and
                // buffer lifetime apply as in swTypeToString.
                int ret = NativeMethods.nortavio_FunctionUnit_PdeviceInfo_toString(ref internalPdeviceInfo, buffer.Ptr);
                if (ret != FunitErrorCode.Ok)
                {
                    throw new UnexpectedReturnValueFromNativeMethodException(ret, "nortavio_FunctionUnit_PdeviceInfo_toString");
                }
                return buffer.getString();
            }
        }
    }
}
