/*
 * Adds I-CODE SLI-S commands over SLI-L, from which it also inherits destroy and the password
 * calls. The additions are an EPC read, page protection with ProtectionStatus, block protection
 * status, a separate destroy command and password protection. Page commands need password-gated
 * authentication first, and lockPageProtectionCondition fixes whatever protectPage last set. Each
 * method forwards to an SLI-S native entry point and returns the status unchanged.
 */
using System;

namespace NORTAVIO
    {
    namespace TagHandler
        {
        /// <summary>
        /// NXP specific implementation of ISO 15693 tag.
        /// </summary>
        public class ThIso15693_NXP_IcodeSLI_S : ThIso15693_NXP_IcodeSLI_L
            {
            /// <summary>
            /// Get the EPC (Electronic Product Code).
            /// </summary>
            /// <param name="epc">EPC data. 96 bit.</param>
            public int readEpc(DataBuffer epc)
                {
                // A 96-bit EPC fills 12 bytes of the buffer.
                return NativeMethods.nortavio_TagHandler_ThIso15693_NXP_IcodeSLI_S_readEpc(internalTagHandlerSafeHandle.Ptr, epc.handle);
                }

            /// <summary>
            /// Protect Page.
            /// This command is only available after the password gated access has been authenticated.
            /// If issued on a non authenticated I-CODE SLIX-S the returned protection status is public.
            /// </summary>
            /// <param name="pageNumber">The page for which the command is executed.</param>
            /// <param name="protectionStatus">The protection status to set.</param>
            public int protectPage(UInt64 pageNumber, ProtectionStatus protectionStatus)
                {
                // The enum is passed unchanged, so ReadWriteProtected sends 0x11, the read bit
                // 0x01 plus the write bit 0x10. The page number is narrowed to nuint.
                return NativeMethods.nortavio_TagHandler_ThIso15693_NXP_IcodeSLI_S_protectPage(internalTagHandlerSafeHandle.Ptr, (nuint)pageNumber, protectionStatus);
                }

            /// <summary>
            /// Lock page protection state.
            /// This command is only available after the password gated access has been authenticated.
            /// </summary>
            /// <param name="pageNumber">The page for which the command is executed.</param>
            public int lockPageProtectionCondition(UInt64 pageNumber)
                {
                // Irreversible, so call protectPage with the final status before locking.
                return NativeMethods.nortavio_TagHandler_ThIso15693_NXP_IcodeSLI_S_lockPageProtectionCondition(internalTagHandlerSafeHandle.Ptr, (nuint)pageNumber);
                }

            /// <summary>
            /// Get block security status of multiple blocks.
            /// </summary>
            /// <param name="firstDataBlock">Number of first data block.</param>
            /// <param name="noOfDataBlocks">Number of data blocks.</param>
            /// <param name="securityStatus">Data buffer for each block's security status.</param>
            public int getMultipleBlockProtectionStatus(UInt64 firstDataBlock, UInt64 noOfDataBlocks, DataBuffer securityStatus)
                {
                // One status entry per block, for example 3 entries for blocks 10 to 12 when
                // firstDataBlock is 10 and noOfDataBlocks is 3.
                return NativeMethods.nortavio_TagHandler_ThIso15693_NXP_IcodeSLI_S_getMultipleBlockProtectionStatus(internalTagHandlerSafeHandle.Ptr, (nuint)firstDataBlock, (nuint)noOfDataBlocks, securityStatus.handle);
                }

            /// <summary>
            /// Destroy I-CODE SLI-S.
            /// </summary>
            public int destroySLI_S()
                {
                // Separate from the inherited destroy(); this method calls the SLI-S native entry
                // point.
                return NativeMethods.nortavio_TagHandler_ThIso15693_NXP_IcodeSLI_S_destroySLI_S(internalTagHandlerSafeHandle.Ptr);
                }

            /// <summary>
            /// Enable/disable password protection.
            /// </summary>
            /// <param name="enable">True: Set enablePasswordControl bit (password protection enabled). False: Reset enablePasswordControl bit (password protection disabled).</param>
            public int passwordProtection(bool enable)
                {
                return NativeMethods.nortavio_TagHandler_ThIso15693_NXP_IcodeSLI_S_passwordProtection(internalTagHandlerSafeHandle.Ptr, enable);
                }
            }
        }
    }
