/*
 * Adds two EM4034 commands that each send a 4-byte password buffer by handle to a native entry
 * point and return the status unchanged. toggleEas flips the EAS alarm state, so calling it twice
 * returns to the starting state.
 */
namespace NORTAVIO
    {
    namespace TagHandler
        {
        /// <summary>
        /// EM4034 specific implementation of ISO 15693 tag.
        /// </summary>
        public class ThIso15693_EM_EM4034 : ThIso15693_EM
            {
            /// <summary>
            /// Toggle EAS alarm using EAS password.
            /// </summary>
            /// <param name="password">Password for toggle EAS alarm, 4 bytes password.</param>
            public int toggleEas(DataBuffer password)
                {
                return NativeMethods.nortavio_TagHandler_ThIso15693_EM_EM4034_toggleEas(internalTagHandlerSafeHandle.Ptr, password.handle);
                }

            /// <summary>
            /// Login with EAS password.
            /// </summary>
            /// <param name="password">Password for login, 4 bytes password.</param>
            public int login(DataBuffer password)
                {
                return NativeMethods.nortavio_TagHandler_ThIso15693_EM_EM4034_login(internalTagHandlerSafeHandle.Ptr, password.handle);
                }
            }
        }
    }
