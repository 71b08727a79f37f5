/*
 * Adds the AFI password-protection command to the SLI-S set it derives from, sending only the tag
 * handle to a SLIX-S native entry point and returning the status unchanged.
 */
namespace NORTAVIO
    {
    namespace TagHandler
        {
        /// <summary>
        /// NXP specific implementation of ISO 15693 tag.
        /// </summary>
        public class ThIso15693_NXP_IcodeSLIX_S : ThIso15693_NXP_IcodeSLI_S
            {
            /// <summary>
            /// Born again command that allows to reset the EAS state if the AFI is password
            /// protected. The private password PWD_AFI must be available.
            /// </summary>
            public int passwordProtectAfi()
                {
                return NativeMethods.nortavio_TagHandler_ThIso15693_NXP_IcodeSLIX_S_passwordProtectAfi(internalTagHandlerSafeHandle.Ptr);
                }
            }
        }
    }
