/*
 * Holds one diagnostic record of an HF people counter, which PdeviceHfPeopleCounter.readDiagnostic
 * fills through a native struct. toString formats the record on the native side.
 */
using NORTAVIO.Internal;

namespace NORTAVIO.FunctionUnit
{
    /// <summary>
    /// Diagnostic values for a person counter system.
    /// </summary>
    public class PdeviceHfPcDiag
    {
        internal Native_NORTAVIO_FunctionUnit_PdeviceHfPcDiag internalPdeviceHfPcDiag;

        public PdeviceHfPcDiag()
        {
            // The address is cleared and the internal error set to -1, so isValid() stays false
            // until a successful read stores a real port type.
            PdeviceAddress.clear(ref internalPdeviceHfPcDiag.m_address);
            internalPdeviceHfPcDiag.m_intError = -1;
        }

        public PdeviceAddress address()
        {
            return new PdeviceAddress(ref internalPdeviceHfPcDiag.m_address);
        }

        public int intError()
        {
            return internalPdeviceHfPcDiag.m_intError;
        }

        public int rfDetect()
        {
            return internalPdeviceHfPcDiag.m_rfDetect;
        }

        public bool isValid()
        {
            // Validity comes from the address alone; intError and rfDetect are not checked.
            return address().isValid();
        }

        public string toString()
        {
            using (NortavioStringBuffer buffer = new NortavioStringBuffer())
            {
                int ret = NativeMethods.nortavio_FunctionUnit_PdeviceHfPcDiag_toString(ref internalPdeviceHfPcDiag, buffer.Ptr);
                if (ret != FunitErrorCode.Ok)
                {
                    throw new UnexpectedReturnValueFromNativeMethodException(ret, "nortavio_FunctionUnit_PdeviceHfPcDiag_toString");
                }
                return buffer.getString();
            }
        }

    }
}
