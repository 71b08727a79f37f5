/*
 * Manages M24LR64R sector passwords. writeSectorPassword and presentSectorPassword send a
 * PasswordNumber and a 4-byte buffer, and lockSectorPassword sets a sector's security status byte;
 * each returns the native status unchanged. createSectorSecurityStatus is a pure helper that
 * builds that byte from an access value and a password number, ready for lockSectorPassword.
 * LRIS64K and M24LRxxER derive from this class.
 */
using System;

namespace NORTAVIO
    {
    namespace TagHandler
        {
        /// <summary>
        /// STM32LR64 specific implementation of ISO 15693 tag.
        /// </summary>
        public class ThIso15693_STM_M24LR64R : ThIso15693_STM
            {
            /// <summary>
            /// Write the sector password.
            /// </summary>
            /// <param name="passwordNumber">The password which shall be set; Password1, Password2 or Password3.</param>
            /// <param name="password">New password: 4 bytes.</param>
            public int writeSectorPassword(PasswordNumber passwordNumber, DataBuffer password)
                {
                return NativeMethods.nortavio_TagHandler_ThIso15693_STM_M24LR64R_writeSectorPassword(internalTagHandlerSafeHandle.Ptr, passwordNumber, password.handle);
                }

            /// <summary>
            /// Lock the sector password.
            /// </summary>
            /// <param name="sectorNumber">The sector number which shall be locked.</param>
            /// <param name="sectorSecurityStatus">Sector security status.</param>
            public int lockSectorPassword(UInt64 sectorNumber, byte sectorSecurityStatus)
                {
                // The status byte is sent unchanged, and createSectorSecurityStatus below can
                // build it. sectorNumber is narrowed to nuint.
                return NativeMethods.nortavio_TagHandler_ThIso15693_STM_M24LR64R_lockSectorPassword(internalTagHandlerSafeHandle.Ptr, (nuint)sectorNumber, sectorSecurityStatus);
                }

            /// <summary>
            /// Present the sector password.
            /// </summary>
            /// <param name="passwordNumber">The password which shall be presented; Password1, Password2 or Password3.</param>
            /// <param name="password">The password: 4 bytes.</param>
            public int presentSectorPassword(PasswordNumber passwordNumber, DataBuffer password)
                {
                // The enum value picks the slot, so Password3 sends 3.
                return NativeMethods.nortavio_TagHandler_ThIso15693_STM_M24LR64R_presentSectorPassword(internalTagHandlerSafeHandle.Ptr, passwordNumber, password.handle);
                }

            /// <summary>
            /// Static helper function to create security status.
            /// </summary>
            /// <param name="rw">Read-write access, input param accordingly to 'RD / WR' ValueList: 0 (RD disabled, WR enabled), 2 (BP(x) and PL(x) applies), 4 (RD&WR enabled via password), 8 (only RD enabled), 9 (permanently blocked).</param>
            /// <param name="passwordNumber">Number of password to protect sector with.</param>
            public static byte createSectorSecurityStatus(UInt32 rw, PasswordNumber passwordNumber = PasswordNumber.Password_CFG)
                {
                // An rw above 9 returns 0 at once, whatever the password number.
                if ((rw < 0) || (rw > 9))
                    {
                    return 0;
                    }
                // The access value fills the low four bits; the password number is then ORed in
                // above them.
                var securityStatus = (byte)rw;
                switch (passwordNumber)
                    {
                    case PasswordNumber.Password1:
                        // Password1 adds 16; for example rw 4 gives 4 | 16 = 20.
                        securityStatus |= 16;
                        break;

                    case PasswordNumber.Password2:
                        // Password2 adds 32; for example rw 2 gives 2 | 32 = 34.
                        securityStatus |= 32;
                        break;

                    case PasswordNumber.Password3:
                        // Password3 adds 48, which is 16 | 32; for example rw 9 gives 57.
                        securityStatus |= 48;
                        break;

                    default:
                        // Password_CFG adds nothing, so the result is rw alone, for example 2.
                        break;
                    }
                return securityStatus;
                }
            }
        }
    }
