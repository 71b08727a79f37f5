/*
 * Adds LRIS2K commands for the kill code, passwords and memory area protection. Each passes the
 * tag handle and its arguments to a native entry point and returns the status unchanged. Passwords
 * are chosen by the STM PasswordNumber values 0 to 3. The protect status bytes for lockKill,
 * lockPassword and lockMemoryArea are passed through unchanged, so their encoding is up to the
 * caller.
 */
using System;

namespace NORTAVIO
    {
    namespace TagHandler
        {
        /// <summary>
        /// STM specific implementation of ISO 15693 tag.
        /// </summary>
        public class ThIso15693_STM_LRIS2K : ThIso15693_STM
            {
            /// <summary>
            /// Kill the tag.
            /// </summary>
            /// <param name="killCode">Tag kill code, 2 bytes.</param>
            public int kill(DataBuffer killCode)
                {
                // The 2-byte code goes by handle; a successful kill cannot be undone.
                return NativeMethods.nortavio_TagHandler_ThIso15693_STM_LRIS2K_kill(internalTagHandlerSafeHandle.Ptr, killCode.handle);
                }

            /// <summary>
            /// Write the kill code.
            /// </summary>
            /// <param name="killCode">New tag kill code, 2 bytes.</param>
            public int writeKill(DataBuffer killCode)
                {
                // Write the final code before lockKill freezes it.
                return NativeMethods.nortavio_TagHandler_ThIso15693_STM_LRIS2K_writeKill(internalTagHandlerSafeHandle.Ptr, killCode.handle);
                }

            /// <summary>
            /// Write the password.
            /// </summary>
            /// <param name="passwordNumber">The password index which shall be set.</param>
            /// <param name="password">New password, 2 bytes.</param>
            public int writePassword(PasswordNumber passwordNumber, DataBuffer password)
                {
                // passwordNumber goes as its enum value, so Password2 sends 2, and the password
                // travels by handle.
                return NativeMethods.nortavio_TagHandler_ThIso15693_STM_LRIS2K_writePassword(internalTagHandlerSafeHandle.Ptr, passwordNumber, password.handle);
                }

            /// <summary>
            /// Lock the kill code.
            /// </summary>
            /// <param name="protectStatus">The write protection status for the kill code.</param>
            public int lockKill(byte protectStatus)
                {
                // protectStatus is sent unchanged; no encoding is applied on this side.
                return NativeMethods.nortavio_TagHandler_ThIso15693_STM_LRIS2K_lockKill(internalTagHandlerSafeHandle.Ptr, protectStatus);
                }

            /// <summary>
            /// Lock the password.
            /// </summary>
            /// <param name="passwordNumber">The password index which shall be locked.</param>
            /// <param name="protectStatus">The write protection status of the password.</param>
            public int lockPassword(PasswordNumber passwordNumber, byte protectStatus)
                {
                // Both the enum value and protectStatus reach the native call unchanged, so
                // Password_CFG with status 0 sends 0 and 0.
                return NativeMethods.nortavio_TagHandler_ThIso15693_STM_LRIS2K_lockPassword(internalTagHandlerSafeHandle.Ptr, passwordNumber, protectStatus);
                }

            /// <summary>
            /// Lock the memory area which contains the block number given as block parameter.
            /// </summary>
            /// <param name="blockNumber">The block which is part of the memory area.</param>
            /// <param name="protectStatus">The password protection status.</param>
            public int lockMemoryArea(UInt64 blockNumber, byte protectStatus)
                {
                // Only one block number is given, and the tag applies protectStatus to the whole
                // area containing that block. The number is narrowed to nuint.
                return NativeMethods.nortavio_TagHandler_ThIso15693_STM_LRIS2K_lockMemoryArea(internalTagHandlerSafeHandle.Ptr, (nuint)blockNumber, protectStatus);
                }

            /// <summary>
            /// Present the password.
            /// </summary>
            /// <param name="passwordNumber">The password index which shall be presented.</param>
            /// <param name="password">The password, 4 bytes.</param>
            public int presentPassword(PasswordNumber passwordNumber, DataBuffer password)
                {
                // The enum value picks the slot, so Password1 sends 1; the password buffer goes by
                // handle.
                return NativeMethods.nortavio_TagHandler_ThIso15693_STM_LRIS2K_presentPassword(internalTagHandlerSafeHandle.Ptr, passwordNumber, password.handle);
                }
            }
        }
    }
