/*
 * A native text buffer that a native call writes into through Ptr; getString reads it back as
 * UTF-8. Dispose frees the native buffer.
 */
using System;

namespace NORTAVIO.Internal
{
    /// <summary>
    /// Native string buffer.
    /// </summary>
    internal class NortavioStringBuffer : IDisposable
    {
        private IntPtr m_ptr;

        internal NortavioStringBuffer()
        {
            m_ptr = NativeMethods.nortavio_createStringBuffer();
            if (m_ptr == IntPtr.Zero)
            {
                throw new InvalidOperationException("Unable to allocate memory in native library");
            }
        }

        /// <summary>
        /// Returns the native buffer.
        /// </summary>
        internal IntPtr Ptr
        {
            get { return m_ptr; }
        }

        /// <summary>
        /// Returns the text held in the buffer.
        /// </summary>
        internal String getString()
        {
            return NortavioStringList.intPtrToUtf8String(NativeMethods.nortavio_StringBuffer_get(m_ptr));
        }

        public void Dispose()
        {
            if (m_ptr != IntPtr.Zero)
            {
                NativeMethods.nortavio_destroyStringBuffer(m_ptr);
                m_ptr = IntPtr.Zero;
            }
        }
    }
}
