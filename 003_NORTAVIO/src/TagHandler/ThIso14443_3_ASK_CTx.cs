/*
 * Reads four one-byte identification codes from a card through the driver. Each getter sends one
 * request over the tag handle inherited from ThIso14443_3. All four follow the same pattern: a
 * zero-initialised out byte, a native call, and an exception carrying the status and the native
 * function name if the status is not zero. A caller therefore never receives the placeholder after
 * a failure.
 */
namespace NORTAVIO.TagHandler
{
    public class ThIso14443_3_ASK_CTx : ThIso14443_3
    {
        public byte productCode()
        {
            // Placeholder needed for the out argument; it is returned only when the native call
            // reports zero.
            byte productCode = 0;

            int nativeMethodRetVal = NativeMethods.nortavio_TagHandler_ThIso14443_3_ASK_CTx_productCode(internalTagHandlerSafeHandle.Ptr, out productCode);
            // Zero is the only success status; any other code, for example 1, raises
            // UnexpectedReturnValueFromNativeMethodException instead of returning the byte.
            if(nativeMethodRetVal != ErrorCode.Ok)
            {
                throw new NORTAVIO.UnexpectedReturnValueFromNativeMethodException(nativeMethodRetVal, "nortavio_TagHandler_ThIso14443_3_ASK_CTx_productCode");
            }

            return productCode;
        }
    
        public byte fabCode()
        {
            byte fabCode = 0;

            int nativeMethodRetVal = NativeMethods.nortavio_TagHandler_ThIso14443_3_ASK_CTx_fabCode(internalTagHandlerSafeHandle.Ptr, out fabCode);
            if(nativeMethodRetVal != ErrorCode.Ok)
            {
                throw new NORTAVIO.UnexpectedReturnValueFromNativeMethodException(nativeMethodRetVal, "nortavio_TagHandler_ThIso14443_3_ASK_CTx_fabCode");
            }

            return fabCode;
        }
    
        public byte appCode()
        {
            byte appCode = 0;

            int nativeMethodRetVal = NativeMethods.nortavio_TagHandler_ThIso14443_3_ASK_CTx_appCode(internalTagHandlerSafeHandle.Ptr, out appCode);
            if(nativeMethodRetVal != ErrorCode.Ok)
            {
                throw new NORTAVIO.UnexpectedReturnValueFromNativeMethodException(nativeMethodRetVal, "nortavio_TagHandler_ThIso14443_3_ASK_CTx_appCode");
            }

            return appCode;
        }
    
        public byte embedderCode()
        {
            byte embedderCode = 0;

            int nativeMethodRetVal = NativeMethods.nortavio_TagHandler_ThIso14443_3_ASK_CTx_embedderCode(internalTagHandlerSafeHandle.Ptr, out embedderCode);
            if(nativeMethodRetVal != ErrorCode.Ok)
            {
                throw new NORTAVIO.UnexpectedReturnValueFromNativeMethodException(nativeMethodRetVal, "nortavio_TagHandler_ThIso14443_3_ASK_CTx_embedderCode");
            }

            return embedderCode;
        }
    
    }

}
