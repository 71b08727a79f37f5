/*
 * Adds combined authentication and multi-block transfer commands, all of which return the raw
 * driver status.
 */
namespace NORTAVIO.TagHandler
{
    public class ThIso14443_3_NXP_MifarePlusSL2 : ThIso14443_3_NXP_MifarePlus
    {
        public int aesAndCrypto1Authenticate(ulong dbAddr, byte keyType, byte keyNo, byte readerKeyIndex)
        {
            return NativeMethods.nortavio_TagHandler_ThIso14443_3_NXP_MifarePlusSL2_aesAndCrypto1Authenticate(internalTagHandlerSafeHandle.Ptr, ((System.UIntPtr)dbAddr), keyType, keyNo, readerKeyIndex);
        }
    
        public int multiBlockRead(ulong firstBlock, ulong blockCount, NORTAVIO.DataBuffer responseData)
        {
            // Both ulong arguments become UIntPtr, so in a 32-bit process either one above
            // uint.MaxValue throws OverflowException before the driver is reached; the result is
            // written into the caller's responseData.
            return NativeMethods.nortavio_TagHandler_ThIso14443_3_NXP_MifarePlusSL2_multiBlockRead(internalTagHandlerSafeHandle.Ptr, ((System.UIntPtr)firstBlock), ((System.UIntPtr)blockCount), responseData.handle);
        }
    
        public int multiBlockWrite(ulong firstBlock, ulong blockCount, NORTAVIO.DataBuffer requestData)
        {
            // Uses the same conversions as multiBlockRead; requestData supplies the bytes to
            // write.
            return NativeMethods.nortavio_TagHandler_ThIso14443_3_NXP_MifarePlusSL2_multiBlockWrite(internalTagHandlerSafeHandle.Ptr, ((System.UIntPtr)firstBlock), ((System.UIntPtr)blockCount), requestData.handle);
        }
    
    }

}
