/*
 * A native list of UTF-8 strings that a native call fills through handle; size and getString read
 * it back. Dispose frees the native list.
 */
using System;
using System.Runtime.InteropServices;

namespace NORTAVIO.Internal
{
    /// <summary>
    /// Native string list.
    /// </summary>
    internal class NortavioStringList : IDisposable
    {
        internal IntPtr handle;

        internal NortavioStringList()
        {
            handle = NativeMethods.nortavio_createStringList();
            if (handle == IntPtr.Zero)
            {
                throw new InvalidOperationException("Unable to allocate memory in native library");
            }
        }

        /// <summary>
        /// Returns the number of strings.
        /// </summary>
        internal UInt64 size()
        {
            return NativeMethods.nortavio_StringList_size(handle).ToUInt64();
        }

        /// <summary>
        /// Returns the string at index.
        /// </summary>
        internal String getString(UInt64 index)
        {
            return intPtrToUtf8String(NativeMethods.nortavio_StringList_get(handle, (UIntPtr)index));
        }

        /// <summary>
        /// Copies a NUL-terminated UTF-8 text into a managed string (null for a null pointer).
        /// </summary>
        internal static String intPtrToUtf8String(IntPtr text)
        {
            return Marshal.PtrToStringUTF8(text);
        }

        public void Dispose()
        {
            if (handle != IntPtr.Zero)
            {
                NativeMethods.nortavio_destroyStringList(handle);
                handle = IntPtr.Zero;
            }
        }
    }
}
