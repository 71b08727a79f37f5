/*
 * Carries the native pointer of a function unit element. Releasing it only clears the stored
 * pointer and calls no native destroy function, so disposing a wrapper leaves the native element
 * itself untouched.
 */
using Microsoft.Win32.SafeHandles;
using System;

namespace NORTAVIO.FunctionUnit
{
    /// <summary>
    /// RAII safe resource.
    /// </summary>
    internal class FunitElementSafeHandle : SafeHandleZeroOrMinusOneIsInvalid
    {
        public FunitElementSafeHandle() : base(true)
        {
        }

        public FunitElementSafeHandle(IntPtr ptr) : base(true)
        {
            this.handle = ptr;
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
