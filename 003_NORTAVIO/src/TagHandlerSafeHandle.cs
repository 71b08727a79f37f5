/*
 * Owns a native tag handler pointer; the tag handler classes hold one, and disposing it (or its
 * finalization) destroys the native handler through nortavio_destroyTagHandler.
 */
using System;

namespace NORTAVIO
{
    /// <summary>
    /// Class to control the destruction of a native tag handler.
    /// </summary>
    internal class TagHandlerSafeHandle :
        Microsoft.Win32.SafeHandles.SafeHandleZeroOrMinusOneIsInvalid
    {
        /// <summary>
        /// Constructor.
        /// </summary>
        public TagHandlerSafeHandle() : base(true)
        {
        }

        /// <summary>
        /// Returns the handle.
        /// </summary>
        public IntPtr Ptr
        {
            get { return (handle); }
        }

        /// <summary>
        /// Release the handle.
        /// </summary>
        protected override bool ReleaseHandle()
        {
            NativeMethods.nortavio_destroyTagHandler(handle);
            handle = IntPtr.Zero;
            return true;
        }
    }
}
