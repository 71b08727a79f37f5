/*
 * Adds one Myd command that sets or clears the advanced quiet bit. The bool goes straight to the
 * native call, whose status is returned unchanged.
 */
namespace NORTAVIO
    {
    namespace TagHandler
        {
        /// <summary>
        /// Infineon Myd specific implementation of ISO 15693 tag.
        /// </summary>
        public class ThIso15693_Infineon_Myd : ThIso15693_Infineon
            {
            /// <summary>
            /// Set/reset advanced quiet bit.
            /// </summary>
            /// <param name="enabled">True: Enable advanced quiet mode. False: Disable advanced quiet mode.</param>
            public int setAdvancedQuietBit(bool enabled)
                {
                return NativeMethods.nortavio_TagHandler_ThIso15693_Infineon_Myd_setAdvancedQuietBit(internalTagHandlerSafeHandle.Ptr, enabled);
                }
            }
        }
    }
