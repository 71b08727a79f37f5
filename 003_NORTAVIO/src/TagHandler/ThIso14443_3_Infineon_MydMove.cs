/*
 * Forwards block reads and writes, password setting and access, and a counter decrement to the
 * driver over the inherited tag handle. Each method returns the driver's status as is, without
 * throwing. Data moves through NORTAVIO.DataBuffer handles, so read results land in the buffer the
 * caller passes in.
 */
namespace NORTAVIO.TagHandler
{
    public class ThIso14443_3_Infineon_MydMove : ThIso14443_3
    {
        public int read4Blocks(ulong address, NORTAVIO.DataBuffer data)
        {
            // The ulong address becomes a UIntPtr; in a 32-bit process a value above uint.MaxValue
            // throws OverflowException before the driver is called, and a null buffer throws
            // NullReferenceException at data.handle.
            return NativeMethods.nortavio_TagHandler_ThIso14443_3_Infineon_MydMove_read4Blocks(internalTagHandlerSafeHandle.Ptr, ((System.UIntPtr)address), data.handle);
        }
    
        public int write1Block(ulong address, NORTAVIO.DataBuffer data)
        {
            return NativeMethods.nortavio_TagHandler_ThIso14443_3_Infineon_MydMove_write1Block(internalTagHandlerSafeHandle.Ptr, ((System.UIntPtr)address), data.handle);
        }
    
        public int compatibilityWriteCmd(ulong address, NORTAVIO.DataBuffer data)
        {
            return NativeMethods.nortavio_TagHandler_ThIso14443_3_Infineon_MydMove_compatibilityWriteCmd(internalTagHandlerSafeHandle.Ptr, ((System.UIntPtr)address), data.handle);
        }
    
        public int read2Blocks(ulong address, NORTAVIO.DataBuffer data)
        {
            return NativeMethods.nortavio_TagHandler_ThIso14443_3_Infineon_MydMove_read2Blocks(internalTagHandlerSafeHandle.Ptr, ((System.UIntPtr)address), data.handle);
        }
    
        public int write2Blocks(ulong address, NORTAVIO.DataBuffer data)
        {
            return NativeMethods.nortavio_TagHandler_ThIso14443_3_Infineon_MydMove_write2Blocks(internalTagHandlerSafeHandle.Ptr, ((System.UIntPtr)address), data.handle);
        }
    
        public int setPassword(NORTAVIO.DataBuffer password)
        {
            return NativeMethods.nortavio_TagHandler_ThIso14443_3_Infineon_MydMove_setPassword(internalTagHandlerSafeHandle.Ptr, password.handle);
        }
    
        public int access(NORTAVIO.DataBuffer password)
        {
            return NativeMethods.nortavio_TagHandler_ThIso14443_3_Infineon_MydMove_access(internalTagHandlerSafeHandle.Ptr, password.handle);
        }
    
        public int decrement(out ulong counterValue)
        {
            System.UIntPtr counterValueNative = System.UIntPtr.Zero;

            int retVal = NativeMethods.nortavio_TagHandler_ThIso14443_3_Infineon_MydMove_decrement(internalTagHandlerSafeHandle.Ptr, out counterValueNative);
            // counterValue is assigned whether or not the call succeeded, so callers check retVal
            // before trusting it.
            counterValue = (ulong)counterValueNative;
            return retVal;
        }
    
    }

}
