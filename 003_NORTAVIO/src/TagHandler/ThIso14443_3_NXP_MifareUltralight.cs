/*
 * Offers reader-key authentication and a version query. getVersion writes its answer into the
 * caller's buffer, and both methods return the driver's status.
 */
namespace NORTAVIO.TagHandler
{
    public class ThIso14443_3_NXP_MifareUltralight : ThIso14443_3
    {
        public int authenticate(byte readerKeyIndex)
        {
            return NativeMethods.nortavio_TagHandler_ThIso14443_3_NXP_MifareUltralight_authenticate(internalTagHandlerSafeHandle.Ptr, readerKeyIndex);
        }
    
        public int getVersion(NORTAVIO.DataBuffer responseData)
        {
            return NativeMethods.nortavio_TagHandler_ThIso14443_3_NXP_MifareUltralight_getVersion(internalTagHandlerSafeHandle.Ptr, responseData.handle);
        }
    
    }

}
