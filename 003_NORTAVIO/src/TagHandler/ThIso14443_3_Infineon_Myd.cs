/*
 * Exposes one card authentication command, passing the tag handle and three addresses to the
 * driver as UIntPtr and returning the driver's status unchanged.
 */
namespace NORTAVIO.TagHandler
{
    public class ThIso14443_3_Infineon_Myd : ThIso14443_3
    {
        public int authentication(ulong keyTagAddress, ulong authentCounterAddress, bool isEntireCardAuthentication, ulong keyAddressSam)
        {
            return NativeMethods.nortavio_TagHandler_ThIso14443_3_Infineon_Myd_authentication(internalTagHandlerSafeHandle.Ptr, ((System.UIntPtr)keyTagAddress), ((System.UIntPtr)authentCounterAddress), isEntireCardAuthentication, ((System.UIntPtr)keyAddressSam));
        }
    
    }

}
