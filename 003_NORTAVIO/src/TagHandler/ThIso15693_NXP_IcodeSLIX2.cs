/*
 * Adds I-CODE SLIX2 commands on top of the SLIX-L chain it derives from, which already supplies
 * the SLI-L password, destroy and privacy calls. The additions read the EPC and signature, fill
 * the NXP SystemInfo, and manage page protection and password protection mode. Each method hands
 * the tag handle and its arguments to a SLIX2 native entry point and returns the status unchanged.
 */
using System;

namespace NORTAVIO
    {
    namespace TagHandler
        {
        /// <summary>
        /// NXP specific implementation of ISO 15693 tag.
        /// </summary>
        public class ThIso15693_NXP_IcodeSLIX2 : ThIso15693_NXP_IcodeSLIX_L
            {
            /// <summary>
            /// Get the EPC (Electronic Product Code).
            /// </summary>
            /// <param name="epc">Tag EPC.</param>
            public int readEpc(DataBuffer epc)
                {
                return NativeMethods.nortavio_TagHandler_ThIso15693_NXP_IcodeSLIX2_readEpc(internalTagHandlerSafeHandle.Ptr, epc.handle);
                }

            /// <summary>
            /// Get system information of tag.
            /// </summary>
            /// <param name="systemInfo">Buffer of system information.</param>
            public int getSystemInformation(SystemInfo systemInfo)
                {
                // SystemInfo resolves to the NXP container, whose featureFlags getter holds the
                // SLIX2 flags. The struct is written in place through ref.
                return NativeMethods.nortavio_TagHandler_ThIso15693_NXP_IcodeSLIX2_getSystemInformation(internalTagHandlerSafeHandle.Ptr, ref systemInfo.internalSystemInfo);
                }

            /// <summary>
            /// Protect Page.
            /// Command is applicable in state State_Selected or State_Addressed.
            /// </summary>
            /// <param name="ppa">The page for which the command is executed.</param>
            /// <param name="extProtectionStatus">The protection status to set.</param>
            public int protectPage(byte ppa, byte extProtectionStatus)
                {
                // ppa and the status byte are passed unchanged. This takes a byte page, unlike the
                // UInt64 page of the SLI-S variant, because SLIX2 does not derive from SLI-S.
                return NativeMethods.nortavio_TagHandler_ThIso15693_NXP_IcodeSLIX2_protectPage(internalTagHandlerSafeHandle.Ptr, ppa, extProtectionStatus);
                }

            /// <summary>
            /// Lock Page Protection Condition.
            /// Command is applicable in state State_Selected or State_Addressed.
            /// </summary>
            /// <param name="pageNumber">The page for which the command is executed.</param>
            public int lockPageProtectionCondition(UInt64 pageNumber)
                {
                // pageNumber is narrowed to nuint before the native call.
                return NativeMethods.nortavio_TagHandler_ThIso15693_NXP_IcodeSLIX2_lockPageProtectionCondition(internalTagHandlerSafeHandle.Ptr, (nuint)pageNumber);
                }

            /// <summary>
            /// Enable/disable password protection mode.
            /// </summary>
            /// <param name="enable"></param>
            public int passwordProtection(bool enable)
                {
                // true switches password protection on and false switches it off; the bool is
                // passed straight through.
                return NativeMethods.nortavio_TagHandler_ThIso15693_NXP_IcodeSLIX2_passwordProtection(internalTagHandlerSafeHandle.Ptr, enable);
                }

            /// <summary>
            /// Read Signature.
            /// Command is applicable in state State_Selected or State_Addressed.
            /// </summary>
            /// <param name="signature">Buffer for the signature.</param>
            public int readSignature(DataBuffer signature)
                {
                return NativeMethods.nortavio_TagHandler_ThIso15693_NXP_IcodeSLIX2_readSignature(internalTagHandlerSafeHandle.Ptr, signature.handle);
                }
            }
        }
    }
