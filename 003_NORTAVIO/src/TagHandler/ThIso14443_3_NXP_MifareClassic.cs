/*
 * Sends value-block commands and key authentication to the driver and returns its status.
 * authenticate comes in two overloads: one names a key stored at an address, the other sends the
 * key bytes themselves.
 */
namespace NORTAVIO.TagHandler
{
    public class ThIso14443_3_NXP_MifareClassic : ThIso14443_3
    {
        public int valueCommand(byte command, ulong sourceAddress, uint value, ulong destinationAddress)
        {
            return NativeMethods.nortavio_TagHandler_ThIso14443_3_NXP_MifareClassic_valueCommand(internalTagHandlerSafeHandle.Ptr, command, ((System.UIntPtr)sourceAddress), value, ((System.UIntPtr)destinationAddress));
        }
    
        public int authenticate(ulong firstDataBlock, byte keyType, ulong keyAddress)
        {
            return NativeMethods.nortavio_TagHandler_ThIso14443_3_NXP_MifareClassic_authenticate(internalTagHandlerSafeHandle.Ptr, ((System.UIntPtr)firstDataBlock), keyType, ((System.UIntPtr)keyAddress));
        }
    
        public int authenticate(ulong firstDataBlock, byte keyType, byte [] key)
        {
            // The byte count comes from key.Length, so the whole array is sent; a null key throws
            // NullReferenceException here.
            return NativeMethods.nortavio_TagHandler_ThIso14443_3_NXP_MifareClassic_authenticateWithKey(internalTagHandlerSafeHandle.Ptr, ((System.UIntPtr)firstDataBlock), keyType, key, ((System.UIntPtr)key.Length));
        }
    
    }

}
