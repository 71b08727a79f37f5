/*
 * Carries the native pointer of a pdevice element, which the Pdevice native calls return directly
 * as this type. Release only zeroes the pointer and frees nothing on the native side.
 */
using Microsoft.Win32.SafeHandles;
using System;
using NORTAVIO.Internal;

namespace NORTAVIO.FunctionUnit
{
    /// <summary>
    /// RAII safe resource.
    /// </summary>
    internal class PdeviceElementSafeHandle : SafeHandleZeroOrMinusOneIsInvalid
    {

        public PdeviceElementSafeHandle() : base(true)
        {
        }

        public IntPtr Ptr
        {
            get { return this.handle; }
        }

        protected override bool ReleaseHandle()
        {
            this.handle = IntPtr.Zero;
            return true;
        }

    }
}
