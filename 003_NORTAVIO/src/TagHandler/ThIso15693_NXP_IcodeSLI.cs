/*
 * Adds the I-CODE SLI EAS commands; each sends only the tag handle to a native entry point and
 * returns the status unchanged. Every other NXP tag class here derives from this one, so all of
 * them inherit setEas, resetEas, lockEas and easAlarm. lockEas stops later toggling, so set the
 * wanted EAS state before locking.
 */
namespace NORTAVIO
    {
    namespace TagHandler
        {
        /// <summary>
        /// NXP specific implementation of ISO 15693 tag.
        /// </summary>
        public class ThIso15693_NXP_IcodeSLI : ThIso15693_NXP
            {
            /// <summary>
            /// Toggle EAS onboard alarm status. Pre- condition: PWD_EAS must be available.
            /// This command can also be used to set or reset the EAS and AFI bit.
            /// </summary>
            public int setEas()
                {
                return NativeMethods.nortavio_TagHandler_ThIso15693_NXP_IcodeSLI_setEas(internalTagHandlerSafeHandle.Ptr);
                }

            /// <summary>
            /// Toggle EAS onboard alarm status. This command can also be used to set or reset
            /// the EAS and AFI bit.
            /// </summary>
            public int resetEas()
                {
                return NativeMethods.nortavio_TagHandler_ThIso15693_NXP_IcodeSLI_resetEas(internalTagHandlerSafeHandle.Ptr);
                }

            /// <summary>
            /// Prevent further toggling of EAS (Electronic Article Surveillance) feature. The
            /// command is only applicable after PWD_EAS has been configured.
            /// </summary>
            public int lockEas()
                {
                return NativeMethods.nortavio_TagHandler_ThIso15693_NXP_IcodeSLI_lockEas(internalTagHandlerSafeHandle.Ptr);
                }

            /// <summary>
            /// Enable the EAS alarm functionality.
            /// </summary>
            public int easAlarm()
                {
                // No data is passed or returned beyond the status code.
                return NativeMethods.nortavio_TagHandler_ThIso15693_NXP_IcodeSLI_easAlarm(internalTagHandlerSafeHandle.Ptr);
                }
            }
        }
    }
