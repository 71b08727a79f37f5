/*
 * P/Invoke declarations of the nortavio-c-api entry points behind ReaderModule, UsbManager,
 * TagItem, TagHandlerSafeHandle, ReaderType and the Internal string and MAC helpers. Status
 * results are Int32 (0 == ErrorCode.Ok), text comes back through a StringBuilder and its size.
 */
using NORTAVIO.Core;
using System;
using System.Runtime.InteropServices;
using System.Text;

namespace NORTAVIO
{
    internal static partial class NativeMethods
    {
        // ReaderModule
        [DllImport(NativeLib.Name)]
        internal static extern Int32 nortavio_createReaderModule(RequestMode mode);
        /// <summary>
        /// Releases a reader module; it takes the same Int32 handle the other ReaderModule calls
        /// take, and returns void, so there is no status to check.
        /// </summary>
        [DllImport(NativeLib.Name)]
        internal static extern void nortavio_destroyReaderModule(Int32 handle);
        /// <summary>
        /// The connector struct is passed by reference, so it goes to native code as a pointer and
        /// any fields the native side writes are copied back into the caller's variable.
        /// </summary>
        [DllImport(NativeLib.Name)]
        internal static extern Int32 nortavio_readerModule_connect(Int32 handle, ref Native_NORTAVIO_Connector connector);
        [DllImport(NativeLib.Name)]
        internal static extern Int32 nortavio_readerModule_lastError(Int32 handle);
        /// <summary>
        /// The native side writes text into the StringBuilder, so size should be no larger than the
        /// builder's capacity, or the write can run past the managed buffer.
        /// </summary>
        [DllImport(NativeLib.Name)]
        internal static extern Int32 nortavio_readerModule_lastErrorStatusText(Int32 handle, StringBuilder buffer, UIntPtr size);
        [DllImport(NativeLib.Name)]
        internal static extern Int32 nortavio_readerModule_info(Int32 handle, ref Native_NORTAVIO_ReaderInfoWithReport readerInfo);

        // UsbManager
        [DllImport(NativeLib.Name)]
        internal static extern Int32 nortavio_UsbManager_startDiscover(ref Native_NORTAVIO_IUsbListener usbListener);
        /// <summary>
        /// This overload passes the listener as a raw IntPtr, so a caller can pass IntPtr.Zero for
        /// no listener, which the ref overload above cannot express.
        /// </summary>
        [DllImport(NativeLib.Name)]
        internal static extern Int32 nortavio_UsbManager_startDiscover(IntPtr listenerOrNull);
        /// <summary>
        /// The scan info struct is filled through the ref parameter; check the Int32 status before
        /// reading its fields.
        /// </summary>
        [DllImport(NativeLib.Name)]
        internal static extern Int32 nortavio_UsbManager_popDiscover(ref Native_NORTAVIO_UsbScanInfo usbScanInfo);
        /// <summary>
        /// Returns a native size_t count rather than a status code, so convert it with ToUInt32 or
        /// ToUInt64 before use.
        /// </summary>
        [DllImport(NativeLib.Name)]
        internal static extern UIntPtr nortavio_UsbManager_readerCount();
        [DllImport(NativeLib.Name)]
        internal static extern Int32 nortavio_UsbManager_stopDiscover();

        // Tag handler and tag item
        [DllImport(NativeLib.Name)]
        internal static extern void nortavio_destroyTagHandler(IntPtr tagHandler);
        [DllImport(NativeLib.Name)]
        internal static extern Int32 nortavio_TagItem_iddToHexString(ref Native_NORTAVIO_TagItem tagItem, StringBuilder buffer, UIntPtr size);
        /// <summary>
        /// The array is marked In and Out, so elements written natively are copied back, and count
        /// is by reference, so read it again after the call instead of assuming the array's length.
        /// </summary>
        [DllImport(NativeLib.Name)]
        internal static extern Int32 nortavio_TagItem_rssiValues(ref Native_NORTAVIO_TagItem tagItem, [In, Out] Native_NORTAVIO_RssiItem[] items, ref UIntPtr count);

        // String buffer and string list
        [DllImport(NativeLib.Name)]
        internal static extern IntPtr nortavio_createStringBuffer();
        [DllImport(NativeLib.Name)]
        internal static extern void nortavio_destroyStringBuffer(IntPtr buffer);
        /// <summary>
        /// Returns a raw pointer, not a managed string, so the caller must marshal the text out
        /// itself.
        /// </summary>
        [DllImport(NativeLib.Name)]
        internal static extern IntPtr nortavio_StringBuffer_get(IntPtr buffer);
        [DllImport(NativeLib.Name)]
        internal static extern IntPtr nortavio_createStringList();
        [DllImport(NativeLib.Name)]
        internal static extern void nortavio_destroyStringList(IntPtr list);
        [DllImport(NativeLib.Name)]
        internal static extern UIntPtr nortavio_StringList_size(IntPtr list);
        [DllImport(NativeLib.Name)]
        internal static extern IntPtr nortavio_StringList_get(IntPtr list, UIntPtr index);

        // ReaderType
        [DllImport(NativeLib.Name)]
        internal static extern Int32 nortavio_ReaderType_toString(UInt32 readerType, StringBuilder buffer, UIntPtr size);
        /// <summary>
        /// Without a MarshalAs attribute, a bool return is marshalled as a 4-byte Win32 BOOL, so
        /// any nonzero native value becomes true.
        /// </summary>
        [DllImport(NativeLib.Name)]
        internal static extern bool nortavio_ReaderType_isHfReader(UInt32 readerType);
        [DllImport(NativeLib.Name)]
        internal static extern bool nortavio_ReaderType_isUhfReader(UInt32 readerType);
        [DllImport(NativeLib.Name)]
        internal static extern bool nortavio_ReaderType_isISO14443Reader(UInt32 readerType);
        [DllImport(NativeLib.Name)]
        internal static extern bool nortavio_ReaderType_isISO15693Reader(UInt32 readerType);
        [DllImport(NativeLib.Name)]
        internal static extern bool nortavio_ReaderType_isISO180003m3Reader(UInt32 readerType);
        [DllImport(NativeLib.Name)]
        internal static extern bool nortavio_ReaderType_isEPCC1G2Reader(UInt32 readerType);

        // FeHelper
        [DllImport(NativeLib.Name)]
        internal static extern bool nortavio_FeHelper_isSelretecMacAddress([MarshalAs(UnmanagedType.LPStr)] string macAddress);
    }
}
