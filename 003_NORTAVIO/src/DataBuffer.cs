/*
 * Wraps a byte buffer allocated by the native library behind a SafeHandle, so the native memory is
 * released by Dispose or, failing that, by the handle's finalization. The public constructors
 * create the buffer through nortavio_createBuffer and may fill it. data copies the native bytes into a
 * new managed array, setData sends a managed array in, and the hex helpers go through data() and
 * HexConvert. An internal constructor adopts an existing handle, and a handle that never held a
 * buffer stands for an absent optional buffer.
 */
using NORTAVIO.Utility;
using System;
using System.Runtime.InteropServices;

namespace NORTAVIO
{
    // ----------------------------
    // class DataBuffer
    // ----------------------------

    /// <summary>
    /// This class is a helper class for the communication with the internal buffers.
    /// It enables the gathering of raw data.
    /// </summary>
    public class DataBuffer : IDisposable
    {
        /// <summary>
        /// Internal handle.
        /// </summary>
        internal DataBufferSafeHandle handle;

        /// <summary>
        /// Constructor.
        /// </summary>
        public DataBuffer()
        {
            handle = NativeMethods.nortavio_createBuffer();

            // A zero pointer means the native side could not allocate. Throwing here guarantees
            // that every DataBuffer built by the public constructors holds a live buffer. The
            // handle object that got zero is dropped, and because its base class treats zero as
            // invalid, ReleaseHandle never runs for it.
            if (handle.Ptr == IntPtr.Zero)
            {
                throw new InvalidOperationException("Unable to allocate memory in native library");
            }
        }

        /// <summary>
        /// Constructor.
        /// </summary>
        /// <param name="data">The data buffer.</param>
        public DataBuffer(byte[] data) :
            this()
        {
            // this() runs first, so the native buffer exists before setData fills it. A null array
            // throws NullReferenceException inside setData when its Length is read.
            setData(data);
        }

        /// <summary>
        /// Constructor.
        /// </summary>
        /// <param name="dataBufferHandle"></param>
        internal DataBuffer(DataBufferSafeHandle dataBufferHandle)
        {
            // Takes ownership of the given handle without the zero check the public constructor
            // makes; disposing this DataBuffer destroys whatever native buffer the handle holds.
            handle = dataBufferHandle;
        }

        /// <summary>
        /// Destructor.
        /// </summary>
        /// <param name="disposing">True if an explicit dispose is processed.</param>
        protected virtual void Dispose(Boolean disposing)
        {
            // The return value can be safely ignored
            if (handle != null && !handle.IsInvalid)
            {
                // IsInvalid is true for a zero or -1 pointer, so handles that never held a buffer,
                // such as the one made for optional parameters, are skipped. For a live handle,
                // Dispose ends in ReleaseHandle and nortavio_destroyBuffer.
                handle.Dispose();
            }
        }

        /// <summary>
        /// Interface for dispose. Explicit dispose will destruct the object.
        /// </summary>
        public void Dispose()
        {
            Dispose(true);
            // If Dispose is never called, the SafeHandle's own finalization still releases the
            // native buffer; explicit disposal only makes the release happen earlier and
            // deterministically.
            GC.SuppressFinalize(this);
        }

        /// <summary>
        /// Returns a byte array with the data.
        /// </summary>
        /// <returns>The internal data.</returns>
        /// <exception cref="System.Exception">System.Exception</exception>
        public byte[] data()
        {
            // there are two states of the passed buffer that can be expected:
            // not allocated or empty  (give back an empty buffer)
            // allocated and filled

            // that IntPtr will hold the (yet undetermined number of)
            // bytes that are held in the buffer:
            IntPtr buffer;

            // get the actual data (this does not copy the data)
            UIntPtr dataSize = NativeMethods.nortavio_Buffer_getData(handle, out buffer);

            // Either a zero size or a null data pointer yields an empty array, so callers never
            // receive null from data().
            if ((dataSize == UIntPtr.Zero) || (buffer == IntPtr.Zero))
            {
                return new byte[0];
            }

            // The native byte count becomes the length of the managed copy; a buffer holding 3
            // bytes gives a dataSize of 3 and a 3-byte array.
            int length = (int)dataSize;

            // copy the data over to a byte array
            byte[] data = new byte[length];

            // for .NET 1.1 it is neccessary to use the Marshal.Copy method without generics:
            Marshal.Copy(buffer, data, 0, length);

            // The array is a snapshot: writing to it does not change the native buffer, which only
            // setData and clear do.
            return data;
        }

        /// <summary>
        /// Sets a byte array.
        /// </summary>
        /// <param name="data">The internal data to set.</param>
        /// <exception cref="System.Exception">
        /// </exception>
        public void setData(byte[] data)
        {
            // The whole managed array and its length go to the native side in one call; an empty
            // array sends length 0. A null array throws NullReferenceException at data.Length
            // before any native call is made.
            NativeMethods.nortavio_Buffer_fill(handle, data, new UIntPtr((ulong)data.Length));
        }

        /// <summary>
        /// Returns the actual size of the internal buffer.
        /// </summary>
        /// <returns>The buffer size.</returns>
        public System.UInt64 size()
        {
            // UIntPtr widens to UInt64 without loss in both 32-bit and 64-bit processes.
            return NativeMethods.nortavio_Buffer_size(handle).ToUInt64();
        }

        /// <summary>
        /// Clear the contents of the internal buffer.
        /// </summary>
        public void clear()
        {
            NativeMethods.nortavio_Buffer_clear(handle);
        }

        /// <summary>
        /// Format data buffer to a string.
        /// Separator will be @c null.
        /// </summary>
        /// <returns>The buffer as string.</returns>
        public System.String toHexString()
        {
            // Each call copies the whole buffer again through data(). The null separator is passed
            // on unchanged, and HexConvert decides the resulting format.
            return HexConvert.toHexString(data(), null);
        }

        /// <summary>
        /// Format data buffer to a string.
        /// </summary>
        /// <param name="separator">The separator.</param>
        /// <returns>The buffer as string.</returns>
        public System.String toHexString(string separator)
        {
            return HexConvert.toHexString(data(), separator);
        }

        /// <summary>
        /// This method returns a ::NORTAVIO::DataBuffer object for a hex string.
        /// </summary>
        /// <param name="hexString">The hex string.</param>
        /// <returns></returns>
        public static DataBuffer fromHexString(string hexString)
        {
            // The result owns a newly created native buffer, so the caller should dispose it.
            // Malformed hex text is handled by HexConvert before any native buffer is created.
            return new DataBuffer(HexConvert.fromHexString(hexString));
        }

        // -------------------------------------------
        // internal helper
        // -------------------------------------------

        /// <summary>
        /// Internal helper method.
        /// </summary>
        internal static DataBuffer emptyDataBufferForOptionalParameter()
        {
            // A fresh DataBufferSafeHandle holds a zero pointer and counts as invalid, so this
            // object stands for an absent buffer. Dispose skips it, and nortavio_destroyBuffer is
            // never called for it.
            return new DataBuffer(new DataBufferSafeHandle());
        }
    }

    // -------------------------------------------
    // helper class for quasi RAII resource handling
    // -------------------------------------------

    /// <summary>
    /// Class to control the destruction of opaque data.
    /// </summary>
#pragma warning disable CA1001 // Type 'DataBufferSafeHandle' owns disposable field(s) ''. Implement IDisposable on 'DataBufferSafeHandle' because it creates members of the following IDisposable types: 'SafeHandle'.
    internal class DataBufferSafeHandle :
        Microsoft.Win32.SafeHandles.SafeHandleZeroOrMinusOneIsInvalid
#pragma warning restore CA1001 // Type 'DataBufferSafeHandle' owns disposable field(s) ''. Implement IDisposable on 'DataBufferSafeHandle' because it creates members of the following IDisposable types: 'SafeHandle'.
    {
        /// <summary>
        /// Constructor.
        /// </summary>
        public DataBufferSafeHandle() : base(true)
        {
        }

        /// <summary>
        /// Returns the handle.
        /// </summary>
        public IntPtr Ptr
        {
            // Exposes the raw pointer without the reference counting that SafeHandle's
            // DangerousAddRef adds. In the constructor it serves the zero check right after
            // creation.
            get { return (handle); }
        }

        /// <summary>
        /// Release the handle.
        /// </summary>
        /// <returns></returns>
        protected override bool ReleaseHandle()
        {
            // Here, we must obey all rules for constrained execution regions.
            NativeMethods.nortavio_destroyBuffer(handle);
            // If ReleaseHandle failed, it can be reported via the "releaseHandleFailed" managed debugging assistant (MDA).
            // This MDA is disabled by default, but can be enabled in a debugger or during testing to diagnose handle corruption problems.
            // We do not throw an exception because most code could not recover from the problem.

            // overwrite the pointer
            handle = IntPtr.Zero;

            // Returning true tells the runtime the release succeeded; the result of
            // nortavio_destroyBuffer is not checked before reporting that.
            return true;
        }
    }
}
