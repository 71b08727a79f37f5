/*
 * Adds I-CODE SLIX commands over the SLI base: EAS and AFI password protection, random numbers,
 * and setting, writing and locking passwords. The password methods take a PasswordIdentifier whose
 * bit value, such as EAS_AFI = 0x10, goes straight to the native call, and each method returns the
 * native status unchanged. Write a password with writePassword before locking it with
 * lockPassword.
 */
namespace NORTAVIO
    {
    namespace TagHandler
        {
        /// <summary>
        /// NXP specific implementation of ISO 15693 tag.
        /// </summary>
        public class ThIso15693_NXP_IcodeSLIX : ThIso15693_NXP_IcodeSLI
            {
            /// <summary>
            /// Born again command that allows to reset the EAS state if the EAS is password
            /// protected. The private password PWD_EAS must be available.
            /// </summary>
            public int passwordProtectEas()
                {
                return NativeMethods.nortavio_TagHandler_ThIso15693_NXP_IcodeSLIX_passwordProtectEas(internalTagHandlerSafeHandle.Ptr);
                }

            /// <summary>
            /// Born again command that allows to reset the EAS state if the AFI is password
            /// protected. The private password PWD_AFI must be available.
            /// </summary>
            public int passwordProtectAfi()
                {
                return NativeMethods.nortavio_TagHandler_ThIso15693_NXP_IcodeSLIX_passwordProtectAfi(internalTagHandlerSafeHandle.Ptr);
                }

            /// <summary>
            /// Get a random number.
            /// </summary>
            /// <param name="randomNo">The random number.</param>
            public int getRandomNumber(out ulong randomNo)
                {
                // The native side writes a nuint, which is widened into the ulong out parameter
                // after the call, even when the status signals failure.
                nuint outRandomNo = 0; // create temporary object to avoid warning: out parameter must be assigned to before control leaves the current method
                var returnValue   = NativeMethods.nortavio_TagHandler_ThIso15693_NXP_IcodeSLIX_getRandomNumber(internalTagHandlerSafeHandle.Ptr, out outRandomNo);
                randomNo = outRandomNo;
                return returnValue;
                }

            /// <summary>
            /// Set password.
            /// </summary>
            /// <param name="passwordIdentifier">Password identifier of password to set. I-CODE SLI-S can only set privacy password (PSWDp).
            /// I-CODE SLI-L can only set destroy password (PSWDd). I-CODE SLIX-S and I-CODE SLIX-L can only set EAS/AFI password (PSWDa).</param>
            /// <param name="password">New password.</param>
            public int setPassword(PasswordIdentifier passwordIdentifier, DataBuffer password)
                {
                // password goes by handle. Per the note above, SLIX tags accept only EAS_AFI here,
                // which sends 0x10.
                return NativeMethods.nortavio_TagHandler_ThIso15693_NXP_IcodeSLIX_setPassword(internalTagHandlerSafeHandle.Ptr, passwordIdentifier, password.handle);
                }

            /// <summary>
            /// Write a new password to the IC.
            /// The IC shall response before using the new password.
            /// The caller shall add delay to flush the command before
            /// using the new password.
            /// </summary>
            /// <param name="passwordIdentifier">Password identifier to overwrite.</param>
            /// <param name="password">New password, 4 bytes, MSB first.</param>
            public int writePassword(PasswordIdentifier passwordIdentifier, DataBuffer password)
                {
                // The 4-byte password is sent MSB first, so 0x12345678 goes out as 12 34 56 78.
                return NativeMethods.nortavio_TagHandler_ThIso15693_NXP_IcodeSLIX_writePassword(internalTagHandlerSafeHandle.Ptr, passwordIdentifier, password.handle);
                }

            /// <summary>
            /// Lock the password.
            /// </summary>
            /// <param name="passwordIdentifier">Password identifier to lock.</param>
            public int lockPassword(PasswordIdentifier passwordIdentifier)
                {
                // Only the identifier is sent; locking needs no password buffer.
                return NativeMethods.nortavio_TagHandler_ThIso15693_NXP_IcodeSLIX_lockPassword(internalTagHandlerSafeHandle.Ptr, passwordIdentifier);
                }
            }
        }
    }
