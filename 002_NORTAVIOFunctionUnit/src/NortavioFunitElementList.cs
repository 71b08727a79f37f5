/*
 * Owns a native function-unit element list. The constructor asks the C API to create the list, and
 * a SafeHandle subclass holds the pointer and destroys the list when released. getItem and size
 * read from the list by index. The element pointers that getItem returns are raw IntPtr values not
 * wrapped in any handle, so this class does not release them.
 */
using Microsoft.Win32.SafeHandles;
using System;

namespace NORTAVIO.FunctionUnit
{
    /// <summary>
    /// RAII safe resource.
    /// </summary>
    internal class NortavioFunitElementListSafeHandle : SafeHandleZeroOrMinusOneIsInvalid
    {

        public NortavioFunitElementListSafeHandle() : base(true)
        {

        }

        public IntPtr Ptr
        {
            get { return this.handle; }
        }

        /// <summary>
        /// Calls the native destroy function, then zeroes the pointer so the handle reads as
        /// invalid afterwards. Returning true reports success to the SafeHandle machinery.
        /// </summary>
        protected override bool ReleaseHandle()
        {
            NativeMethods.nortavio_FunctionUnit_destroyFunitElementList(this.handle);
            this.handle = IntPtr.Zero;
            return true;
        }

        public void setPtr(IntPtr p)
        {
            this.handle = p;
        }

    }

    /// <summary>
    /// NORTAVIO created pointer list.
    /// </summary>
    public class NortavioFunitElementList : IDisposable
    {

        internal NortavioFunitElementListSafeHandle handle;

        public NortavioFunitElementList()
        {
            IntPtr ptr;
            // The handle object is created only after a zero status. A failed creation therefore
            // throws without leaving behind a SafeHandle that would try to destroy the pointer.
            int ret = NativeMethods.nortavio_FunctionUnit_createFunitElementList(out ptr);
            if (ret != FunitErrorCode.Ok)
            {
                throw new UnexpectedReturnValueFromNativeMethodException(ret, "nortavio_FunctionUnit_createFunitElementList");
            }
            handle = new NortavioFunitElementListSafeHandle();
            handle.setPtr(ptr);
        }

        protected virtual void Dispose(bool disposing)
        {
            // The IsInvalid check skips disposal when the pointer is zero or -1. Disposing the
            // SafeHandle runs ReleaseHandle at most once, and the disposing flag is not consulted.
            if (handle != null && !handle.IsInvalid)
            {
                handle.Dispose();
            }
        }

        /// <summary>
        /// Disposes the memory.
        /// </summary>
        public void Dispose()
        {
            Dispose(true);
            GC.SuppressFinalize(this);
        }

        /// <summary>
        /// Access an item securely.
        /// </summary>
        /// <param name="index">element index</param>
        /// <returns>the element pointer</returns>
        public IntPtr getItem(uint index)
        {
            IntPtr outputElementPtr;
            // Any negative status becomes IndexOutOfRangeException. Zero and positive statuses
            // both return the pointer the native call wrote.
            if (NativeMethods.nortavio_FunctionUnit_FunitElementList_get(handle.Ptr, (UIntPtr)index, out outputElementPtr) < 0)
            {
                throw new IndexOutOfRangeException();
            }
            return outputElementPtr;
        }

        /// <summary>
        /// Returns the number of elements
        /// </summary>
        public uint size()
        {
            // The native size is narrowed to uint with a plain cast.
            return (uint)NativeMethods.nortavio_FunctionUnit_FunitElementList_size(handle.Ptr).ToUInt64();

        }

    }
}
