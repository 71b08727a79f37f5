/*
 * Adds I-CODE DNA commands on top of the I-CODE SLI set it derives from: EAS and AFI password
 * protection, EAS id writes, random numbers, the NXP system information, page protection,
 * signature reads, configuration memory access and random id selection. Every method sends
 * internalTagHandlerSafeHandle.Ptr and its arguments to a DNA native entry point and returns the
 * status unchanged. Page protection and pickRandomId need prior authentication.
 * lockPageProtectionCondition cannot be undone, so protectPage settings must be final before it
 * runs.
 */
using System;

namespace NORTAVIO
    {
    namespace TagHandler
        {
        /// <summary>
        /// NXP specific implementation of ISO 15693 tag.
        /// </summary>
        public class ThIso15693_NXP_IcodeDNA : ThIso15693_NXP_IcodeSLI
            {
            /// <summary>
            /// Born again command that allows to reset the EAS state if the EAS is password
            /// protected. The private password PWD_EAS must be available.
            /// </summary>
            public int passwordProtectEas()
                {
                return NativeMethods.nortavio_TagHandler_ThIso15693_NXP_IcodeDNA_passwordProtectEas(internalTagHandlerSafeHandle.Ptr);
                }

            /// <summary>
            /// Born again command that allows to reset the EAS state if the AFI is password
            /// protected. The private password PWD_AFI must be available.
            /// </summary>
            public int passwordProtectAfi()
                {
                return NativeMethods.nortavio_TagHandler_ThIso15693_NXP_IcodeDNA_passwordProtectAfi(internalTagHandlerSafeHandle.Ptr);
                }

            /// <summary>
            /// Write the protection EAS id to a new id selected by the application.
            /// </summary>
            /// <param name="easId">The new EAS id.</param>
            public int writeEasId(DataBuffer easId)
                {
                // easId goes by handle, and its length is not checked here.
                return NativeMethods.nortavio_TagHandler_ThIso15693_NXP_IcodeDNA_writeEasId(internalTagHandlerSafeHandle.Ptr, easId.handle);
                }

            /// <summary>
            /// Get a random number
            /// </summary>
            /// <param name="randomNo">The random number.</param>
            public int getRandomNumber(out ulong randomNo)
                {
                // The native call writes a nuint, so the value is read into this local and widened
                // into the ulong out parameter. It is assigned even when the status signals
                // failure.
                nuint outRandomNo = 0; // create temporary object to avoid warning: out parameter must be assigned to before control leaves the current method
                var returnValue   = NativeMethods.nortavio_TagHandler_ThIso15693_NXP_IcodeDNA_getRandomNumber(internalTagHandlerSafeHandle.Ptr, out outRandomNo);
                randomNo = outRandomNo;
                return returnValue;
                }

            /// <summary>
            /// Get the system information based on the get standard system information and the NXP system
            /// information commands.
            /// </summary>
            /// <param name="systemInfo">The system information container.</param>
            public int getSystemInformation(SystemInfo systemInfo)
                {
                // SystemInfo here resolves to ThIso15693_NXP.SystemInfo, so this is an overload
                // beside the inherited getSystemInformation(SystemInfo, bool), not a replacement.
                // The struct is written in place through ref.
                return NativeMethods.nortavio_TagHandler_ThIso15693_NXP_IcodeDNA_getSystemInformation(internalTagHandlerSafeHandle.Ptr, ref systemInfo.internalSystemInfo);
                }

            /// <summary>
            /// Protect a page address. If page protection is enabled it is still required that the extended protection condition protection code
            /// (ppa field) is set. The RD/WR and WR fields are used as protection protection pointer conditions
            /// (number of pages from the bottom of memory to subtract for access protection) and extended
            /// protection can only be locked for all affected pages. Thus it must be ensured that the application uses
            /// the same extendedProtection flag and protectionPointerConditions for all affected pages in this case.
            /// This command is only available after the password gated access has been authenticated.
            /// </summary>
            /// <param name="ppa">Page protection address. Shall be the block address of the affected block if the unit address mode flag is cleared in the
            /// command frame.</param>
            /// <param name="extProtectionStatus">Extended page protection status.</param>
            public int protectPage(byte ppa, byte extProtectionStatus)
                {
                // ppa and extProtectionStatus are raw bytes passed unchanged; no validation or
                // encoding happens on this side.
                return NativeMethods.nortavio_TagHandler_ThIso15693_NXP_IcodeDNA_protectPage(internalTagHandlerSafeHandle.Ptr, ppa, extProtectionStatus);
                }

            /// <summary>
            /// Lock the protection pointer conditions of this page. Since the lock is irreversible this should be used
            /// with care. The page protection extended protection condition (and the protection pointer condition if
            /// extended protection is enabled) are not changeable by page protect, write and change protection
            /// afterwards.
            /// </summary>
            /// <param name="pageNumber">Number of page which shall be locked.</param>
            public int lockPageProtectionCondition(ulong pageNumber)
                {
                // pageNumber is narrowed to nuint. The lock cannot be undone, so run it only after
                // protectPage has set the final condition for that page.
                return NativeMethods.nortavio_TagHandler_ThIso15693_NXP_IcodeDNA_lockPageProtectionCondition(internalTagHandlerSafeHandle.Ptr, (nuint)pageNumber);
                }

            /// <summary>
            /// Read the signature of the UID calculated with the deterministic ECDSA algorithm using the secp224r1
            /// NIST curve.
            /// </summary>
            /// <param name="signature">Signature of the IC unique identifier.</param>
            public int readSignature(DataBuffer signature)
                {
                // The native side fills the signature buffer; this method does not verify the
                // signature against the UID.
                return NativeMethods.nortavio_TagHandler_ThIso15693_NXP_IcodeDNA_readSignature(internalTagHandlerSafeHandle.Ptr, signature.handle);
                }

            /// <summary>
            /// Read configuration memory blocks
            /// </summary>
            /// <param name="blockAddr">Number of 32 bit block to start reading from the configuration memory.</param>
            /// <param name="numOfBlocks">Number of 32 bit blocks to read.</param>
            /// <param name="data">Configuration data bytes, order is little endian.</param>
            public int readConfig(UInt64 blockAddr, UInt64 numOfBlocks, DataBuffer data)
                {
                // Blocks are 32 bits, so numOfBlocks 2 from blockAddr 5 reads configuration blocks
                // 5 and 6, which is 8 bytes in data.
                return NativeMethods.nortavio_TagHandler_ThIso15693_NXP_IcodeDNA_readConfig(internalTagHandlerSafeHandle.Ptr, (nuint)blockAddr, (nuint)numOfBlocks, data.handle);
                }

            /// <summary>
            /// Write configuration memory block.
            /// </summary>
            /// <param name="blockAddr">Number of 32 bit block to start writing to in the configuration memory.</param>
            /// <param name="data">Configuration data bytes, order is little endian.</param>
            public int writeConfig(UInt64 blockAddr, DataBuffer data)
                {
                // No block count is passed; the native side gets only the start block and the
                // buffer.
                return NativeMethods.nortavio_TagHandler_ThIso15693_NXP_IcodeDNA_writeConfig(internalTagHandlerSafeHandle.Ptr, (nuint)blockAddr, data.handle);
                }

            /// <summary>
            /// Pick a random id. Application has to be authenticated to run this commmand.
            /// This operation fails, if the privacy mode flag is not true.
            /// </summary>
            public int pickRandomId()
                {
                return NativeMethods.nortavio_TagHandler_ThIso15693_NXP_IcodeDNA_pickRandomId(internalTagHandlerSafeHandle.Ptr);
                }
            }
        }
    }
