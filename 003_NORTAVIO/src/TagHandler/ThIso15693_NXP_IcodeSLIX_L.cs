/*
 * Adds the AFI password-protection command to the SLI-L set it derives from. The call sends only
 * the tag handle to its native entry point and returns the status unchanged; SLIX2 builds on this
 * class.
 */
namespace NORTAVIO
    {
    namespace TagHandler
        {
        /// <summary>
        /// NXP specific implementation of ISO 15693 tag.
        /// </summary>
        public class ThIso15693_NXP_IcodeSLIX_L : ThIso15693_NXP_IcodeSLI_L
            {
            /// <summary>
            /// Born again command that allows to reset the EAS state if the AFI is password
            /// protected. The private password PWD_AFI must be available.
            /// </summary>
            public int passwordProtectAfi()
                {
                return NativeMethods.nortavio_TagHandler_ThIso15693_NXP_IcodeSLIX_L_passwordProtectAfi(internalTagHandlerSafeHandle.Ptr);
                }
            }
        }
    }
