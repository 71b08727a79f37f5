/*
 * Manages the LRI2K kill code: writeKill stores a 2-byte code, lockKill freezes it, and kill
 * presents a code to disable the tag. Each call forwards the tag handle and buffer to a native
 * entry point and returns the status unchanged. The usual order is writeKill, then lockKill, with
 * kill only at the end of the tag's use.
 */
namespace NORTAVIO
    {
    namespace TagHandler
        {
        /// <summary>
        /// STM specific implementation of ISO 15693 tag.
        /// </summary>
        public class ThIso15693_STM_LRI2K : ThIso15693_STM
            {
            /// <summary>
            /// Kill the tag.
            /// </summary>
            /// <param name="killCode">Tag kill code, 2 bytes.</param>
            public int kill(DataBuffer killCode)
                {
                // Irreversible on success; the code travels by handle.
                return NativeMethods.nortavio_TagHandler_ThIso15693_STM_LRI2K_kill(internalTagHandlerSafeHandle.Ptr, killCode.handle);
                }

            /// <summary>
            /// Write the kill code.
            /// </summary>
            /// <param name="killCode">New tag kill code, 2 bytes.</param>
            public int writeKill(DataBuffer killCode)
                {
                return NativeMethods.nortavio_TagHandler_ThIso15693_STM_LRI2K_writeKill(internalTagHandlerSafeHandle.Ptr, killCode.handle);
                }

            /// <summary>
            /// Lock the kill code.
            /// </summary>
            public int lockKill()
                {
                // Takes no argument, unlike the LRIS2K lockKill, which also sends a protect status
                // byte.
                return NativeMethods.nortavio_TagHandler_ThIso15693_STM_LRI2K_lockKill(internalTagHandlerSafeHandle.Ptr);
                }
            }
        }
    }
