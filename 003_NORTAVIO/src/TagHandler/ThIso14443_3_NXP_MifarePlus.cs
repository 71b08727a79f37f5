/*
 * Adds a query of the driver's last error source to the inherited commands and returns its raw
 * value.
 */
namespace NORTAVIO.TagHandler
{
    public class ThIso14443_3_NXP_MifarePlus : ThIso14443_3_NXP_MifareClassic
    {
        public int lastErrorSource()
        {
            return NativeMethods.nortavio_TagHandler_ThIso14443_3_NXP_MifarePlus_lastErrorSource(internalTagHandlerSafeHandle.Ptr);
        }
    
    }

}
