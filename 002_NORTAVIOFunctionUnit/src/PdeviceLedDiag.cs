/*
 * Holds one diagnostic record of an LED module, which PdeviceLed.readDiagnostic fills; the
 * accessors expose its fields unchanged. With no constructor the struct starts zeroed, so its
 * address port type is PortTypeNone and isValid() is false until a read succeeds. toString hands
 * formatting to the C API.
 */
using NORTAVIO.Internal;

namespace NORTAVIO.FunctionUnit
{
    /// <summary>
    /// Diagnostic values pdevice element of the Led-Modules.
    /// </summary>
    public class PdeviceLedDiag
    {
        internal Native_NORTAVIO_FunctionUnit_PdeviceLedDiag internalPdeviceLedDiag;

        public PdeviceAddress address()
        {
            return new PdeviceAddress(ref internalPdeviceLedDiag.m_address);
        }

        public int intError()
        {
            return internalPdeviceLedDiag.m_intError;
        }

        public int ledState()
        {
            return internalPdeviceLedDiag.m_ledState;
        }

        public int temperature()
        {
            return internalPdeviceLedDiag.m_temperature;
        }

        public int rfDetect()
        {
            return internalPdeviceLedDiag.m_rfDetect;
        }

        public bool isValid()
        {
            // Based on the address only, so a nonzero intError does not make the record invalid
            // here.
            return address().isValid();
        }

        public string toString()
        {
            using (NortavioStringBuffer buffer = new NortavioStringBuffer())
            {
                int ret = NativeMethods.nortavio_FunctionUnit_PdeviceLedDiag_toString(ref internalPdeviceLedDiag, buffer.Ptr);
                if (ret != FunitErrorCode.Ok)
                {
                    throw new UnexpectedReturnValueFromNativeMethodException(ret, "nortavio_FunctionUnit_PdeviceLedDiag_toString");
                }
                return buffer.getString();
            }
        }

    }
}
