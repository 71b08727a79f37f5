/*
 * Adds four MB89R1xx commands that send only the tag handle to native entry points and return the
 * status unchanged. eas and writeEas read and change the surveillance bit, and refresh reloads the
 * fuse state. kill disables the tag for good, so it belongs last in any sequence.
 */
namespace NORTAVIO
    {
    namespace TagHandler
        {
        /// <summary>
        /// Fujitsu MB89R1xx specific implementation of ISO 15693 tag.
        /// </summary>
        public class ThIso15693_Fujitsu_MB89R1xx : ThIso15693_Fujitsu
            {
            /// <summary>
            /// Read EAS (Electronic Article Surveillance) status.
            /// </summary>
            public int eas()
                {
                // No buffer is passed, so the status code is the only result that comes back.
                return NativeMethods.nortavio_TagHandler_ThIso15693_Fujitsu_MB89R1xx_eas(internalTagHandlerSafeHandle.Ptr);
                }

            /// <summary>
            /// Write EAS (Electronic Article Surveillance) bit.
            /// </summary>
            /// <param name="setEasBit">True: Set EAS bit, false: Reset EAS bit.</param>
            public int writeEas(bool setEasBit)
                {
                // true sets the EAS bit and false clears it; the bool is passed straight through.
                return NativeMethods.nortavio_TagHandler_ThIso15693_Fujitsu_MB89R1xx_writeEas(internalTagHandlerSafeHandle.Ptr, setEasBit);
                }

            /// <summary>
            /// Re-initialize the internal volatile electronic fuse (V-fuse) state according to the fuses present in the external fuse storage
            /// (E-fuse). Refresh command may be used by data carrier producers after data carrier personalization.
            /// </summary>
            public int refresh()
                {
                return NativeMethods.nortavio_TagHandler_ThIso15693_Fujitsu_MB89R1xx_refresh(internalTagHandlerSafeHandle.Ptr);
                }

            /// <summary>
            /// Kill a tag using its unique identifier (UID) to prevent further usage of the tag.
            /// </summary>
            public int kill()
                {
                // Irreversible, so run it only after every write to the tag is done.
                return NativeMethods.nortavio_TagHandler_ThIso15693_Fujitsu_MB89R1xx_kill(internalTagHandlerSafeHandle.Ptr);
                }
            }
        }
    }
