/*
 * Adds I-CODE SLI-L commands over the SLI base: EAS password protection, EAS id writes, random
 * numbers, setting, writing and locking passwords, destroy and privacy mode. SLI-S, SLIX-L and,
 * through SLIX-L, SLIX2 derive from this class and inherit all of these methods. Each method
 * passes the tag handle and its arguments to an SLI-L native entry point and returns the status
 * unchanged. destroy relies on the destroy password, so the password with identifier Destroy
 * (0x08) has to be in place first.
 */
namespace NORTAVIO
    {
    namespace TagHandler
        {
        /// <summary>
        /// NXP specific implementation of ISO 15693 tag.
        /// </summary>
        public class ThIso15693_NXP_IcodeSLI_L : ThIso15693_NXP_IcodeSLI
            {
            /// <summary>
            /// Born again command that allows to reset the EAS state if the EAS is password
            /// protected. The private password PWD_EAS must be available.
            /// </summary>
            public int passwordProtectEas()
                {
                return NativeMethods.nortavio_TagHandler_ThIso15693_NXP_IcodeSLI_L_passwordProtectEas(internalTagHandlerSafeHandle.Ptr);
                }

            /// <summary>
            /// Write the protection EAS id to a new id selected by the application.
            /// </summary>
            /// <param name="easId">The new EAS id.</param>
            public int writeEasId(DataBuffer easId)
                {
                // easId goes by handle, and its length is not checked here.
                return NativeMethods.nortavio_TagHandler_ThIso15693_NXP_IcodeSLI_L_writeEasId(internalTagHandlerSafeHandle.Ptr, easId.handle);
                }

            /// <summary>
            /// Get a random number.
            /// </summary>
            /// <param name="randomNo">The random number.</param>
            public int getRandomNumber(out ulong randomNo)
                {
                // The nuint written by the native call is widened into the ulong out parameter,
                // even when the status signals failure.
                nuint outRandomNo = 0; // create temporary object to avoid warning: out parameter must be assigned to before control leaves the current method
                var returnValue   = NativeMethods.nortavio_TagHandler_ThIso15693_NXP_IcodeSLI_L_getRandomNumber(internalTagHandlerSafeHandle.Ptr, out outRandomNo);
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
                // Destroy is 0x08 in PasswordIdentifier, which is the identifier this chip accepts
                // per the note above.
                return NativeMethods.nortavio_TagHandler_ThIso15693_NXP_IcodeSLI_L_setPassword(internalTagHandlerSafeHandle.Ptr, passwordIdentifier, password.handle);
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
                // The identifier's bit value, for example Write = 0x02, selects which stored
                // password is replaced.
                return NativeMethods.nortavio_TagHandler_ThIso15693_NXP_IcodeSLI_L_writePassword(internalTagHandlerSafeHandle.Ptr, passwordIdentifier, password.handle);
                }

            /// <summary>
            /// Lock the password.
            /// </summary>
            /// <param name="passwordIdentifier">Password identifier to lock.</param>
            public int lockPassword(PasswordIdentifier passwordIdentifier)
                {
                // Only the identifier is sent; lock a password last, after its final value is
                // written.
                return NativeMethods.nortavio_TagHandler_ThIso15693_NXP_IcodeSLI_L_lockPassword(internalTagHandlerSafeHandle.Ptr, passwordIdentifier);
                }

            /// <summary>
            /// Destroy the IC. The IC needs the password PSWDd for allowing his
            /// destroy command. Antenna shall be within 1 cm distance of tag.
            /// </summary>
            public int destroy()
                {
                // Irreversible, so this should be the last call made on the handle.
                return NativeMethods.nortavio_TagHandler_ThIso15693_NXP_IcodeSLI_L_destroy(internalTagHandlerSafeHandle.Ptr);
                }

            /// <summary>
            /// Enable privacy mode.
            /// When privacy mode is enabled, the UID is changed, a new ramdom
            /// UID is written and placed into the sector's single legacy UID. In
            /// parallel, the User Memory content is deleted.
            /// </summary>
            public int enablePrivacy()
                {
                // The UID changes and user memory is erased, so any UID the caller holds and any
                // data read earlier no longer match the tag afterwards.
                return NativeMethods.nortavio_TagHandler_ThIso15693_NXP_IcodeSLI_L_enablePrivacy(internalTagHandlerSafeHandle.Ptr);
                }
            }
        }
    }
