/*
 * Adds one authentication that names a key by its reader key index and returns the driver's
 * status.
 */
namespace NORTAVIO.TagHandler
{
    public class ThIso14443_3_NXP_MifarePlusSL1 : ThIso14443_3_NXP_MifarePlus
    {
        public int aesAuthenticate(byte readerKeyIndex)
        {
            return NativeMethods.nortavio_TagHandler_ThIso14443_3_NXP_MifarePlusSL1_aesAuthenticate(internalTagHandlerSafeHandle.Ptr, readerKeyIndex);
        }
    
    }

}
