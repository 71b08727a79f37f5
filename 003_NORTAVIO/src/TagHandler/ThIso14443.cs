/*
 * Tag handler classes for ISO 14443 transponders, arranged as an inheritance chain. Only
 * ThIso14443 and ThIso14443_3 add methods; the other classes exist as distinct types. ThIso14443_3
 * derives from ThIso14443_2, so it also has manufacturerName.
 */
using System;
using System.Text;

namespace NORTAVIO.TagHandler
{
    public class ThIso14443 : ThBase
    {
        public virtual String manufacturerName()
        {
            // Uses the same 1024-character buffer and exception pattern as ThBase.transponderName.
            StringBuilder manufacturerBuffer = new StringBuilder(1024);
            int errorCode = NativeMethods.nortavio_TagHandler_ThIso14443_manufacturerName(this.internalTagHandlerSafeHandle.Ptr, manufacturerBuffer, (UIntPtr)manufacturerBuffer.Capacity);
            if (errorCode != ErrorCode.Ok)
            {
                // Unexpected return value from stub method
                throw new UnexpectedReturnValueFromNativeMethodException(errorCode, "nortavio_TagHandler_ThIso14443_manufacturerName");
            }
            return manufacturerBuffer.ToString();
        }
    }

    public class ThIso14443_2 : ThIso14443
    {
    }

    public class ThIso14443_2_Innovision_Jewel : ThIso14443_2
    {
    }

    public class ThIso14443_2_STM_SR176 : ThIso14443_2
    {
    }

    public class ThIso14443_2_STM_SRIxx : ThIso14443_2
    {
    }

    public class ThIso14443_3 : ThIso14443_2
    {
        /// <summary>
        /// getProtocolInfo and halt return the native status unchanged, and the native call writes
        /// the two out bytes.
        /// </summary>
        public Int32 getProtocolInfo(out Byte maxFrameSize, out Byte protocolType)
        {
            return NativeMethods.nortavio_TagHandler_ThIso14443_3_getProtocolInfo(internalTagHandlerSafeHandle.Ptr, out maxFrameSize, out protocolType);
        }
        public Int32 halt()
        {
            return NativeMethods.nortavio_TagHandler_ThIso14443_3_halt(internalTagHandlerSafeHandle.Ptr);
        }
    }
}
