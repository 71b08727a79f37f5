/*
 * P/Invoke declarations of the nortavio-c-api entry points that the NORTAVIO classes call through
 * NativeMethods (the user management ones sit in UserManagement.cs). Entry point names are kept as
 * the callers spell them. Status results are Int32 (0 == ErrorCode.Ok); strings go in as ANSI
 * LPStr, text comes back through a StringBuilder and its size.
 */
using System;
using System.Runtime.InteropServices;
using System.Text;
using NORTAVIO.Core;

namespace NORTAVIO
{
    internal static partial class NativeMethods
    {
        // DataBuffer: native byte buffer
        [DllImport(NativeLib.Name)]
        internal static extern void nortavio_Buffer_clear(DataBufferSafeHandle handle);
        /// <summary>
        /// Copies a managed array into the DataBuffer. The array is pinned or copied only for the
        /// duration of the call, and dataLen tells the native side how many bytes to take, so it
        /// must not exceed data.Length. No EntryPoint is set here or below, so each method's own
        /// name is the symbol looked up in nortavio-c-api. Renaming a declaration makes its first
        /// call throw EntryPointNotFoundException.
        /// </summary>
        [DllImport(NativeLib.Name)]
        internal static extern void nortavio_Buffer_fill(DataBufferSafeHandle handle, byte[] data, UIntPtr dataLen);
        /// <summary>
        /// Returns the byte count, and through buffer a pointer into native memory. Copy the bytes
        /// out with Marshal.Copy, for no more than the returned count and while the handle is still
        /// alive. The pointer carries neither a length nor a lifetime of its own.
        /// </summary>
        [DllImport(NativeLib.Name)]
        internal static extern UIntPtr nortavio_Buffer_getData(DataBufferSafeHandle handle, out IntPtr buffer);
        /// <summary>
        /// The size comes back as size_t. UIntPtr.ToUInt32 throws OverflowException in a 64-bit
        /// process once the count exceeds uint.MaxValue, while ToUInt64 works at both widths.
        /// </summary>
        [DllImport(NativeLib.Name)]
        internal static extern UIntPtr nortavio_Buffer_size(DataBufferSafeHandle handle);
        /// <summary>
        /// Returning DataBufferSafeHandle lets the marshaler wrap the new native pointer before any
        /// managed code runs, so no raw pointer sits unowned between allocation and wrapping. A
        /// failed allocation shows up through the handle's IsInvalid.
        /// </summary>
        [DllImport(NativeLib.Name)]
        internal static extern DataBufferSafeHandle nortavio_createBuffer();
        /// <summary>
        /// Takes a bare IntPtr rather than DataBufferSafeHandle. The other buffer calls take the
        /// SafeHandle itself, which the marshaler keeps referenced for the length of each call so
        /// it cannot be released mid-call.
        /// </summary>
        [DllImport(NativeLib.Name)]
        internal static extern void nortavio_destroyBuffer(IntPtr handle);

        // Connector: USB connector setup
        [DllImport(NativeLib.Name)]
        internal static extern void nortavio_Connector_setUsb(ref Native_NORTAVIO_Connector internalConnector, UInt32 deviceId, bool useWinUsb);

        // Async: reader notifications and event queue
        [DllImport(NativeLib.Name)]
        internal static extern Int32 nortavio_async_clearEvent(Int32 readerHandle);
        /// <summary>
        /// The count is written through out. Read it only after the status is 0, because the native
        /// side is not bound to write it on failure.
        /// </summary>
        [DllImport(NativeLib.Name)]
        internal static extern Int32 nortavio_async_eventCount(Int32 readerHandle, out UIntPtr count);
        /// <summary>
        /// Reports the queue's limit as size_t, the same width that nortavio_async_setMaxEventCount
        /// accepts.
        /// </summary>
        [DllImport(NativeLib.Name)]
        internal static extern Int32 nortavio_async_maxEventCount(Int32 readerHandle, out UIntPtr max);
        /// <summary>
        /// All three arguments are ref, so their current values go in and the native writes come
        /// back in the same variables. EventType is an int-backed enum and crosses as 4 bytes;
        /// EventType.Unknown after the call means the queue held nothing.
        /// </summary>
        [DllImport(NativeLib.Name)]
        internal static extern Int32 nortavio_async_popEvent(Int32 readerHandle, ref EventType eventType, ref Int32 state, ref byte command);
        /// <summary>
        /// Building the UIntPtr from a ulong throws OverflowException in a 32-bit process above
        /// uint.MaxValue. For example, 5,000,000,000 fails there but passes in a 64-bit process.
        /// </summary>
        [DllImport(NativeLib.Name)]
        internal static extern Int32 nortavio_async_setMaxEventCount(Int32 readerHandle, UIntPtr max);
        /// <summary>
        /// ref hands over the address of the caller's listener struct for the duration of this
        /// call. The struct's fields and order are fixed by Native_NORTAVIO_IReaderListener.
        /// </summary>
        [DllImport(NativeLib.Name)]
        internal static extern Int32 nortavio_async_startNotification(Int32 readerHandle, ref Native_NORTAVIO_IReaderListener readerListener);
        /// <summary>
        /// Binds the same export as the ref overload. An IntPtr lets the caller pass IntPtr.Zero, a
        /// null listener, which a ref parameter can never express; C# picks the overload from the
        /// argument type.
        /// </summary>
        [DllImport(NativeLib.Name)]
        internal static extern Int32 nortavio_async_startNotification(Int32 readerHandle, IntPtr listenerOrNull);
        /// <summary>
        /// Takes only the reader handle. It is the counterpart of both
        /// nortavio_async_startNotification overloads.
        /// </summary>
        [DllImport(NativeLib.Name)]
        internal static extern Int32 nortavio_async_stopNotification(Int32 readerHandle);

        // Brm: buffered read mode and its queue
        [DllImport(NativeLib.Name)]
        internal static extern Int32 nortavio_brm_clearQueue(Int32 readerHandle);
        /// <summary>
        /// Takes only the reader handle and returns a status, the same shape as
        /// nortavio_brm_clearQueue and nortavio_brm_initializeReaderBuffer beside it.
        /// </summary>
        [DllImport(NativeLib.Name)]
        internal static extern Int32 nortavio_brm_clearReaderBuffer(Int32 readerHandle);
        /// <summary>
        /// Returns a status only; no data crosses this call in either direction.
        /// </summary>
        [DllImport(NativeLib.Name)]
        internal static extern Int32 nortavio_brm_initializeReaderBuffer(Int32 readerHandle);
        /// <summary>
        /// ref lets the native side fill the caller's Native_NORTAVIO_BrmItem in place. For a
        /// non-blittable struct, ref makes the marshaler copy it both in and out, so values set
        /// before the call reach native code too.
        /// </summary>
        [DllImport(NativeLib.Name)]
        internal static extern Int32 nortavio_brm_popItem(Int32 readerHandle, ref Native_NORTAVIO_BrmItem brmItem);
        /// <summary>
        /// Like the other queue counts, this arrives through out as size_t and is valid once the
        /// status is 0.
        /// </summary>
        [DllImport(NativeLib.Name)]
        internal static extern Int32 nortavio_brm_queueItemCount(Int32 readerHandle, out UIntPtr count);
        /// <summary>
        /// Reports the limit that nortavio_brm_setQueueMaxItemCount sets, in the same size_t width.
        /// </summary>
        [DllImport(NativeLib.Name)]
        internal static extern Int32 nortavio_brm_queueMaxItemCount(Int32 readerHandle, out UIntPtr max);
        /// <summary>
        /// dataSets travels as size_t. This signature returns only a status, and no data set comes
        /// back through it.
        /// </summary>
        [DllImport(NativeLib.Name)]
        internal static extern Int32 nortavio_brm_readReaderBuffer(Int32 readerHandle, UIntPtr dataSets);
        /// <summary>
        /// Fills the caller's Native_NORTAVIO_BufferInfo through ref. Any field the native side
        /// does not write keeps the value it had before the call.
        /// </summary>
        [DllImport(NativeLib.Name)]
        internal static extern Int32 nortavio_brm_readReaderBufferInfo(Int32 readerHandle, ref Native_NORTAVIO_BufferInfo internalBufferInfo);
        /// <summary>
        /// max becomes size_t. Converting from a ulong above uint.MaxValue throws OverflowException
        /// in a 32-bit process.
        /// </summary>
        [DllImport(NativeLib.Name)]
        internal static extern Int32 nortavio_brm_setQueueMaxItemCount(Int32 readerHandle, UIntPtr max);
        /// <summary>
        /// Returns void, so there is no status to check. The bool uses default P/Invoke marshaling
        /// as a 4-byte value, true as 1 and false as 0.
        /// </summary>
        [DllImport(NativeLib.Name)]
        internal static extern void nortavio_brm_setSendAcknowlegdeToBrmEvent_0x22(Int32 readerHandle, bool yes);
        /// <summary>
        /// Takes only the reader handle; the result is a status alone.
        /// </summary>
        [DllImport(NativeLib.Name)]
        internal static extern Int32 nortavio_brm_triggerNotification(Int32 readerHandle);

        // BrmItem sectors
        [DllImport(NativeLib.Name)]
        internal static extern void nortavio_BrmItem_SectorAntennas_clear(ref Native_NORTAVIO_BrmItem_SectorAntennas internalSectorAntennas);
        /// <summary>
        /// Works on the caller's sector struct in place through ref. The void return means no
        /// failure can be reported.
        /// </summary>
        [DllImport(NativeLib.Name)]
        internal static extern void nortavio_BrmItem_SectorDataBlocks_clear(ref Native_NORTAVIO_BrmItem_SectorDataBlocks internalSectorDataBlocks);
        /// <summary>
        /// Same shape as the other sector calls: one struct by ref, changed in place, with no
        /// status.
        /// </summary>
        [DllImport(NativeLib.Name)]
        internal static extern void nortavio_BrmItem_SectorInput_clear(ref Native_NORTAVIO_BrmItem_SectorInput internalSectorInput);
        /// <summary>
        /// Void and ref again. Pass the sector struct that belongs to the item being reused, since
        /// the native side writes through its address.
        /// </summary>
        [DllImport(NativeLib.Name)]
        internal static extern void nortavio_BrmItem_SectorScannerId_clear(ref Native_NORTAVIO_BrmItem_SectorScannerId internalSectorScannerId);

        // Clock: reader system clock
        [DllImport(NativeLib.Name)]
        internal static extern Int32 nortavio_clock_getSystemClock(Int32 readerHandle, ref Native_NORTAVIO_DateTime internalDateTime);
        /// <summary>
        /// Uses the same Native_NORTAVIO_DateTime layout as nortavio_clock_getSystemClock, so a
        /// value read there can be passed back here unchanged.
        /// </summary>
        [DllImport(NativeLib.Name)]
        internal static extern Int32 nortavio_clock_setSystemClock(Int32 readerHandle, ref Native_NORTAVIO_DateTime internalDateTime);
        /// <summary>
        /// timezone is converted into a temporary NUL-terminated copy that is freed after the call,
        /// so the native side cannot keep the pointer. A null string goes as a null pointer.
        /// </summary>
        [DllImport(NativeLib.Name)]
        internal static extern Int32 nortavio_clock_setSystemTimezone(Int32 readerHandle, [MarshalAs(UnmanagedType.LPStr)] string timezone);

        // Config: reader configuration parameters, pages and XML files
        [DllImport(NativeLib.Name)]
        internal static extern Int32 nortavio_config_applyConfiguration(Int32 readerHandle, bool persistent);
        /// <summary>
        /// data and persistent are both bool, each crossing as a 4-byte value. Swapping them at a
        /// call site still compiles, so argument order needs care.
        /// </summary>
        [DllImport(NativeLib.Name)]
        internal static extern Int32 nortavio_config_changeBooleanConfigPara(Int32 readerHandle, [MarshalAs(UnmanagedType.LPStr)] string param, bool data, bool persistent);
        /// <summary>
        /// data is passed as the DataBufferSafeHandle itself, so the marshaler keeps the handle
        /// from being released while the call runs.
        /// </summary>
        [DllImport(NativeLib.Name)]
        internal static extern Int32 nortavio_config_changeByteArrayConfigPara(Int32 readerHandle, [MarshalAs(UnmanagedType.LPStr)] string param, DataBufferSafeHandle data, bool persistent);
        /// <summary>
        /// Both param and data are strings converted for the call only. data is text here, where
        /// nortavio_config_changeByteArrayConfigPara takes a buffer.
        /// </summary>
        [DllImport(NativeLib.Name)]
        internal static extern Int32 nortavio_config_changeHexStringConfigPara(Int32 readerHandle, [MarshalAs(UnmanagedType.LPStr)] string param, [MarshalAs(UnmanagedType.LPStr)] string data, bool persistent);
        /// <summary>
        /// data crosses as a 4-byte unsigned value, the width nortavio_config_getUint32ConfigPara
        /// returns.
        /// </summary>
        [DllImport(NativeLib.Name)]
        internal static extern Int32 nortavio_config_changeUint32ConfigPara(Int32 readerHandle, [MarshalAs(UnmanagedType.LPStr)] string param, UInt32 data, bool persistent);
        /// <summary>
        /// data crosses as one unsigned byte, so values above 255 must be narrowed before the call.
        /// </summary>
        [DllImport(NativeLib.Name)]
        internal static extern Int32 nortavio_config_changeUint8ConfigPara(Int32 readerHandle, [MarshalAs(UnmanagedType.LPStr)] string param, byte data, bool persistent);
        /// <summary>
        /// internalCustomXmlData is by ref, so the native side can read and write the caller's
        /// struct. fileName is only a temporary copy.
        /// </summary>
        [DllImport(NativeLib.Name)]
        internal static extern Int32 nortavio_config_deserializeFromFile(Int32 readerHandle, [MarshalAs(UnmanagedType.LPStr)] string fileName, ref Native_NORTAVIO_CustomXmlData internalCustomXmlData);
        /// <summary>
        /// The native 4-byte value is turned back into a managed bool after the call. Read it only
        /// when the status is 0.
        /// </summary>
        [DllImport(NativeLib.Name)]
        internal static extern Int32 nortavio_config_getBooleanConfigPara(Int32 readerHandle, [MarshalAs(UnmanagedType.LPStr)] string param, out bool data, bool persistent);
        /// <summary>
        /// The result lands in the native buffer behind data, which the caller creates beforehand
        /// with nortavio_createBuffer. It is read back with nortavio_Buffer_size and
        /// nortavio_Buffer_getData.
        /// </summary>
        [DllImport(NativeLib.Name)]
        internal static extern Int32 nortavio_config_getByteArrayConfigPara(Int32 readerHandle, [MarshalAs(UnmanagedType.LPStr)] string param, DataBufferSafeHandle data, bool persistent);
        /// <summary>
        /// val receives the text, and the marshaler sizes its native buffer from val.Capacity, so
        /// bufferSize must not exceed that capacity. For example, a builder with capacity 256 pairs
        /// with a bufferSize of 256, not 512.
        /// </summary>
        [DllImport(NativeLib.Name)]
        internal static extern Int32 nortavio_config_getStringConfigPara(Int32 readerHandle, [MarshalAs(UnmanagedType.LPStr)] string param, StringBuilder val, UIntPtr bufferSize, bool persistent);
        /// <summary>
        /// val is written through out as a 4-byte unsigned value and is meaningful only when the
        /// status is 0.
        /// </summary>
        [DllImport(NativeLib.Name)]
        internal static extern Int32 nortavio_config_getUint32ConfigPara(Int32 readerHandle, [MarshalAs(UnmanagedType.LPStr)] string param, out UInt32 val, bool persistent);
        /// <summary>
        /// data comes back as a single byte through out.
        /// </summary>
        [DllImport(NativeLib.Name)]
        internal static extern Int32 nortavio_config_getUint8ConfigPara(Int32 readerHandle, [MarshalAs(UnmanagedType.LPStr)] string param, out byte data, bool persistent);
        /// <summary>
        /// Returns two results, has through out and the parameter details through the ref struct,
        /// besides the status.
        /// </summary>
        [DllImport(NativeLib.Name)]
        internal static extern Int32 nortavio_config_hasConfigPara(Int32 readerHandle, [MarshalAs(UnmanagedType.LPStr)] string param, ref Native_NORTAVIO_ConfigParamInfo internalConfigParamInfo, out bool has);
        /// <summary>
        /// Takes no page argument and acts on the whole configuration. persistent crosses as a
        /// 4-byte bool.
        /// </summary>
        [DllImport(NativeLib.Name)]
        internal static extern Int32 nortavio_config_readCompleteConfiguration(Int32 readerHandle, bool persistent);
        /// <summary>
        /// page is a size_t page number, the same width used by the reset and write page calls
        /// below.
        /// </summary>
        [DllImport(NativeLib.Name)]
        internal static extern Int32 nortavio_config_readConfigurationPage(Int32 readerHandle, UIntPtr page, bool persistent);
        /// <summary>
        /// The password is copied into a temporary native string for the call only. The managed
        /// string stays in managed memory until it is collected.
        /// </summary>
        [DllImport(NativeLib.Name)]
        internal static extern Int32 nortavio_config_readerLoginA0(Int32 readerHandle, [MarshalAs(UnmanagedType.LPStr)] string password);
        /// <summary>
        /// Counterpart of nortavio_config_resetConfigurationPage for the whole configuration,
        /// selected by persistent.
        /// </summary>
        [DllImport(NativeLib.Name)]
        internal static extern Int32 nortavio_config_resetCompleteConfiguration(Int32 readerHandle, bool persistent);
        /// <summary>
        /// ReaderResetMode crosses as its underlying integer value, so only values defined in that
        /// enum are meaningful here.
        /// </summary>
        [DllImport(NativeLib.Name)]
        internal static extern Int32 nortavio_config_resetCompleteConfigurationWithMode(Int32 readerHandle, ReaderResetMode resetMode);
        /// <summary>
        /// Same page width and persistent flag as nortavio_config_readConfigurationPage.
        /// </summary>
        [DllImport(NativeLib.Name)]
        internal static extern Int32 nortavio_config_resetConfigurationPage(Int32 readerHandle, UIntPtr page, bool persistent);
        /// <summary>
        /// Shares the ref Native_NORTAVIO_CustomXmlData argument with
        /// nortavio_config_deserializeFromFile, so one struct can be used for both directions.
        /// </summary>
        [DllImport(NativeLib.Name)]
        internal static extern Int32 nortavio_config_serializeToFile(Int32 readerHandle, [MarshalAs(UnmanagedType.LPStr)] string fileName, ref Native_NORTAVIO_CustomXmlData internalCustomXmlData);
        /// <summary>
        /// Same argument shape as nortavio_config_changeBooleanConfigPara: param, bool data, bool
        /// persistent.
        /// </summary>
        [DllImport(NativeLib.Name)]
        internal static extern Int32 nortavio_config_setBooleanConfigPara(Int32 readerHandle, [MarshalAs(UnmanagedType.LPStr)] string param, bool data, bool persistent);
        /// <summary>
        /// The caller fills the buffer before the call, for example with nortavio_Buffer_fill. The
        /// handle stays referenced while the native side reads it.
        /// </summary>
        [DllImport(NativeLib.Name)]
        internal static extern Int32 nortavio_config_setByteArrayConfigPara(Int32 readerHandle, [MarshalAs(UnmanagedType.LPStr)] string param, DataBufferSafeHandle data, bool persistent);
        /// <summary>
        /// profileId is a signed 4-byte value.
        /// </summary>
        [DllImport(NativeLib.Name)]
        internal static extern Int32 nortavio_config_setConfigurationProfile(Int32 readerHandle, Int32 profileId);
        /// <summary>
        /// data is hex text in a string and is converted into a temporary native copy like param.
        /// </summary>
        [DllImport(NativeLib.Name)]
        internal static extern Int32 nortavio_config_setHexStringConfigPara(Int32 readerHandle, [MarshalAs(UnmanagedType.LPStr)] string param, [MarshalAs(UnmanagedType.LPStr)] string data, bool persistent);
        /// <summary>
        /// data crosses as UInt32, matching nortavio_config_getUint32ConfigPara.
        /// </summary>
        [DllImport(NativeLib.Name)]
        internal static extern Int32 nortavio_config_setUint32ConfigPara(Int32 readerHandle, [MarshalAs(UnmanagedType.LPStr)] string param, UInt32 data, bool persistent);
        /// <summary>
        /// data is a single byte, matching nortavio_config_getUint8ConfigPara.
        /// </summary>
        [DllImport(NativeLib.Name)]
        internal static extern Int32 nortavio_config_setUint8ConfigPara(Int32 readerHandle, [MarshalAs(UnmanagedType.LPStr)] string param, byte data, bool persistent);
        /// <summary>
        /// Takes a file name and a ref Native_NORTAVIO_CustomXmlData, like
        /// nortavio_config_serializeToFile.
        /// </summary>
        [DllImport(NativeLib.Name)]
        internal static extern Int32 nortavio_config_transferReaderCfgToXmlFile(Int32 readerHandle, [MarshalAs(UnmanagedType.LPStr)] string fileName, ref Native_NORTAVIO_CustomXmlData internalCustomXmlData);
        /// <summary>
        /// Unlike nortavio_config_transferReaderCfgToXmlFile, this takes no custom XML struct, only
        /// the file name.
        /// </summary>
        [DllImport(NativeLib.Name)]
        internal static extern Int32 nortavio_config_transferXmlFileToReaderCfg(Int32 readerHandle, [MarshalAs(UnmanagedType.LPStr)] string fileName);
        /// <summary>
        /// Whole-configuration counterpart of nortavio_config_writeConfigurationPage.
        /// </summary>
        [DllImport(NativeLib.Name)]
        internal static extern Int32 nortavio_config_writeCompleteConfiguration(Int32 readerHandle, bool persistent);
        /// <summary>
        /// page uses the same size_t width as the read and reset page calls.
        /// </summary>
        [DllImport(NativeLib.Name)]
        internal static extern Int32 nortavio_config_writeConfigurationPage(Int32 readerHandle, UIntPtr page, bool persistent);

        // Diagnostic: reader diagnostic data and queue
        [DllImport(NativeLib.Name)]
        internal static extern Int32 nortavio_diagnostic_clearDiagnosticBuffer(Int32 readerHandle);
        /// <summary>
        /// Takes only the reader handle, the same shape as
        /// nortavio_diagnostic_clearDiagnosticBuffer just before it.
        /// </summary>
        [DllImport(NativeLib.Name)]
        internal static extern Int32 nortavio_diagnostic_clearQueue(Int32 readerHandle);
        /// <summary>
        /// The report struct is passed by ref and filled in place by the native side.
        /// </summary>
        [DllImport(NativeLib.Name)]
        internal static extern Int32 nortavio_diagnostic_dataWithReport(Int32 readerHandle, ref Native_NORTAVIO_ReaderDiagWithReport readerDiagWithReport);
        /// <summary>
        /// The item is filled through ref. That same struct is what nortavio_DiagEventItem_toReport
        /// takes by ref.
        /// </summary>
        [DllImport(NativeLib.Name)]
        internal static extern Int32 nortavio_diagnostic_popItem(Int32 readerHandle, ref Native_NORTAVIO_DiagEventItem item);
        /// <summary>
        /// count arrives through out as size_t and is valid once the status is 0.
        /// </summary>
        [DllImport(NativeLib.Name)]
        internal static extern Int32 nortavio_diagnostic_queueItemCount(Int32 readerHandle, out UIntPtr count);
        /// <summary>
        /// Reports the limit that nortavio_diagnostic_setQueueMaxItemCount sets.
        /// </summary>
        [DllImport(NativeLib.Name)]
        internal static extern Int32 nortavio_diagnostic_queueMaxItemCount(Int32 readerHandle, out UIntPtr max);
        /// <summary>
        /// dataSets is size_t. Only a status comes back, and no data set crosses this call.
        /// </summary>
        [DllImport(NativeLib.Name)]
        internal static extern Int32 nortavio_diagnostic_readDiagnosticBuffer(Int32 readerHandle, UIntPtr dataSets);
        /// <summary>
        /// Takes only the reader handle and returns a status.
        /// </summary>
        [DllImport(NativeLib.Name)]
        internal static extern Int32 nortavio_diagnostic_readReaderDiagnostic(Int32 readerHandle);
        /// <summary>
        /// max becomes size_t. A ulong above uint.MaxValue throws OverflowException in a 32-bit
        /// process.
        /// </summary>
        [DllImport(NativeLib.Name)]
        internal static extern Int32 nortavio_diagnostic_setQueueMaxItemCount(Int32 readerHandle, UIntPtr max);

        // DiagEventItem: event report
        [DllImport(NativeLib.Name)]
        internal static extern Int32 nortavio_DiagEventItem_toReport(ref Native_NORTAVIO_DiagEventItem internalDiagEventItem, IntPtr buffer);

        // DiagEventItem error sector
        [DllImport(NativeLib.Name)]
        internal static extern Int32 nortavio_DiagEventItem_SectorError_adc(ref Native_NORTAVIO_DiagEventItem_SectorError internalSectorError, ref Native_NORTAVIO_FlagState internalFlagState);
        /// <summary>
        /// Each SectorError getter from here has the same shape. The sector struct and a
        /// Native_NORTAVIO_FlagState both go by ref, the flag state is filled in place, and a
        /// status comes back.
        /// </summary>
        [DllImport(NativeLib.Name)]
        internal static extern Int32 nortavio_DiagEventItem_SectorError_dac(ref Native_NORTAVIO_DiagEventItem_SectorError internalSectorError, ref Native_NORTAVIO_FlagState internalFlagState);
        /// <summary>
        /// Same shape as the other SectorError getters. Only internalFlagState is meant as output,
        /// and internalSectorError is what is read.
        /// </summary>
        [DllImport(NativeLib.Name)]
        internal static extern Int32 nortavio_DiagEventItem_SectorError_dcOut(ref Native_NORTAVIO_DiagEventItem_SectorError internalSectorError, ref Native_NORTAVIO_FlagState internalFlagState);
        /// <summary>
        /// Reuses one Native_NORTAVIO_FlagState per call. After each call it holds this getter's
        /// result, not the earlier one's.
        /// </summary>
        [DllImport(NativeLib.Name)]
        internal static extern Int32 nortavio_DiagEventItem_SectorError_eeprom1(ref Native_NORTAVIO_DiagEventItem_SectorError internalSectorError, ref Native_NORTAVIO_FlagState internalFlagState);
        /// <summary>
        /// Same ref pair; check the status before reading the flag state.
        /// </summary>
        [DllImport(NativeLib.Name)]
        internal static extern Int32 nortavio_DiagEventItem_SectorError_eeprom2(ref Native_NORTAVIO_DiagEventItem_SectorError internalSectorError, ref Native_NORTAVIO_FlagState internalFlagState);
        /// <summary>
        /// Same ref pair and status as the other SectorError getters.
        /// </summary>
        [DllImport(NativeLib.Name)]
        internal static extern Int32 nortavio_DiagEventItem_SectorError_filter(ref Native_NORTAVIO_DiagEventItem_SectorError internalSectorError, ref Native_NORTAVIO_FlagState internalFlagState);
        /// <summary>
        /// Same shape; the sector struct goes in by address for the length of the call only.
        /// </summary>
        [DllImport(NativeLib.Name)]
        internal static extern Int32 nortavio_DiagEventItem_SectorError_hardware(ref Native_NORTAVIO_DiagEventItem_SectorError internalSectorError, ref Native_NORTAVIO_FlagState internalFlagState);
        /// <summary>
        /// Same ref pair; the flag state is written through its address.
        /// </summary>
        [DllImport(NativeLib.Name)]
        internal static extern Int32 nortavio_DiagEventItem_SectorError_init(ref Native_NORTAVIO_DiagEventItem_SectorError internalSectorError, ref Native_NORTAVIO_FlagState internalFlagState);
        /// <summary>
        /// Same shape as the SectorError getters around it.
        /// </summary>
        [DllImport(NativeLib.Name)]
        internal static extern Int32 nortavio_DiagEventItem_SectorError_ioExp(ref Native_NORTAVIO_DiagEventItem_SectorError internalSectorError, ref Native_NORTAVIO_FlagState internalFlagState);
        /// <summary>
        /// Returns bool directly rather than a status; the 4-byte native value is turned into a
        /// managed bool.
        /// </summary>
        [DllImport(NativeLib.Name)]
        internal static extern bool nortavio_DiagEventItem_SectorError_isValid(ref Native_NORTAVIO_DiagEventItem_SectorError internalSectorError);
        /// <summary>
        /// Same ref pair and status as the other SectorError getters.
        /// </summary>
        [DllImport(NativeLib.Name)]
        internal static extern Int32 nortavio_DiagEventItem_SectorError_ledC(ref Native_NORTAVIO_DiagEventItem_SectorError internalSectorError, ref Native_NORTAVIO_FlagState internalFlagState);
        /// <summary>
        /// Same shape; the flag state is valid once the status is 0.
        /// </summary>
        [DllImport(NativeLib.Name)]
        internal static extern Int32 nortavio_DiagEventItem_SectorError_pcC(ref Native_NORTAVIO_DiagEventItem_SectorError internalSectorError, ref Native_NORTAVIO_FlagState internalFlagState);
        /// <summary>
        /// Same ref pair and status.
        /// </summary>
        [DllImport(NativeLib.Name)]
        internal static extern Int32 nortavio_DiagEventItem_SectorError_rfDecoder(ref Native_NORTAVIO_DiagEventItem_SectorError internalSectorError, ref Native_NORTAVIO_FlagState internalFlagState);
        /// <summary>
        /// Same ref pair and status.
        /// </summary>
        [DllImport(NativeLib.Name)]
        internal static extern Int32 nortavio_DiagEventItem_SectorError_rtc(ref Native_NORTAVIO_DiagEventItem_SectorError internalSectorError, ref Native_NORTAVIO_FlagState internalFlagState);
        /// <summary>
        /// buffer is a raw pointer that fits NortavioStringBuffer.Ptr. The report text is read back
        /// afterwards with that buffer's getString, and disposing it frees the native side.
        /// </summary>
        [DllImport(NativeLib.Name)]
        internal static extern Int32 nortavio_DiagEventItem_SectorError_toReport(ref Native_NORTAVIO_DiagEventItem_SectorError internalSectorError, IntPtr buffer);
        /// <summary>
        /// Same ref pair and status as the other SectorError getters.
        /// </summary>
        [DllImport(NativeLib.Name)]
        internal static extern Int32 nortavio_DiagEventItem_SectorError_usbIMax(ref Native_NORTAVIO_DiagEventItem_SectorError internalSectorError, ref Native_NORTAVIO_FlagState internalFlagState);

        // DiagEventItem alert sector
        [DllImport(NativeLib.Name)]
        internal static extern Int32 nortavio_DiagEventItem_SectorAlert_batteryEmpty(ref Native_NORTAVIO_DiagEventItem_SectorAlert internalSectorAlert, ref Native_NORTAVIO_FlagState internalFlagState);
        /// <summary>
        /// The SectorAlert getters follow the SectorError pattern: sector struct and flag state by
        /// ref, status returned.
        /// </summary>
        [DllImport(NativeLib.Name)]
        internal static extern Int32 nortavio_DiagEventItem_SectorAlert_batteryLow(ref Native_NORTAVIO_DiagEventItem_SectorAlert internalSectorAlert, ref Native_NORTAVIO_FlagState internalFlagState);
        /// <summary>
        /// Same ref pair and status as the other SectorAlert getters.
        /// </summary>
        [DllImport(NativeLib.Name)]
        internal static extern Int32 nortavio_DiagEventItem_SectorAlert_batteryVeryLow(ref Native_NORTAVIO_DiagEventItem_SectorAlert internalSectorAlert, ref Native_NORTAVIO_FlagState internalFlagState);
        /// <summary>
        /// Returns bool directly, with no status and no flag state.
        /// </summary>
        [DllImport(NativeLib.Name)]
        internal static extern bool nortavio_DiagEventItem_SectorAlert_isValid(ref Native_NORTAVIO_DiagEventItem_SectorAlert internalSectorAlert);
        /// <summary>
        /// Same ref pair and status.
        /// </summary>
        [DllImport(NativeLib.Name)]
        internal static extern Int32 nortavio_DiagEventItem_SectorAlert_temperature(ref Native_NORTAVIO_DiagEventItem_SectorAlert internalSectorAlert, ref Native_NORTAVIO_FlagState internalFlagState);
        /// <summary>
        /// Writes its report through a raw buffer pointer, the same way as the SectorError report
        /// call. A NortavioStringBuffer's Ptr fits here.
        /// </summary>
        [DllImport(NativeLib.Name)]
        internal static extern Int32 nortavio_DiagEventItem_SectorAlert_toReport(ref Native_NORTAVIO_DiagEventItem_SectorAlert internalSectorAlert, IntPtr buffer);

        // DiagEventItem warning sector
        [DllImport(NativeLib.Name)]
        internal static extern Int32 nortavio_DiagEventItem_SectorWarning_hfDat(ref Native_NORTAVIO_DiagEventItem_SectorWarning internalSectorWarning, ref Native_NORTAVIO_FlagState internalFlagState);
        /// <summary>
        /// The SectorWarning getters follow the same pattern: sector struct and
        /// Native_NORTAVIO_FlagState by ref, status returned.
        /// </summary>
        [DllImport(NativeLib.Name)]
        internal static extern Int32 nortavio_DiagEventItem_SectorWarning_hfHardware(ref Native_NORTAVIO_DiagEventItem_SectorWarning internalSectorWarning, ref Native_NORTAVIO_FlagState internalFlagState);
        /// <summary>
        /// Same ref pair and status as the other SectorWarning getters.
        /// </summary>
        [DllImport(NativeLib.Name)]
        internal static extern Int32 nortavio_DiagEventItem_SectorWarning_hfImpedance(ref Native_NORTAVIO_DiagEventItem_SectorWarning internalSectorWarning, ref Native_NORTAVIO_FlagState internalFlagState);
        /// <summary>
        /// Same ref pair and status.
        /// </summary>
        [DllImport(NativeLib.Name)]
        internal static extern Int32 nortavio_DiagEventItem_SectorWarning_hfMux(ref Native_NORTAVIO_DiagEventItem_SectorWarning internalSectorWarning, ref Native_NORTAVIO_FlagState internalFlagState);
        /// <summary>
        /// Same ref pair and status.
        /// </summary>
        [DllImport(NativeLib.Name)]
        internal static extern Int32 nortavio_DiagEventItem_SectorWarning_hfNoise(ref Native_NORTAVIO_DiagEventItem_SectorWarning internalSectorWarning, ref Native_NORTAVIO_FlagState internalFlagState);
        /// <summary>
        /// Same ref pair and status.
        /// </summary>
        [DllImport(NativeLib.Name)]
        internal static extern Int32 nortavio_DiagEventItem_SectorWarning_hfPower(ref Native_NORTAVIO_DiagEventItem_SectorWarning internalSectorWarning, ref Native_NORTAVIO_FlagState internalFlagState);
        /// <summary>
        /// Same ref pair and status.
        /// </summary>
        [DllImport(NativeLib.Name)]
        internal static extern Int32 nortavio_DiagEventItem_SectorWarning_hfSync(ref Native_NORTAVIO_DiagEventItem_SectorWarning internalSectorWarning, ref Native_NORTAVIO_FlagState internalFlagState);
        /// <summary>
        /// Returns bool directly, like the isValid calls of the other sectors.
        /// </summary>
        [DllImport(NativeLib.Name)]
        internal static extern bool nortavio_DiagEventItem_SectorWarning_isValid(ref Native_NORTAVIO_DiagEventItem_SectorWarning internalSectorWarning);
        /// <summary>
        /// Same ref pair and status.
        /// </summary>
        [DllImport(NativeLib.Name)]
        internal static extern Int32 nortavio_DiagEventItem_SectorWarning_temperature(ref Native_NORTAVIO_DiagEventItem_SectorWarning internalSectorWarning, ref Native_NORTAVIO_FlagState internalFlagState);
        /// <summary>
        /// The report goes into a native buffer given by pointer; NortavioStringBuffer.getString
        /// reads it back.
        /// </summary>
        [DllImport(NativeLib.Name)]
        internal static extern Int32 nortavio_DiagEventItem_SectorWarning_toReport(ref Native_NORTAVIO_DiagEventItem_SectorWarning internalSectorWarning, IntPtr buffer);

        // DiagEventItem antenna state sector
        [DllImport(NativeLib.Name)]
        internal static extern Int32 nortavio_DiagEventItem_AntennaState_toReport(ref Native_NORTAVIO_DiagEventItem_AntennaState internalAntennaState, IntPtr buffer);

        // FileIO: reader files
        [DllImport(NativeLib.Name)]
        internal static extern Int32 nortavio_fileIO_deleteFile(Int32 readerHandle, UInt32 fileId);
        /// <summary>
        /// The file contents land in the caller's DataBuffer. nortavio_Buffer_size and
        /// nortavio_Buffer_getData read them out.
        /// </summary>
        [DllImport(NativeLib.Name)]
        internal static extern Int32 nortavio_fileIO_readFileToByteArray(Int32 readerHandle, UInt32 fileId, DataBufferSafeHandle fileData);
        /// <summary>
        /// dirName goes in as a temporary string copy. The chosen file name comes back in
        /// nativeFileName, whose Capacity must be at least bufferSize.
        /// </summary>
        [DllImport(NativeLib.Name)]
        internal static extern Int32 nortavio_fileIO_readFileToLocalFile(Int32 readerHandle, UInt32 fileId, [MarshalAs(UnmanagedType.LPStr)] string dirName, StringBuilder nativeFileName, UIntPtr bufferSize);
        /// <summary>
        /// The buffer must be filled before the call, for example with nortavio_Buffer_fill.
        /// </summary>
        [DllImport(NativeLib.Name)]
        internal static extern Int32 nortavio_fileIO_writeFileFromByteArray(Int32 readerHandle, UInt32 fileId, DataBufferSafeHandle fileData);
        /// <summary>
        /// fileName is a temporary native copy, and fileId is a 4-byte unsigned id.
        /// </summary>
        [DllImport(NativeLib.Name)]
        internal static extern Int32 nortavio_fileIO_writeFileFromLocalFile(Int32 readerHandle, UInt32 fileId, [MarshalAs(UnmanagedType.LPStr)] string fileName);

        // FileId: file names
        [DllImport(NativeLib.Name)]
        internal static extern Int32 nortavio_FileId_defaultLocalFilename(UInt32 fileId, [MarshalAs(UnmanagedType.LPStr)] string readerType, UInt32 deviceId, StringBuilder str, UIntPtr bufferSize);
        /// <summary>
        /// Needs no reader handle and converts the id alone into text. Size str's Capacity to at
        /// least bufferSize.
        /// </summary>
        [DllImport(NativeLib.Name)]
        internal static extern Int32 nortavio_FileId_toString(UInt32 fileId, StringBuilder str, UIntPtr bufferSize);

        // Hm: host mode inventory, queue and tag handler creation
        [DllImport(NativeLib.Name)]
        internal static extern Int32 nortavio_hm_clearQueue(Int32 readerHandle);
        /// <summary>
        /// The out TagHandlerSafeHandle is created by the marshaler and set after the call returns.
        /// It is the kind of handle TagHandlerHelper.createTagHandler takes over.
        /// </summary>
        [DllImport(NativeLib.Name)]
        internal static extern Int32 nortavio_hm_createNonAddressedTagHandler(Int32 readerHandle, UInt32 tagHandlerType, out TagHandlerSafeHandle handle);
        /// <summary>
        /// The tag item goes by ref. On success the new native handler comes back already wrapped
        /// in a TagHandlerSafeHandle.
        /// </summary>
        [DllImport(NativeLib.Name)]
        internal static extern Int32 nortavio_hm_createTagHandler(Int32 readerHandle, ref Native_NORTAVIO_TagItem tagItem, out TagHandlerSafeHandle handle);
        /// <summary>
        /// The type comes back as UInt32, the same width TagHandlerHelper switches on.
        /// </summary>
        [DllImport(NativeLib.Name)]
        internal static extern Int32 nortavio_hm_getTagHandlerType(Int32 readerHandle, UIntPtr itemIndex, out UInt32 tagHandlerType);
        /// <summary>
        /// all is a 4-byte bool, and the inventory parameters go by ref for the length of the call.
        /// </summary>
        [DllImport(NativeLib.Name)]
        internal static extern Int32 nortavio_hm_inventory(Int32 readerHandle, bool all, ref Native_NORTAVIO_InventoryParam internalInventoryParam);
        /// <summary>
        /// itemCount is size_t, the width itemIndex uses in nortavio_hm_tagItem and
        /// nortavio_hm_getTagHandlerType.
        /// </summary>
        [DllImport(NativeLib.Name)]
        internal static extern Int32 nortavio_hm_itemCount(Int32 readerHandle, out UIntPtr itemCount);
        /// <summary>
        /// Fills the caller's tag item in place through ref.
        /// </summary>
        [DllImport(NativeLib.Name)]
        internal static extern Int32 nortavio_hm_popItem(Int32 readerHandle, ref Native_NORTAVIO_TagItem internalTagItem);
        /// <summary>
        /// count comes through out as size_t.
        /// </summary>
        [DllImport(NativeLib.Name)]
        internal static extern Int32 nortavio_hm_queueItemCount(Int32 readerHandle, out UIntPtr count);
        /// <summary>
        /// Reports the limit set by nortavio_hm_setQueueMaxItemCount.
        /// </summary>
        [DllImport(NativeLib.Name)]
        internal static extern Int32 nortavio_hm_queueMaxItemCount(Int32 readerHandle, out UIntPtr max);
        /// <summary>
        /// Takes the item by ref and a driver choice, and yields a new TagHandlerSafeHandle through
        /// out, like nortavio_hm_createTagHandler.
        /// </summary>
        [DllImport(NativeLib.Name)]
        internal static extern Int32 nortavio_hm_select(Int32 readerHandle, ref Native_NORTAVIO_TagItem internalTagItem, TagDriverForSelect tagDriver, out TagHandlerSafeHandle handle);
        /// <summary>
        /// max becomes size_t. A ulong above uint.MaxValue throws OverflowException in a 32-bit
        /// process.
        /// </summary>
        [DllImport(NativeLib.Name)]
        internal static extern Int32 nortavio_hm_setQueueMaxItemCount(Int32 readerHandle, UIntPtr max);
        /// <summary>
        /// Hm.UsageMode crosses as its underlying integer value.
        /// </summary>
        [DllImport(NativeLib.Name)]
        internal static extern Int32 nortavio_hm_setUsageMode(Int32 readerHandle, Hm.UsageMode mode);
        /// <summary>
        /// itemIndex uses the same size_t width as the count from nortavio_hm_itemCount. The item
        /// is written in place through ref.
        /// </summary>
        [DllImport(NativeLib.Name)]
        internal static extern Int32 nortavio_hm_tagItem(Int32 readerHandle, UIntPtr itemIndex, ref Native_NORTAVIO_TagItem internalTagItem);

        // IO: inputs, outputs and input queue
        [DllImport(NativeLib.Name)]
        internal static extern Int32 nortavio_io_clearInQueue(Int32 readerHandle);
        /// <summary>
        /// on is a 4-byte bool. The call returns a status only.
        /// </summary>
        [DllImport(NativeLib.Name)]
        internal static extern Int32 nortavio_io_findReader(Int32 readerHandle, bool on);
        /// <summary>
        /// value is written through out as a 4-byte unsigned value, read only when the status is 0.
        /// </summary>
        [DllImport(NativeLib.Name)]
        internal static extern Int32 nortavio_io_getInput(Int32 readerHandle, out UInt32 value);
        /// <summary>
        /// count is size_t through out.
        /// </summary>
        [DllImport(NativeLib.Name)]
        internal static extern Int32 nortavio_io_inQueueItemCount(Int32 readerHandle, out UIntPtr count);
        /// <summary>
        /// Reports the limit set by nortavio_io_setInQueueMaxItemCount.
        /// </summary>
        [DllImport(NativeLib.Name)]
        internal static extern Int32 nortavio_io_inQueueMaxItemCount(Int32 readerHandle, out UIntPtr max);
        /// <summary>
        /// The input event item is filled in place through ref.
        /// </summary>
        [DllImport(NativeLib.Name)]
        internal static extern Int32 nortavio_io_popInItem(Int32 readerHandle, ref Native_NORTAVIO_InputEventItem internalInputEventItem);
        /// <summary>
        /// max becomes size_t, with the same 32-bit overflow rule as the other queue limits.
        /// </summary>
        [DllImport(NativeLib.Name)]
        internal static extern Int32 nortavio_io_setInQueueMaxItemCount(Int32 readerHandle, UIntPtr max);
        /// <summary>
        /// list is the raw pointer from nortavio_createOutputSettingList, and mode is a single
        /// byte.
        /// </summary>
        [DllImport(NativeLib.Name)]
        internal static extern Int32 nortavio_io_setOutput(Int32 readerHandle, byte mode, IntPtr list);

        // IO output setting list
        [DllImport(NativeLib.Name)]
        internal static extern IntPtr nortavio_createOutputSettingList();
        /// <summary>
        /// The list from nortavio_createOutputSettingList is a raw pointer with no SafeHandle
        /// around it. This is its release call, and the managed side must invoke it itself.
        /// </summary>
        [DllImport(NativeLib.Name)]
        internal static extern void nortavio_destroyOutputSettingList(IntPtr list);
        /// <summary>
        /// Passes the setting by ref for the duration of this call; returns void, so nothing
        /// reports a failure.
        /// </summary>
        [DllImport(NativeLib.Name)]
        internal static extern void nortavio_OutputSettingList_add(IntPtr list, ref Native_NORTAVIO_OutputSetting internalOutputSetting);

        // KeyManagement: key writes
        [DllImport(NativeLib.Name)]
        internal static extern Int32 nortavio_keyMng_writeTagAuthentKeyEpc(Int32 readerHandle, ref Native_NORTAVIO_KeyEpc internalKeyEpc, bool persistent);
        /// <summary>
        /// The key struct is by ref, and index is one byte. persistent crosses as a 4-byte bool.
        /// </summary>
        [DllImport(NativeLib.Name)]
        internal static extern Int32 nortavio_keyMng_writeTagAuthentKeyIso14443(Int32 readerHandle, ref Native_NORTAVIO_KeyMifareDesfire internalKeyMifareDesfire, byte index, bool persistent);
        /// <summary>
        /// Takes a byte address and, unlike the other key writes here, no persistent flag.
        /// </summary>
        [DllImport(NativeLib.Name)]
        internal static extern Int32 nortavio_keyMng_writeTagAuthentKeyMifare(Int32 readerHandle, ref Native_NORTAVIO_KeyMifareClassic internalKeyMifareClassic, byte addr);
        /// <summary>
        /// Same shape as the ISO 14443 key write, with an AES key struct and a byte index.
        /// </summary>
        [DllImport(NativeLib.Name)]
        internal static extern Int32 nortavio_keyMng_writeTagAuthentKeyUcodeDna(Int32 readerHandle, ref Native_NORTAVIO_KeyAes internalKeyAes, byte index, bool persistent);
        /// <summary>
        /// All three strings are converted into temporary native copies for the call only. Any of
        /// them may be null, which passes a null pointer.
        /// </summary>
        [DllImport(NativeLib.Name)]
        internal static extern Int32 nortavio_keyMng_writeWpa2NetworkKey(Int32 readerHandle, [MarshalAs(UnmanagedType.LPStr)] string wpa2Key, [MarshalAs(UnmanagedType.LPStr)] string username, [MarshalAs(UnmanagedType.LPStr)] string password, bool persistent);

        // Log: reader logging and log queue
        [DllImport(NativeLib.Name)]
        internal static extern Int32 nortavio_log_appendLogMessage(Int32 readerHandle, [MarshalAs(UnmanagedType.LPStr)] string message);
        /// <summary>
        /// Takes only the reader handle and returns a status.
        /// </summary>
        [DllImport(NativeLib.Name)]
        internal static extern Int32 nortavio_log_clearQueue(Int32 readerHandle);
        /// <summary>
        /// Hands out the popped item as a raw pointer with no SafeHandle. nortavio_log_popItemFree
        /// is the call that takes it back.
        /// </summary>
        [DllImport(NativeLib.Name)]
        internal static extern Int32 nortavio_log_popItem(Int32 readerHandle, out IntPtr item);
        /// <summary>
        /// Takes the raw item pointer from nortavio_log_popItem and returns void.
        /// </summary>
        [DllImport(NativeLib.Name)]
        internal static extern void nortavio_log_popItemFree(IntPtr item);
        /// <summary>
        /// message comes back as a raw pointer, not a managed string.
        /// NortavioStringList.intPtrToUtf8String converts it, giving null for a zero pointer.
        /// </summary>
        [DllImport(NativeLib.Name)]
        internal static extern Int32 nortavio_log_popItemGetText(IntPtr item, out IntPtr message);
        /// <summary>
        /// count is size_t through out.
        /// </summary>
        [DllImport(NativeLib.Name)]
        internal static extern Int32 nortavio_log_queueItemCount(Int32 readerHandle, out UIntPtr count);
        /// <summary>
        /// Reports the limit set by nortavio_log_setQueueMaxItemCount.
        /// </summary>
        [DllImport(NativeLib.Name)]
        internal static extern Int32 nortavio_log_queueMaxItemCount(Int32 readerHandle, out UIntPtr max);
        /// <summary>
        /// max becomes size_t, with the same 32-bit overflow rule.
        /// </summary>
        [DllImport(NativeLib.Name)]
        internal static extern Int32 nortavio_log_setQueueMaxItemCount(Int32 readerHandle, UIntPtr max);
        /// <summary>
        /// The logging parameters go by ref for the duration of the call.
        /// </summary>
        [DllImport(NativeLib.Name)]
        internal static extern Int32 nortavio_log_startLogging(Int32 readerHandle, ref Native_NORTAVIO_AppLoggingParam internalAppLoggingParam);
        /// <summary>
        /// Counterpart of nortavio_log_startLogging; it takes only the reader handle.
        /// </summary>
        [DllImport(NativeLib.Name)]
        internal static extern Int32 nortavio_log_stopLogging(Int32 readerHandle);

        // ReaderInfo report
        [DllImport(NativeLib.Name)]
        internal static extern Int32 nortavio_readerInfo_getPartialReport(ref Native_NORTAVIO_ReaderInfoWithReport readerInfoWithReport, StringBuilder sb, UIntPtr bufferSize, Int32 mode);

        // BluetoothLeManager: Bluetooth LE discovery
        [DllImport(NativeLib.Name)]
        internal static extern Int32 nortavio_BluetoothLeManager_lastError();
        /// <summary>
        /// Writes the manager's last error text into buffer, whose Capacity must be at least
        /// bufferSize. Unlike reader calls, it takes no handle.
        /// </summary>
        [DllImport(NativeLib.Name)]
        internal static extern Int32 nortavio_BluetoothLeManager_lastErrorText(StringBuilder buffer, UIntPtr bufferSize);
        /// <summary>
        /// Fills the caller's scan info in place through ref.
        /// </summary>
        [DllImport(NativeLib.Name)]
        internal static extern Int32 nortavio_BluetoothLeManager_popDiscover(ref Native_NORTAVIO_BluetoothLeScanInfo internalBluetoothLeScanInfo);
        /// <summary>
        /// Returns the count directly as size_t, with no status.
        /// </summary>
        [DllImport(NativeLib.Name)]
        internal static extern UIntPtr nortavio_BluetoothLeManager_readerCount();
        /// <summary>
        /// The listener struct's address is passed for the duration of this call.
        /// </summary>
        [DllImport(NativeLib.Name)]
        internal static extern Int32 nortavio_BluetoothLeManager_startDiscover(ref Native_NORTAVIO_IBluetoothLeListener bleListener);
        /// <summary>
        /// The IntPtr overload of the same export lets the caller pass IntPtr.Zero in place of a
        /// listener.
        /// </summary>
        [DllImport(NativeLib.Name)]
        internal static extern Int32 nortavio_BluetoothLeManager_startDiscover(IntPtr listenerOrNull);
        /// <summary>
        /// Takes no arguments and is the counterpart of both start overloads.
        /// </summary>
        [DllImport(NativeLib.Name)]
        internal static extern Int32 nortavio_BluetoothLeManager_stopDiscover();

        // ComManager: serial port list and errors
        [DllImport(NativeLib.Name)]
        internal static extern Int32 nortavio_ComManager_comPortList([MarshalAs(UnmanagedType.LPStr)] string portPrefix, Int32 fromPortNo, Int32 toPortNo, IntPtr strings);
        /// <summary>
        /// Returns the COM manager's last error code directly, with no handle.
        /// </summary>
        [DllImport(NativeLib.Name)]
        internal static extern Int32 nortavio_ComManager_lastError();
        /// <summary>
        /// Same buffer rule as the other text calls: Capacity must be at least bufferSize.
        /// </summary>
        [DllImport(NativeLib.Name)]
        internal static extern Int32 nortavio_ComManager_lastErrorText(StringBuilder buffer, UIntPtr bufferSize);

        // Code to text
        [DllImport(NativeLib.Name)]
        internal static extern Int32 nortavio_EpcC1G2_MaskDesignerId_toString(Int32 mdId, StringBuilder str, UIntPtr bufferSize);
        /// <summary>
        /// Converts a status code into text. This is the text form for the Int32 results returned
        /// by the calls in this class.
        /// </summary>
        [DllImport(NativeLib.Name)]
        internal static extern Int32 nortavio_ErrorCode_toString(Int32 errorCode, StringBuilder str, UIntPtr bufferSize);
        /// <summary>
        /// mfrCode is a signed 4-byte value, and title follows the same buffer rule.
        /// </summary>
        [DllImport(NativeLib.Name)]
        internal static extern Int32 nortavio_Iec7816_MfrCode_toString(Int32 mfrCode, StringBuilder title, UIntPtr bufferSize);
        /// <summary>
        /// status is Int32, and str's Capacity must be at least bufferSize.
        /// </summary>
        [DllImport(NativeLib.Name)]
        internal static extern Int32 nortavio_ReaderStatus_toString(Int32 status, StringBuilder str, UIntPtr bufferSize);
        /// <summary>
        /// transponderType is UInt32 here, while nortavio_TagHandler_ThBase_transponderType returns
        /// Int32.
        /// </summary>
        [DllImport(NativeLib.Name)]
        internal static extern Int32 nortavio_TransponderType_toString(UInt32 transponderType, StringBuilder str, UIntPtr bufferSize);

        // Utility.LibInfo: library versions
        [DllImport(NativeLib.Name)]
        internal static extern bool nortavio_Utility_LibInfo_evaluateLibDependencies();
        /// <summary>
        /// Writes text into a caller buffer sized by bufferSize. Make the StringBuilder at least
        /// that large.
        /// </summary>
        [DllImport(NativeLib.Name)]
        internal static extern Int32 nortavio_Utility_LibInfo_getDependentLibVersions(StringBuilder depLibVersionsData, UIntPtr bufferSize);
        /// <summary>
        /// Same text buffer rule as the other LibInfo string calls.
        /// </summary>
        [DllImport(NativeLib.Name)]
        internal static extern Int32 nortavio_Utility_LibInfo_libVersion(StringBuilder libVersionData, UIntPtr bufferSize);
        /// <summary>
        /// Returns the number directly, with no buffer and no status.
        /// </summary>
        [DllImport(NativeLib.Name)]
        internal static extern Int32 nortavio_Utility_LibInfo_libVersionDevel();
        /// <summary>
        /// Returns the number directly.
        /// </summary>
        [DllImport(NativeLib.Name)]
        internal static extern Int32 nortavio_Utility_LibInfo_libVersionMajor();
        /// <summary>
        /// Returns the number directly.
        /// </summary>
        [DllImport(NativeLib.Name)]
        internal static extern Int32 nortavio_Utility_LibInfo_libVersionMinor();
        /// <summary>
        /// The revision comes back as text in a StringBuilder, unlike the numeric major, minor and
        /// devel calls.
        /// </summary>
        [DllImport(NativeLib.Name)]
        internal static extern Int32 nortavio_Utility_LibInfo_libVersionRevision(StringBuilder revisionData, UIntPtr bufferSize);

        // ThBase tag handler
        [DllImport(NativeLib.Name)]
        internal static extern Int32 nortavio_TagHander_ThBase_idd(IntPtr tagHandler, DataBufferSafeHandle iddData);
        /// <summary>
        /// items is marshaled [In, Out], so native writes into its elements come back. count is
        /// passed in and read back by ref. tagHandler is the raw pointer a TagHandlerSafeHandle
        /// wraps, as TagHandlerHelper passes handle.Ptr. Unlike a SafeHandle argument, a raw
        /// pointer is not kept referenced by the marshaler, so the handle must stay alive and
        /// undisposed for the call.
        /// </summary>
        [DllImport(NativeLib.Name)]
        internal static extern Int32 nortavio_TagHander_ThBase_rssiValues(IntPtr tagHandler, [In, Out] Native_NORTAVIO_RssiItem[] items, ref UIntPtr count);
        /// <summary>
        /// dbAddress is size_t through out, valid once the status is 0.
        /// </summary>
        [DllImport(NativeLib.Name)]
        internal static extern Int32 nortavio_TagHandler_ThBase_errorDBAddress(IntPtr tagHandler, out UIntPtr dbAddress);
        /// <summary>
        /// iddBuffer's Capacity must be at least bufferSize.
        /// </summary>
        [DllImport(NativeLib.Name)]
        internal static extern Int32 nortavio_TagHandler_ThBase_iddToHexString(IntPtr tagHandler, StringBuilder iddBuffer, UIntPtr bufferSize);
        /// <summary>
        /// isAddr comes back as a 4-byte bool converted to managed.
        /// </summary>
        [DllImport(NativeLib.Name)]
        internal static extern Int32 nortavio_TagHandler_ThBase_isAddressed(IntPtr tagHandler, out bool isAddr);
        /// <summary>
        /// Same out bool shape as nortavio_TagHandler_ThBase_isAddressed.
        /// </summary>
        [DllImport(NativeLib.Name)]
        internal static extern Int32 nortavio_TagHandler_ThBase_isNonAddressed(IntPtr tagHandler, out bool isNonAddr);
        /// <summary>
        /// Same out bool shape.
        /// </summary>
        [DllImport(NativeLib.Name)]
        internal static extern Int32 nortavio_TagHandler_ThBase_isSelected(IntPtr tagHandler, out bool isSelected);
        /// <summary>
        /// Returns its value directly, with no out parameter.
        /// </summary>
        [DllImport(NativeLib.Name)]
        internal static extern Int32 nortavio_TagHandler_ThBase_lastIsoError(IntPtr tagHandler);
        /// <summary>
        /// blockSize comes back through out, and the block bytes land in data. The byte count to
        /// expect is noOfDataBlocks times blockSize, for example 4 blocks of 4 bytes give 16.
        /// </summary>
        [DllImport(NativeLib.Name)]
        internal static extern Int32 nortavio_TagHandler_ThBase_readMultipleBlocks(IntPtr tagHandler, UIntPtr firstDataBlock, UIntPtr noOfDataBlocks, out UIntPtr blockSize, DataBufferSafeHandle data);
        /// <summary>
        /// TagHandlerHelper.createTagHandler calls this to choose the managed class.
        /// </summary>
        [DllImport(NativeLib.Name)]
        internal static extern Int32 nortavio_TagHandler_ThBase_tagHandlerType(IntPtr tagHandler, out UInt32 tagHandlerType);
        /// <summary>
        /// nameBuffer's Capacity must be at least bufferSize.
        /// </summary>
        [DllImport(NativeLib.Name)]
        internal static extern Int32 nortavio_TagHandler_ThBase_transponderName(IntPtr tagHandler, StringBuilder nameBuffer, UIntPtr bufferSize);
        /// <summary>
        /// Returns an Int32 directly; the text form comes from nortavio_TransponderType_toString,
        /// which takes UInt32.
        /// </summary>
        [DllImport(NativeLib.Name)]
        internal static extern Int32 nortavio_TagHandler_ThBase_transponderType(IntPtr tagHandler);
        /// <summary>
        /// Here blockSize goes in by value, and data must already hold noOfDataBlocks times
        /// blockSize bytes.
        /// </summary>
        [DllImport(NativeLib.Name)]
        internal static extern Int32 nortavio_TagHandler_ThBase_writeMultipleBlocks(IntPtr tagHandler, UIntPtr firstDataBlock, UIntPtr noOfDataBlocks, UIntPtr blockSize, DataBufferSafeHandle data);

        // ThEpcClass1Gen2 tag handler
        [DllImport(NativeLib.Name)]
        internal static extern Int32 nortavio_TagHandler_ThEpcClass1Gen2_authenticate(IntPtr tagHandler, byte authMode, byte csi, byte cryptoTime, DataBufferSafeHandle message, DataBufferSafeHandle response, DataBufferSafeHandle password);
        /// <summary>
        /// bank is the ThEpcClass1Gen2.Bank enum, passed as its underlying value; mask and password
        /// are DataBuffers.
        /// </summary>
        [DllImport(NativeLib.Name)]
        internal static extern Int32 nortavio_TagHandler_ThEpcClass1Gen2_blockPermalock(IntPtr tagHandler, TagHandler.ThEpcClass1Gen2.Bank bank, UIntPtr blockPointer, UIntPtr blockRange, DataBufferSafeHandle mask, DataBufferSafeHandle password);
        /// <summary>
        /// The three settings are single bytes, and message is a DataBuffer.
        /// </summary>
        [DllImport(NativeLib.Name)]
        internal static extern Int32 nortavio_TagHandler_ThEpcClass1Gen2_challenge(IntPtr tagHandler, byte authMode, byte csi, byte cryptoTime, DataBufferSafeHandle message);
        /// <summary>
        /// epcBuffer's Capacity must be at least bufferSize.
        /// </summary>
        [DllImport(NativeLib.Name)]
        internal static extern Int32 nortavio_TagHandler_ThEpcClass1Gen2_epcToHexString(IntPtr tagHandler, StringBuilder epcBuffer, UIntPtr bufferSize);
        /// <summary>
        /// The word comes back as a 16-bit unsigned value through out.
        /// </summary>
        [DllImport(NativeLib.Name)]
        internal static extern Int32 nortavio_TagHandler_ThEpcClass1Gen2_extendedProtocolControlW1(IntPtr tagHandler, out UInt16 epc);
        /// <summary>
        /// out bool, converted from the 4-byte native value.
        /// </summary>
        [DllImport(NativeLib.Name)]
        internal static extern Int32 nortavio_TagHandler_ThEpcClass1Gen2_isEpcAndTid(IntPtr tagHandler, out bool isEpcTid);
        /// <summary>
        /// out bool, same shape as nortavio_TagHandler_ThEpcClass1Gen2_isEpcAndTid.
        /// </summary>
        [DllImport(NativeLib.Name)]
        internal static extern Int32 nortavio_TagHandler_ThEpcClass1Gen2_isExtendedProtocolControlW1(IntPtr tagHandler, out bool isExt);
        /// <summary>
        /// Three bool flags each cross as 4 bytes in this fixed order, followed by the password
        /// buffer.
        /// </summary>
        [DllImport(NativeLib.Name)]
        internal static extern Int32 nortavio_TagHandler_ThEpcClass1Gen2_kill(IntPtr tagHandler, bool recomAssertedLsb, bool recomAsserted2sb, bool recomAsserted3sb, DataBufferSafeHandle password);
        /// <summary>
        /// Five arguments of the same LockParam type in a fixed order. Swapping two still compiles,
        /// so the order must match this declaration.
        /// </summary>
        [DllImport(NativeLib.Name)]
        internal static extern Int32 nortavio_TagHandler_ThEpcClass1Gen2_lock(IntPtr tagHandler, TagHandler.ThEpcClass1Gen2.LockParam lockKill, TagHandler.ThEpcClass1Gen2.LockParam lockAccess, TagHandler.ThEpcClass1Gen2.LockParam lockEpc, TagHandler.ThEpcClass1Gen2.LockParam lockTid, TagHandler.ThEpcClass1Gen2.LockParam lockUser, DataBufferSafeHandle password);
        /// <summary>
        /// Returns the id directly as Int32, the type nortavio_EpcC1G2_MaskDesignerId_toString
        /// accepts.
        /// </summary>
        [DllImport(NativeLib.Name)]
        internal static extern Int32 nortavio_TagHandler_ThEpcClass1Gen2_maskDesignerID(IntPtr tagHandler);
        /// <summary>
        /// mdnBuffer follows the usual rule that Capacity is at least bufferSize.
        /// </summary>
        [DllImport(NativeLib.Name)]
        internal static extern Int32 nortavio_TagHandler_ThEpcClass1Gen2_maskDesignerName(IntPtr tagHandler, StringBuilder mdnBuffer, UIntPtr bufferSize);
        /// <summary>
        /// pc is a 16-bit unsigned value through out.
        /// </summary>
        [DllImport(NativeLib.Name)]
        internal static extern Int32 nortavio_TagHandler_ThEpcClass1Gen2_protocolControl(IntPtr tagHandler, out UInt16 pc);
        /// <summary>
        /// startAddr and numOfBits are size_t. The result lands in data, and password is a separate
        /// DataBuffer.
        /// </summary>
        [DllImport(NativeLib.Name)]
        internal static extern Int32 nortavio_TagHandler_ThEpcClass1Gen2_readBuffer(IntPtr tagHandler, UIntPtr startAddr, UIntPtr numOfBits, DataBufferSafeHandle data, DataBufferSafeHandle password);
        /// <summary>
        /// Reads into data; bank chooses which bank, passed as the enum's underlying value.
        /// </summary>
        [DllImport(NativeLib.Name)]
        internal static extern Int32 nortavio_TagHandler_ThEpcClass1Gen2_readCompleteBank(IntPtr tagHandler, TagHandler.ThEpcClass1Gen2.Bank bank, DataBufferSafeHandle data, DataBufferSafeHandle password);
        /// <summary>
        /// Adds bank and password to the ThBase block read and has no out block size.
        /// </summary>
        [DllImport(NativeLib.Name)]
        internal static extern Int32 nortavio_TagHandler_ThEpcClass1Gen2_readMultipleBlocks(IntPtr tagHandler, TagHandler.ThEpcClass1Gen2.Bank bank, UIntPtr firstDataBlock, UIntPtr noOfDataBlocks, DataBufferSafeHandle data, DataBufferSafeHandle password);
        /// <summary>
        /// Shares blockPointer, blockRange and mask with
        /// nortavio_TagHandler_ThEpcClass1Gen2_blockPermalock.
        /// </summary>
        [DllImport(NativeLib.Name)]
        internal static extern Int32 nortavio_TagHandler_ThEpcClass1Gen2_readPermalockStatus(IntPtr tagHandler, TagHandler.ThEpcClass1Gen2.Bank bank, UIntPtr blockPointer, UIntPtr blockRange, DataBufferSafeHandle mask, DataBufferSafeHandle password);
        /// <summary>
        /// target and action are single bytes, and maskBitPointer and maskBitLen are size_t.
        /// </summary>
        [DllImport(NativeLib.Name)]
        internal static extern Int32 nortavio_TagHandler_ThEpcClass1Gen2_select(IntPtr tagHandler, byte target, byte action, TagHandler.ThEpcClass1Gen2.Bank bank, UIntPtr maskBitPointer, UIntPtr maskBitLen, DataBufferSafeHandle mask);
        /// <summary>
        /// Returns the value directly as Int32.
        /// </summary>
        [DllImport(NativeLib.Name)]
        internal static extern Int32 nortavio_TagHandler_ThEpcClass1Gen2_tagModelNumber(IntPtr tagHandler);
        /// <summary>
        /// tidBuffer's Capacity must be at least bufferSize.
        /// </summary>
        [DllImport(NativeLib.Name)]
        internal static extern Int32 nortavio_TagHandler_ThEpcClass1Gen2_tidToHexString(IntPtr tagHandler, StringBuilder tidBuffer, UIntPtr bufferSize);
        /// <summary>
        /// uFlag and range are bytes, and hide is a 16-bit unsigned value.
        /// </summary>
        [DllImport(NativeLib.Name)]
        internal static extern Int32 nortavio_TagHandler_ThEpcClass1Gen2_untraceable(IntPtr tagHandler, byte uFlag, UInt16 hide, byte range, DataBufferSafeHandle password);
        /// <summary>
        /// Both the new EPC and the password are DataBuffers the caller fills beforehand.
        /// </summary>
        [DllImport(NativeLib.Name)]
        internal static extern Int32 nortavio_TagHandler_ThEpcClass1Gen2_writeEPC(IntPtr tagHandler, DataBufferSafeHandle newEpc, DataBufferSafeHandle password);
        /// <summary>
        /// Same argument order as the bank read: bank, first block, count, data, password.
        /// </summary>
        [DllImport(NativeLib.Name)]
        internal static extern Int32 nortavio_TagHandler_ThEpcClass1Gen2_writeMultipleBlocks(IntPtr tagHandler, TagHandler.ThEpcClass1Gen2.Bank bank, UIntPtr firstDataBlock, UIntPtr noOfDataBlocks, DataBufferSafeHandle data, DataBufferSafeHandle password);

        // ThIso14443 tag handler
        [DllImport(NativeLib.Name)]
        internal static extern Int32 nortavio_TagHandler_ThIso14443_manufacturerName(IntPtr tagHandler, StringBuilder manufacturerBuffer, UIntPtr bufferSize);

        // ThIso14443_3 tag handler
        [DllImport(NativeLib.Name)]
        internal static extern Int32 nortavio_TagHandler_ThIso14443_3_getProtocolInfo(IntPtr tagHandler, out byte maxFrameSize, out byte protocolType);
        /// <summary>
        /// Takes only the tag handler pointer and returns a status.
        /// </summary>
        [DllImport(NativeLib.Name)]
        internal static extern Int32 nortavio_TagHandler_ThIso14443_3_halt(IntPtr tagHandler);

        // ThIso14443_3_ASK_CTx tag handler
        [DllImport(NativeLib.Name)]
        internal static extern Int32 nortavio_TagHandler_ThIso14443_3_ASK_CTx_appCode(IntPtr tagHandler, out byte appCode);
        /// <summary>
        /// Each ASK CTx getter returns one byte through out, valid once the status is 0.
        /// </summary>
        [DllImport(NativeLib.Name)]
        internal static extern Int32 nortavio_TagHandler_ThIso14443_3_ASK_CTx_embedderCode(IntPtr tagHandler, out byte embedderCode);
        /// <summary>
        /// Same out byte shape.
        /// </summary>
        [DllImport(NativeLib.Name)]
        internal static extern Int32 nortavio_TagHandler_ThIso14443_3_ASK_CTx_fabCode(IntPtr tagHandler, out byte fabCode);
        /// <summary>
        /// Same out byte shape.
        /// </summary>
        [DllImport(NativeLib.Name)]
        internal static extern Int32 nortavio_TagHandler_ThIso14443_3_ASK_CTx_productCode(IntPtr tagHandler, out byte productCode);

        // ThIso14443_3_Infineon_Myd tag handler
        [DllImport(NativeLib.Name)]
        internal static extern Int32 nortavio_TagHandler_ThIso14443_3_Infineon_Myd_authentication(IntPtr tagHandler, UIntPtr keyTagAddress, UIntPtr authentCounterAddress, bool isEntireCardAuthentication, UIntPtr keyAddressSam);

        // ThIso14443_3_Infineon_MydMove tag handler
        [DllImport(NativeLib.Name)]
        internal static extern Int32 nortavio_TagHandler_ThIso14443_3_Infineon_MydMove_access(IntPtr tagHandler, DataBufferSafeHandle password);
        /// <summary>
        /// Sends a password buffer and returns a status.
        /// </summary>
        [DllImport(NativeLib.Name)]
        internal static extern Int32 nortavio_TagHandler_ThIso14443_3_Infineon_MydMove_compatibilityWriteCmd(IntPtr tagHandler, UIntPtr address, DataBufferSafeHandle data);
        /// <summary>
        /// counterValue comes back as size_t through out.
        /// </summary>
        [DllImport(NativeLib.Name)]
        internal static extern Int32 nortavio_TagHandler_ThIso14443_3_Infineon_MydMove_decrement(IntPtr tagHandler, out UIntPtr counterValue);
        /// <summary>
        /// The result lands in data; address is size_t.
        /// </summary>
        [DllImport(NativeLib.Name)]
        internal static extern Int32 nortavio_TagHandler_ThIso14443_3_Infineon_MydMove_read2Blocks(IntPtr tagHandler, UIntPtr address, DataBufferSafeHandle data);
        /// <summary>
        /// Same shape as read2Blocks.
        /// </summary>
        [DllImport(NativeLib.Name)]
        internal static extern Int32 nortavio_TagHandler_ThIso14443_3_Infineon_MydMove_read4Blocks(IntPtr tagHandler, UIntPtr address, DataBufferSafeHandle data);
        /// <summary>
        /// Sends a password buffer and returns a status.
        /// </summary>
        [DllImport(NativeLib.Name)]
        internal static extern Int32 nortavio_TagHandler_ThIso14443_3_Infineon_MydMove_setPassword(IntPtr tagHandler, DataBufferSafeHandle password);
        /// <summary>
        /// data must be filled before the call; address is size_t.
        /// </summary>
        [DllImport(NativeLib.Name)]
        internal static extern Int32 nortavio_TagHandler_ThIso14443_3_Infineon_MydMove_write1Block(IntPtr tagHandler, UIntPtr address, DataBufferSafeHandle data);
        /// <summary>
        /// Same shape as write1Block.
        /// </summary>
        [DllImport(NativeLib.Name)]
        internal static extern Int32 nortavio_TagHandler_ThIso14443_3_Infineon_MydMove_write2Blocks(IntPtr tagHandler, UIntPtr address, DataBufferSafeHandle data);

        // ThIso14443_3_NXP_MifareClassic tag handler
        [DllImport(NativeLib.Name)]
        internal static extern Int32 nortavio_TagHandler_ThIso14443_3_NXP_MifareClassic_authenticate(IntPtr tagHandler, UIntPtr firstDataBlock, byte keyType, UIntPtr keyAddress);
        /// <summary>
        /// key is pinned or copied for the call, and keyLen tells how many bytes to read, so it
        /// must not exceed key.Length.
        /// </summary>
        [DllImport(NativeLib.Name)]
        internal static extern Int32 nortavio_TagHandler_ThIso14443_3_NXP_MifareClassic_authenticateWithKey(IntPtr tagHandler, UIntPtr firstDataBlock, byte keyType, byte[] key, UIntPtr keyLen);
        /// <summary>
        /// command is one byte, value is UInt32, and both addresses are size_t.
        /// </summary>
        [DllImport(NativeLib.Name)]
        internal static extern Int32 nortavio_TagHandler_ThIso14443_3_NXP_MifareClassic_valueCommand(IntPtr tagHandler, byte command, UIntPtr sourceAddress, UInt32 value, UIntPtr destinationAddress);

        // ThIso14443_3_NXP_MifarePlus tag handler
        [DllImport(NativeLib.Name)]
        internal static extern Int32 nortavio_TagHandler_ThIso14443_3_NXP_MifarePlus_lastErrorSource(IntPtr tagHandler);

        // ThIso14443_3_NXP_MifarePlusSL1 tag handler
        [DllImport(NativeLib.Name)]
        internal static extern Int32 nortavio_TagHandler_ThIso14443_3_NXP_MifarePlusSL1_aesAuthenticate(IntPtr tagHandler, byte readerKeyIndex);

        // ThIso14443_3_NXP_MifarePlusSL2 tag handler
        [DllImport(NativeLib.Name)]
        internal static extern Int32 nortavio_TagHandler_ThIso14443_3_NXP_MifarePlusSL2_aesAndCrypto1Authenticate(IntPtr tagHandler, UIntPtr dbAddr, byte keyType, byte keyNo, byte readerKeyIndex);
        /// <summary>
        /// The block data comes back in responseData; firstBlock and blockCount are size_t.
        /// </summary>
        [DllImport(NativeLib.Name)]
        internal static extern Int32 nortavio_TagHandler_ThIso14443_3_NXP_MifarePlusSL2_multiBlockRead(IntPtr tagHandler, UIntPtr firstBlock, UIntPtr blockCount, DataBufferSafeHandle responseData);
        /// <summary>
        /// requestData must already hold the blocks to write.
        /// </summary>
        [DllImport(NativeLib.Name)]
        internal static extern Int32 nortavio_TagHandler_ThIso14443_3_NXP_MifarePlusSL2_multiBlockWrite(IntPtr tagHandler, UIntPtr firstBlock, UIntPtr blockCount, DataBufferSafeHandle requestData);

        // ThIso14443_3_NXP_MifareUltralight tag handler
        [DllImport(NativeLib.Name)]
        internal static extern Int32 nortavio_TagHandler_ThIso14443_3_NXP_MifareUltralight_authenticate(IntPtr tagHandler, byte readerKeyIndex);
        /// <summary>
        /// Fills responseData and returns a status.
        /// </summary>
        [DllImport(NativeLib.Name)]
        internal static extern Int32 nortavio_TagHandler_ThIso14443_3_NXP_MifareUltralight_getVersion(IntPtr tagHandler, DataBufferSafeHandle responseData);

        // ThIso14443_4 tag handler
        [DllImport(NativeLib.Name)]
        internal static extern Int32 nortavio_TagHandler_ThIso14443_4_apdu(IntPtr tagHandler, DataBufferSafeHandle requestData, DataBufferSafeHandle responseData);
        /// <summary>
        /// cid comes back as one byte through out.
        /// </summary>
        [DllImport(NativeLib.Name)]
        internal static extern Int32 nortavio_TagHandler_ThIso14443_4_cid(IntPtr tagHandler, out byte cid);
        /// <summary>
        /// Takes only the handler pointer and returns a status.
        /// </summary>
        [DllImport(NativeLib.Name)]
        internal static extern Int32 nortavio_TagHandler_ThIso14443_4_deselect(IntPtr tagHandler);
        /// <summary>
        /// enable crosses as a 4-byte bool.
        /// </summary>
        [DllImport(NativeLib.Name)]
        internal static extern Int32 nortavio_TagHandler_ThIso14443_4_enableCid(IntPtr tagHandler, bool enable);
        /// <summary>
        /// Same shape as enableCid.
        /// </summary>
        [DllImport(NativeLib.Name)]
        internal static extern Int32 nortavio_TagHandler_ThIso14443_4_enableNad(IntPtr tagHandler, bool enable);
        /// <summary>
        /// The transponder info struct is filled in place through ref.
        /// </summary>
        [DllImport(NativeLib.Name)]
        internal static extern Int32 nortavio_TagHandler_ThIso14443_4_getTransponderInfo(IntPtr tagHandler, ref Native_NORTAVIO_TagHandler_ThIso14443_4_Iso14443_4_TransponderInfo internalIso14443_4_TransponderInfo);
        /// <summary>
        /// out bool, converted from the 4-byte native value.
        /// </summary>
        [DllImport(NativeLib.Name)]
        internal static extern Int32 nortavio_TagHandler_ThIso14443_4_isCidEnabled(IntPtr tagHandler, out bool isCidEnabled);
        /// <summary>
        /// Same out bool shape.
        /// </summary>
        [DllImport(NativeLib.Name)]
        internal static extern Int32 nortavio_TagHandler_ThIso14443_4_isNadEnabled(IntPtr tagHandler, out bool isNadEnabled);
        /// <summary>
        /// nad comes back as one byte through out.
        /// </summary>
        [DllImport(NativeLib.Name)]
        internal static extern Int32 nortavio_TagHandler_ThIso14443_4_nad(IntPtr tagHandler, out byte nad);
        /// <summary>
        /// Takes only the handler pointer and returns a status.
        /// </summary>
        [DllImport(NativeLib.Name)]
        internal static extern Int32 nortavio_TagHandler_ThIso14443_4_ping(IntPtr tagHandler);
        /// <summary>
        /// Returns void, so a rejected value cannot be reported here. The current value is read
        /// back with nortavio_TagHandler_ThIso14443_4_cid.
        /// </summary>
        [DllImport(NativeLib.Name)]
        internal static extern void nortavio_TagHandler_ThIso14443_4_setCid(IntPtr tagHandler, byte cid);
        /// <summary>
        /// Returns void; nortavio_TagHandler_ThIso14443_4_nad reads the value back.
        /// </summary>
        [DllImport(NativeLib.Name)]
        internal static extern void nortavio_TagHandler_ThIso14443_4_setNad(IntPtr tagHandler, byte nad);

        // ThIso14443_4_NXP_MifareDesfire tag handler
        [DllImport(NativeLib.Name)]
        internal static extern Int32 nortavio_TagHandler_ThIso14443_4_NXP_MifareDesfire_lastErrorCode(IntPtr tagHandler);
        /// <summary>
        /// Returns the value directly, with no out parameter.
        /// </summary>
        [DllImport(NativeLib.Name)]
        internal static extern Int32 nortavio_TagHandler_ThIso14443_4_NXP_MifareDesfire_lastErrorSource(IntPtr tagHandler);

        // ThIso14443_4_NXP_MifareDesfire_FlexSoftCrypto tag handler
        [DllImport(NativeLib.Name)]
        internal static extern Int32 nortavio_TagHandler_ThIso14443_4_NXP_MifareDesfire_FlexSoftCrypto_abortTransaction(IntPtr tagHandler, byte dataManipulationFlags);
        /// <summary>
        /// FlexSoftCrypto calls take flag bytes (piccLevelFlags, applicationLevelFlags or
        /// dataManipulationFlags) in place of the explicit key arguments the SoftCrypto calls
        /// carry.
        /// </summary>
        [DllImport(NativeLib.Name)]
        internal static extern Int32 nortavio_TagHandler_ThIso14443_4_NXP_MifareDesfire_FlexSoftCrypto_authenticate(IntPtr tagHandler, byte readerKeyIndex, byte desFireKeyNo);
        /// <summary>
        /// All settings and access rights are single bytes, in this fixed order.
        /// </summary>
        [DllImport(NativeLib.Name)]
        internal static extern Int32 nortavio_TagHandler_ThIso14443_4_NXP_MifareDesfire_FlexSoftCrypto_changeFileSettings(IntPtr tagHandler, byte applicationLevelFlags, byte fileNo, byte newFileCommSettings, byte newFileReadWriteAccessRights, byte newFileChangeAccessRights, byte newFileReadAccessRights, byte newFileWriteAccessRights);
        /// <summary>
        /// oldKey and newKey are DataBuffers the caller fills before the call.
        /// </summary>
        [DllImport(NativeLib.Name)]
        internal static extern Int32 nortavio_TagHandler_ThIso14443_4_NXP_MifareDesfire_FlexSoftCrypto_changeKey(IntPtr tagHandler, byte keyNoToBeChanged, byte aesNewKeyVersion, DataBufferSafeHandle oldKey, DataBufferSafeHandle newKey);
        /// <summary>
        /// newKeySettings is a single byte.
        /// </summary>
        [DllImport(NativeLib.Name)]
        internal static extern Int32 nortavio_TagHandler_ThIso14443_4_NXP_MifareDesfire_FlexSoftCrypto_changeKeySettings(IntPtr tagHandler, byte newKeySettings);
        /// <summary>
        /// The flags come first, then fileNo and fileCommSettings, each one byte.
        /// </summary>
        [DllImport(NativeLib.Name)]
        internal static extern Int32 nortavio_TagHandler_ThIso14443_4_NXP_MifareDesfire_FlexSoftCrypto_clearRecordFile(IntPtr tagHandler, byte dataManipulationFlags, byte fileNo, byte fileCommSettings);
        /// <summary>
        /// Takes only the handler pointer and a flags byte.
        /// </summary>
        [DllImport(NativeLib.Name)]
        internal static extern Int32 nortavio_TagHandler_ThIso14443_4_NXP_MifareDesfire_FlexSoftCrypto_commitTransaction(IntPtr tagHandler, byte dataManipulationFlags);
        /// <summary>
        /// applicationId is UInt32 and isoFileId is UInt16. dfName becomes a temporary native copy,
        /// or a null pointer when null.
        /// </summary>
        [DllImport(NativeLib.Name)]
        internal static extern Int32 nortavio_TagHandler_ThIso14443_4_NXP_MifareDesfire_FlexSoftCrypto_createApplication(IntPtr tagHandler, byte piccLevelFlags, UInt32 applicationId, byte keySetting1, byte keySetting2, UInt16 isoFileId, [MarshalAs(UnmanagedType.LPStr)] string dfName);
        /// <summary>
        /// fileSize is size_t and comes last, after the five access bytes.
        /// </summary>
        [DllImport(NativeLib.Name)]
        internal static extern Int32 nortavio_TagHandler_ThIso14443_4_NXP_MifareDesfire_FlexSoftCrypto_createBackupDataFile(IntPtr tagHandler, byte applicationLevelFlags, byte fileNo, UInt16 isoFileId, byte fileCommSettings, byte fileReadWriteAccessRights, byte fileChangeAccessRights, byte fileReadAccessRights, byte fileWriteAccessRights, UIntPtr fileSize);
        /// <summary>
        /// recordSize and maxNoOfRecords are size_t in that order.
        /// </summary>
        [DllImport(NativeLib.Name)]
        internal static extern Int32 nortavio_TagHandler_ThIso14443_4_NXP_MifareDesfire_FlexSoftCrypto_createCyclicRecordFile(IntPtr tagHandler, byte applicationLevelFlags, byte fileNo, UInt16 isoFileId, byte fileCommSettings, byte fileReadWriteAccessRights, byte fileChangeAccessRights, byte fileReadAccessRights, byte fileWriteAccessRights, UIntPtr recordSize, UIntPtr maxNoOfRecords);
        /// <summary>
        /// Same argument order as createCyclicRecordFile.
        /// </summary>
        [DllImport(NativeLib.Name)]
        internal static extern Int32 nortavio_TagHandler_ThIso14443_4_NXP_MifareDesfire_FlexSoftCrypto_createLinearRecordFile(IntPtr tagHandler, byte applicationLevelFlags, byte fileNo, UInt16 isoFileId, byte fileCommSettings, byte fileReadWriteAccessRights, byte fileChangeAccessRights, byte fileReadAccessRights, byte fileWriteAccessRights, UIntPtr recordSize, UIntPtr maxNoOfRecords);
        /// <summary>
        /// Same argument order as createBackupDataFile.
        /// </summary>
        [DllImport(NativeLib.Name)]
        internal static extern Int32 nortavio_TagHandler_ThIso14443_4_NXP_MifareDesfire_FlexSoftCrypto_createStdDataFile(IntPtr tagHandler, byte applicationLevelFlags, byte fileNo, UInt16 isoFileId, byte fileCommSettings, byte fileReadWriteAccessRights, byte fileChangeAccessRights, byte fileReadAccessRights, byte fileWriteAccessRights, UIntPtr fileSize);
        /// <summary>
        /// lowerLimit, upperLimit and value are signed Int32, and limitedCreditEnabled is a byte
        /// rather than a bool.
        /// </summary>
        [DllImport(NativeLib.Name)]
        internal static extern Int32 nortavio_TagHandler_ThIso14443_4_NXP_MifareDesfire_FlexSoftCrypto_createValueFile(IntPtr tagHandler, byte applicationLevelFlags, byte fileNo, byte fileCommSettings, byte fileReadWriteAccessRights, byte fileChangeAccessRights, byte fileReadAccessRights, byte fileWriteAccessRights, Int32 lowerLimit, Int32 upperLimit, Int32 value, byte limitedCreditEnabled);
        /// <summary>
        /// creditValue is UInt32.
        /// </summary>
        [DllImport(NativeLib.Name)]
        internal static extern Int32 nortavio_TagHandler_ThIso14443_4_NXP_MifareDesfire_FlexSoftCrypto_credit(IntPtr tagHandler, byte dataManipulationFlags, byte fileNo, byte fileCommSettings, UInt32 creditValue);
        /// <summary>
        /// Same shape as credit, with debitValue as UInt32.
        /// </summary>
        [DllImport(NativeLib.Name)]
        internal static extern Int32 nortavio_TagHandler_ThIso14443_4_NXP_MifareDesfire_FlexSoftCrypto_debit(IntPtr tagHandler, byte dataManipulationFlags, byte fileNo, byte fileCommSettings, UInt32 debitValue);
        /// <summary>
        /// applicationId is UInt32.
        /// </summary>
        [DllImport(NativeLib.Name)]
        internal static extern Int32 nortavio_TagHandler_ThIso14443_4_NXP_MifareDesfire_FlexSoftCrypto_deleteApplication(IntPtr tagHandler, byte piccLevelFlags, UInt32 applicationId);
        /// <summary>
        /// fileNo is a single byte.
        /// </summary>
        [DllImport(NativeLib.Name)]
        internal static extern Int32 nortavio_TagHandler_ThIso14443_4_NXP_MifareDesfire_FlexSoftCrypto_deleteFile(IntPtr tagHandler, byte applicationLevelFlags, byte fileNo);
        /// <summary>
        /// Takes only a flags byte besides the handler.
        /// </summary>
        [DllImport(NativeLib.Name)]
        internal static extern Int32 nortavio_TagHandler_ThIso14443_4_NXP_MifareDesfire_FlexSoftCrypto_formatPicc(IntPtr tagHandler, byte piccLevelFlags);
        /// <summary>
        /// The result lands in responseData.
        /// </summary>
        [DllImport(NativeLib.Name)]
        internal static extern Int32 nortavio_TagHandler_ThIso14443_4_NXP_MifareDesfire_FlexSoftCrypto_freeMemory(IntPtr tagHandler, byte piccLevelFlags, DataBufferSafeHandle responseData);
        /// <summary>
        /// The result lands in responseData.
        /// </summary>
        [DllImport(NativeLib.Name)]
        internal static extern Int32 nortavio_TagHandler_ThIso14443_4_NXP_MifareDesfire_FlexSoftCrypto_getApplicationIds(IntPtr tagHandler, byte piccLevelFlags, DataBufferSafeHandle responseData);
        /// <summary>
        /// The result lands in responseData.
        /// </summary>
        [DllImport(NativeLib.Name)]
        internal static extern Int32 nortavio_TagHandler_ThIso14443_4_NXP_MifareDesfire_FlexSoftCrypto_getCardUid(IntPtr tagHandler, byte piccLevelFlags, DataBufferSafeHandle responseData);
        /// <summary>
        /// The result lands in responseData.
        /// </summary>
        [DllImport(NativeLib.Name)]
        internal static extern Int32 nortavio_TagHandler_ThIso14443_4_NXP_MifareDesfire_FlexSoftCrypto_getDfNames(IntPtr tagHandler, byte piccLevelFlags, DataBufferSafeHandle responseData);
        /// <summary>
        /// The result lands in responseData.
        /// </summary>
        [DllImport(NativeLib.Name)]
        internal static extern Int32 nortavio_TagHandler_ThIso14443_4_NXP_MifareDesfire_FlexSoftCrypto_getFileIds(IntPtr tagHandler, byte applicationLevelFlags, DataBufferSafeHandle responseData);
        /// <summary>
        /// fileNo selects the file, and the result lands in responseData.
        /// </summary>
        [DllImport(NativeLib.Name)]
        internal static extern Int32 nortavio_TagHandler_ThIso14443_4_NXP_MifareDesfire_FlexSoftCrypto_getFileSettings(IntPtr tagHandler, byte applicationLevelFlags, byte fileNo, DataBufferSafeHandle responseData);
        /// <summary>
        /// The result lands in responseData.
        /// </summary>
        [DllImport(NativeLib.Name)]
        internal static extern Int32 nortavio_TagHandler_ThIso14443_4_NXP_MifareDesfire_FlexSoftCrypto_getIsoFileIds(IntPtr tagHandler, byte applicationLevelFlags, DataBufferSafeHandle responseData);
        /// <summary>
        /// Takes no flags byte, only the handler and responseData.
        /// </summary>
        [DllImport(NativeLib.Name)]
        internal static extern Int32 nortavio_TagHandler_ThIso14443_4_NXP_MifareDesfire_FlexSoftCrypto_getKeySettings(IntPtr tagHandler, DataBufferSafeHandle responseData);
        /// <summary>
        /// desFireKeyNo is one byte, and the result lands in responseData.
        /// </summary>
        [DllImport(NativeLib.Name)]
        internal static extern Int32 nortavio_TagHandler_ThIso14443_4_NXP_MifareDesfire_FlexSoftCrypto_getKeyVersion(IntPtr tagHandler, byte desFireKeyNo, DataBufferSafeHandle responseData);
        /// <summary>
        /// value comes back as UInt32 through out, valid once the status is 0.
        /// </summary>
        [DllImport(NativeLib.Name)]
        internal static extern Int32 nortavio_TagHandler_ThIso14443_4_NXP_MifareDesfire_FlexSoftCrypto_getValue(IntPtr tagHandler, byte dataManipulationFlags, byte fileNo, byte fileCommSettings, out UInt32 value);
        /// <summary>
        /// The result lands in responseData.
        /// </summary>
        [DllImport(NativeLib.Name)]
        internal static extern Int32 nortavio_TagHandler_ThIso14443_4_NXP_MifareDesfire_FlexSoftCrypto_getVersion(IntPtr tagHandler, byte piccLevelFlags, DataBufferSafeHandle responseData);
        /// <summary>
        /// Same shape as credit.
        /// </summary>
        [DllImport(NativeLib.Name)]
        internal static extern Int32 nortavio_TagHandler_ThIso14443_4_NXP_MifareDesfire_FlexSoftCrypto_limitedCredit(IntPtr tagHandler, byte dataManipulationFlags, byte fileNo, byte fileCommSettings, UInt32 creditValue);
        /// <summary>
        /// recordOffset, noOfRecords and recordSize are size_t. The data expected is noOfRecords
        /// times recordSize bytes, for example 3 records of 16 bytes give 48.
        /// </summary>
        [DllImport(NativeLib.Name)]
        internal static extern Int32 nortavio_TagHandler_ThIso14443_4_NXP_MifareDesfire_FlexSoftCrypto_readRecords(IntPtr tagHandler, byte dataManipulationFlags, byte fileNo, byte fileCommSettings, UIntPtr recordOffset, UIntPtr noOfRecords, UIntPtr recordSize, DataBufferSafeHandle recordData);
        /// <summary>
        /// fileOffset and fileLen are size_t, and the bytes land in fileData.
        /// </summary>
        [DllImport(NativeLib.Name)]
        internal static extern Int32 nortavio_TagHandler_ThIso14443_4_NXP_MifareDesfire_FlexSoftCrypto_readStandardData(IntPtr tagHandler, byte dataManipulationFlags, byte fileNo, byte fileCommSettings, UIntPtr fileOffset, UIntPtr fileLen, DataBufferSafeHandle fileData);
        /// <summary>
        /// applicationId is UInt32.
        /// </summary>
        [DllImport(NativeLib.Name)]
        internal static extern Int32 nortavio_TagHandler_ThIso14443_4_NXP_MifareDesfire_FlexSoftCrypto_selectApplication(IntPtr tagHandler, byte piccLevelFlags, UInt32 applicationId);
        /// <summary>
        /// requestData must be filled before the call.
        /// </summary>
        [DllImport(NativeLib.Name)]
        internal static extern Int32 nortavio_TagHandler_ThIso14443_4_NXP_MifareDesfire_FlexSoftCrypto_setConfiguration(IntPtr tagHandler, byte piccLevelFlags, DataBufferSafeHandle requestData);
        /// <summary>
        /// fileOffset is size_t, and recordData is filled by the caller.
        /// </summary>
        [DllImport(NativeLib.Name)]
        internal static extern Int32 nortavio_TagHandler_ThIso14443_4_NXP_MifareDesfire_FlexSoftCrypto_writeRecord(IntPtr tagHandler, byte dataManipulationFlags, byte fileNo, byte fileCommSettings, UIntPtr fileOffset, DataBufferSafeHandle recordData);
        /// <summary>
        /// Same shape as writeRecord, with fileData.
        /// </summary>
        [DllImport(NativeLib.Name)]
        internal static extern Int32 nortavio_TagHandler_ThIso14443_4_NXP_MifareDesfire_FlexSoftCrypto_writeStandardData(IntPtr tagHandler, byte dataManipulationFlags, byte fileNo, byte fileCommSettings, UIntPtr fileOffset, DataBufferSafeHandle fileData);

        // ThIso14443_4_NXP_MifareDesfire_SamCrypto tag handler
        [DllImport(NativeLib.Name)]
        internal static extern Int32 nortavio_TagHandler_ThIso14443_4_NXP_MifareDesfire_SamCrypto_abortTransaction(IntPtr tagHandler, byte samSlotNo, byte dataManipulationFlags);
        /// <summary>
        /// Every SamCrypto call takes samSlotNo right after the handler and otherwise mirrors its
        /// FlexSoftCrypto counterpart. Here authentication takes SAM key numbers and a divInput
        /// buffer in place of a reader key index.
        /// </summary>
        [DllImport(NativeLib.Name)]
        internal static extern Int32 nortavio_TagHandler_ThIso14443_4_NXP_MifareDesfire_SamCrypto_authenticate(IntPtr tagHandler, byte samSlotNo, byte desFireAuthMode, byte desFireKeyNo, byte samAuthMode, byte samKeyNo, byte samKeyVersion, DataBufferSafeHandle divInput);
        /// <summary>
        /// Same as the FlexSoftCrypto changeFileSettings, with samSlotNo inserted second.
        /// </summary>
        [DllImport(NativeLib.Name)]
        internal static extern Int32 nortavio_TagHandler_ThIso14443_4_NXP_MifareDesfire_SamCrypto_changeFileSettings(IntPtr tagHandler, byte samSlotNo, byte applicationLevelFlags, byte fileNo, byte newFileCommSettings, byte newFileReadWriteAccessRights, byte newFileChangeAccessRights, byte newFileReadAccessRights, byte newFileWriteAccessRights);
        /// <summary>
        /// Keys are named by SAM key numbers and versions, all bytes, instead of key buffers;
        /// samDiversificationInput is a DataBuffer.
        /// </summary>
        [DllImport(NativeLib.Name)]
        internal static extern Int32 nortavio_TagHandler_ThIso14443_4_NXP_MifareDesfire_SamCrypto_changeKey(IntPtr tagHandler, byte samSlotNo, byte samKeyCompilationMethod, byte samCfg, byte samKeyNoCurrentKey, byte samKeyVersionCurrentKey, byte samKeyNoNewKey, byte samKeyVersionNewKey, DataBufferSafeHandle samDiversificationInput);
        /// <summary>
        /// samSlotNo, then the new settings byte.
        /// </summary>
        [DllImport(NativeLib.Name)]
        internal static extern Int32 nortavio_TagHandler_ThIso14443_4_NXP_MifareDesfire_SamCrypto_changeKeySettings(IntPtr tagHandler, byte samSlotNo, byte newKeySettings);
        /// <summary>
        /// samSlotNo, then the FlexSoftCrypto clearRecordFile arguments.
        /// </summary>
        [DllImport(NativeLib.Name)]
        internal static extern Int32 nortavio_TagHandler_ThIso14443_4_NXP_MifareDesfire_SamCrypto_clearRecordFile(IntPtr tagHandler, byte samSlotNo, byte dataManipulationFlags, byte fileNo, byte fileCommSettings);
        /// <summary>
        /// samSlotNo and a flags byte.
        /// </summary>
        [DllImport(NativeLib.Name)]
        internal static extern Int32 nortavio_TagHandler_ThIso14443_4_NXP_MifareDesfire_SamCrypto_commitTransaction(IntPtr tagHandler, byte samSlotNo, byte dataManipulationFlags);
        /// <summary>
        /// dfName becomes a temporary native copy; applicationId is UInt32.
        /// </summary>
        [DllImport(NativeLib.Name)]
        internal static extern Int32 nortavio_TagHandler_ThIso14443_4_NXP_MifareDesfire_SamCrypto_createApplication(IntPtr tagHandler, byte samSlotNo, byte piccLevelFlags, UInt32 applicationId, byte keySetting1, byte keySetting2, UInt16 isoFileId, [MarshalAs(UnmanagedType.LPStr)] string dfName);
        /// <summary>
        /// fileSize is size_t and comes last.
        /// </summary>
        [DllImport(NativeLib.Name)]
        internal static extern Int32 nortavio_TagHandler_ThIso14443_4_NXP_MifareDesfire_SamCrypto_createBackupDataFile(IntPtr tagHandler, byte samSlotNo, byte applicationLevelFlags, byte fileNo, UInt16 isoFileId, byte fileCommSettings, byte fileReadWriteAccessRights, byte fileChangeAccessRights, byte fileReadAccessRights, byte fileWriteAccessRights, UIntPtr fileSize);
        /// <summary>
        /// recordSize and maxNoOfRecords are size_t.
        /// </summary>
        [DllImport(NativeLib.Name)]
        internal static extern Int32 nortavio_TagHandler_ThIso14443_4_NXP_MifareDesfire_SamCrypto_createCyclicRecordFile(IntPtr tagHandler, byte samSlotNo, byte applicationLevelFlags, byte fileNo, UInt16 isoFileId, byte fileCommSettings, byte fileReadWriteAccessRights, byte fileChangeAccessRights, byte fileReadAccessRights, byte fileWriteAccessRights, UIntPtr recordSize, UIntPtr maxNoOfRecords);
        /// <summary>
        /// Same order as createCyclicRecordFile.
        /// </summary>
        [DllImport(NativeLib.Name)]
        internal static extern Int32 nortavio_TagHandler_ThIso14443_4_NXP_MifareDesfire_SamCrypto_createLinearRecordFile(IntPtr tagHandler, byte samSlotNo, byte applicationLevelFlags, byte fileNo, UInt16 isoFileId, byte fileCommSettings, byte fileReadWriteAccessRights, byte fileChangeAccessRights, byte fileReadAccessRights, byte fileWriteAccessRights, UIntPtr recordSize, UIntPtr maxNoOfRecords);
        /// <summary>
        /// Same order as createBackupDataFile.
        /// </summary>
        [DllImport(NativeLib.Name)]
        internal static extern Int32 nortavio_TagHandler_ThIso14443_4_NXP_MifareDesfire_SamCrypto_createStdDataFile(IntPtr tagHandler, byte samSlotNo, byte applicationLevelFlags, byte fileNo, UInt16 isoFileId, byte fileCommSettings, byte fileReadWriteAccessRights, byte fileChangeAccessRights, byte fileReadAccessRights, byte fileWriteAccessRights, UIntPtr fileSize);
        /// <summary>
        /// The limits and value are signed Int32, and limitedCreditEnabled is a byte.
        /// </summary>
        [DllImport(NativeLib.Name)]
        internal static extern Int32 nortavio_TagHandler_ThIso14443_4_NXP_MifareDesfire_SamCrypto_createValueFile(IntPtr tagHandler, byte samSlotNo, byte applicationLevelFlags, byte fileNo, byte fileCommSettings, byte fileReadWriteAccessRights, byte fileChangeAccessRights, byte fileReadAccessRights, byte fileWriteAccessRights, Int32 lowerLimit, Int32 upperLimit, Int32 value, byte limitedCreditEnabled);
        /// <summary>
        /// creditValue is UInt32.
        /// </summary>
        [DllImport(NativeLib.Name)]
        internal static extern Int32 nortavio_TagHandler_ThIso14443_4_NXP_MifareDesfire_SamCrypto_credit(IntPtr tagHandler, byte samSlotNo, byte dataManipulationFlags, byte fileNo, byte fileCommSettings, UInt32 creditValue);
        /// <summary>
        /// debitValue is UInt32.
        /// </summary>
        [DllImport(NativeLib.Name)]
        internal static extern Int32 nortavio_TagHandler_ThIso14443_4_NXP_MifareDesfire_SamCrypto_debit(IntPtr tagHandler, byte samSlotNo, byte dataManipulationFlags, byte fileNo, byte fileCommSettings, UInt32 debitValue);
        /// <summary>
        /// applicationId is UInt32.
        /// </summary>
        [DllImport(NativeLib.Name)]
        internal static extern Int32 nortavio_TagHandler_ThIso14443_4_NXP_MifareDesfire_SamCrypto_deleteApplication(IntPtr tagHandler, byte samSlotNo, byte piccLevelFlags, UInt32 applicationId);
        /// <summary>
        /// fileNo is a byte.
        /// </summary>
        [DllImport(NativeLib.Name)]
        internal static extern Int32 nortavio_TagHandler_ThIso14443_4_NXP_MifareDesfire_SamCrypto_deleteFile(IntPtr tagHandler, byte samSlotNo, byte applicationLevelFlags, byte fileNo);
        /// <summary>
        /// samSlotNo and a flags byte only.
        /// </summary>
        [DllImport(NativeLib.Name)]
        internal static extern Int32 nortavio_TagHandler_ThIso14443_4_NXP_MifareDesfire_SamCrypto_formatPicc(IntPtr tagHandler, byte samSlotNo, byte piccLevelFlags);
        /// <summary>
        /// The result lands in responseData.
        /// </summary>
        [DllImport(NativeLib.Name)]
        internal static extern Int32 nortavio_TagHandler_ThIso14443_4_NXP_MifareDesfire_SamCrypto_freeMemory(IntPtr tagHandler, byte samSlotNo, byte piccLevelFlags, DataBufferSafeHandle responseData);
        /// <summary>
        /// The result lands in responseData.
        /// </summary>
        [DllImport(NativeLib.Name)]
        internal static extern Int32 nortavio_TagHandler_ThIso14443_4_NXP_MifareDesfire_SamCrypto_getApplicationIds(IntPtr tagHandler, byte samSlotNo, byte piccLevelFlags, DataBufferSafeHandle responseData);
        /// <summary>
        /// The result lands in responseData.
        /// </summary>
        [DllImport(NativeLib.Name)]
        internal static extern Int32 nortavio_TagHandler_ThIso14443_4_NXP_MifareDesfire_SamCrypto_getCardUid(IntPtr tagHandler, byte samSlotNo, byte piccLevelFlags, DataBufferSafeHandle responseData);
        /// <summary>
        /// The result lands in responseData.
        /// </summary>
        [DllImport(NativeLib.Name)]
        internal static extern Int32 nortavio_TagHandler_ThIso14443_4_NXP_MifareDesfire_SamCrypto_getDfNames(IntPtr tagHandler, byte samSlotNo, byte piccLevelFlags, DataBufferSafeHandle responseData);
        /// <summary>
        /// The result lands in responseData.
        /// </summary>
        [DllImport(NativeLib.Name)]
        internal static extern Int32 nortavio_TagHandler_ThIso14443_4_NXP_MifareDesfire_SamCrypto_getFileIds(IntPtr tagHandler, byte samSlotNo, byte applicationLevelFlags, DataBufferSafeHandle responseData);
        /// <summary>
        /// fileNo selects the file, and the result lands in responseData.
        /// </summary>
        [DllImport(NativeLib.Name)]
        internal static extern Int32 nortavio_TagHandler_ThIso14443_4_NXP_MifareDesfire_SamCrypto_getFileSettings(IntPtr tagHandler, byte samSlotNo, byte applicationLevelFlags, byte fileNo, DataBufferSafeHandle responseData);
        /// <summary>
        /// The result lands in responseData.
        /// </summary>
        [DllImport(NativeLib.Name)]
        internal static extern Int32 nortavio_TagHandler_ThIso14443_4_NXP_MifareDesfire_SamCrypto_getIsoFileIds(IntPtr tagHandler, byte samSlotNo, byte applicationLevelFlags, DataBufferSafeHandle responseData);
        /// <summary>
        /// samSlotNo only, then responseData.
        /// </summary>
        [DllImport(NativeLib.Name)]
        internal static extern Int32 nortavio_TagHandler_ThIso14443_4_NXP_MifareDesfire_SamCrypto_getKeySettings(IntPtr tagHandler, byte samSlotNo, DataBufferSafeHandle responseData);
        /// <summary>
        /// desFireKeyNo is a byte, and the result lands in responseData.
        /// </summary>
        [DllImport(NativeLib.Name)]
        internal static extern Int32 nortavio_TagHandler_ThIso14443_4_NXP_MifareDesfire_SamCrypto_getKeyVersion(IntPtr tagHandler, byte samSlotNo, byte desFireKeyNo, DataBufferSafeHandle responseData);
        /// <summary>
        /// value comes back as UInt32 through out.
        /// </summary>
        [DllImport(NativeLib.Name)]
        internal static extern Int32 nortavio_TagHandler_ThIso14443_4_NXP_MifareDesfire_SamCrypto_getValue(IntPtr tagHandler, byte samSlotNo, byte dataManipulationFlags, byte fileNo, byte fileCommSettings, out UInt32 value);
        /// <summary>
        /// The result lands in responseData.
        /// </summary>
        [DllImport(NativeLib.Name)]
        internal static extern Int32 nortavio_TagHandler_ThIso14443_4_NXP_MifareDesfire_SamCrypto_getVersion(IntPtr tagHandler, byte samSlotNo, byte piccLevelFlags, DataBufferSafeHandle responseData);
        /// <summary>
        /// Same shape as credit.
        /// </summary>
        [DllImport(NativeLib.Name)]
        internal static extern Int32 nortavio_TagHandler_ThIso14443_4_NXP_MifareDesfire_SamCrypto_limitedCredit(IntPtr tagHandler, byte samSlotNo, byte dataManipulationFlags, byte fileNo, byte fileCommSettings, UInt32 creditValue);
        /// <summary>
        /// The record data expected is noOfRecords times recordSize bytes.
        /// </summary>
        [DllImport(NativeLib.Name)]
        internal static extern Int32 nortavio_TagHandler_ThIso14443_4_NXP_MifareDesfire_SamCrypto_readRecords(IntPtr tagHandler, byte samSlotNo, byte dataManipulationFlags, byte fileNo, byte fileCommSettings, UIntPtr recordOffset, UIntPtr noOfRecords, UIntPtr recordSize, DataBufferSafeHandle recordData);
        /// <summary>
        /// fileOffset and fileLen are size_t.
        /// </summary>
        [DllImport(NativeLib.Name)]
        internal static extern Int32 nortavio_TagHandler_ThIso14443_4_NXP_MifareDesfire_SamCrypto_readStandardData(IntPtr tagHandler, byte samSlotNo, byte dataManipulationFlags, byte fileNo, byte fileCommSettings, UIntPtr fileOffset, UIntPtr fileLen, DataBufferSafeHandle fileData);
        /// <summary>
        /// applicationId is UInt32.
        /// </summary>
        [DllImport(NativeLib.Name)]
        internal static extern Int32 nortavio_TagHandler_ThIso14443_4_NXP_MifareDesfire_SamCrypto_selectApplication(IntPtr tagHandler, byte samSlotNo, byte piccLevelFlags, UInt32 applicationId);
        /// <summary>
        /// requestData must be filled before the call.
        /// </summary>
        [DllImport(NativeLib.Name)]
        internal static extern Int32 nortavio_TagHandler_ThIso14443_4_NXP_MifareDesfire_SamCrypto_setConfiguration(IntPtr tagHandler, byte samSlotNo, byte piccLevelFlags, DataBufferSafeHandle requestData);
        /// <summary>
        /// Returns void, so a rejected timeout cannot be reported.
        /// nortavio_TagHandler_ThIso14443_4_NXP_MifareDesfire_SamCrypto_timeout reads it back as
        /// Int32 milliseconds.
        /// </summary>
        [DllImport(NativeLib.Name)]
        internal static extern void nortavio_TagHandler_ThIso14443_4_NXP_MifareDesfire_SamCrypto_setTimeout(IntPtr tagHandler, Int32 timeoutMilliseconds);
        /// <summary>
        /// Returns the value directly, the one set by the setTimeout call.
        /// </summary>
        [DllImport(NativeLib.Name)]
        internal static extern Int32 nortavio_TagHandler_ThIso14443_4_NXP_MifareDesfire_SamCrypto_timeout(IntPtr tagHandler);
        /// <summary>
        /// fileOffset is size_t, and recordData is filled by the caller.
        /// </summary>
        [DllImport(NativeLib.Name)]
        internal static extern Int32 nortavio_TagHandler_ThIso14443_4_NXP_MifareDesfire_SamCrypto_writeRecord(IntPtr tagHandler, byte samSlotNo, byte dataManipulationFlags, byte fileNo, byte fileCommSettings, UIntPtr fileOffset, DataBufferSafeHandle recordData);
        /// <summary>
        /// Same shape as writeRecord, with fileData.
        /// </summary>
        [DllImport(NativeLib.Name)]
        internal static extern Int32 nortavio_TagHandler_ThIso14443_4_NXP_MifareDesfire_SamCrypto_writeStandardData(IntPtr tagHandler, byte samSlotNo, byte dataManipulationFlags, byte fileNo, byte fileCommSettings, UIntPtr fileOffset, DataBufferSafeHandle fileData);

        // ThIso14443_4_NXP_MifareDesfire_SoftCrypto tag handler
        [DllImport(NativeLib.Name)]
        internal static extern Int32 nortavio_TagHandler_ThIso14443_4_NXP_MifareDesfire_SoftCrypto_abortTransaction(IntPtr tagHandler, DataBufferSafeHandle responseData);
        /// <summary>
        /// SoftCrypto calls pass applicationId, readerKeyIndex and desFireKeyNo on each keyed call
        /// instead of flag bytes. Several SoftCrypto calls also return a responseData buffer.
        /// </summary>
        [DllImport(NativeLib.Name)]
        internal static extern Int32 nortavio_TagHandler_ThIso14443_4_NXP_MifareDesfire_SoftCrypto_authenticate(IntPtr tagHandler, UInt32 applicationId, byte readerKeyIndex, byte desFireKeyNo);
        /// <summary>
        /// The key arguments come first, then the file byte and the five setting bytes.
        /// </summary>
        [DllImport(NativeLib.Name)]
        internal static extern Int32 nortavio_TagHandler_ThIso14443_4_NXP_MifareDesfire_SoftCrypto_changeFileSettings(IntPtr tagHandler, UInt32 applicationId, byte readerKeyIndex, byte desFireKeyNo, byte fileNo, byte newFileCommSettings, byte newFileReadWriteAccessRights, byte newFileChangeAccessRights, byte newFileReadAccessRights, byte newFileWriteAccessRights);
        /// <summary>
        /// oldKey and newKey are DataBuffers, after the three key selectors and two bytes.
        /// </summary>
        [DllImport(NativeLib.Name)]
        internal static extern Int32 nortavio_TagHandler_ThIso14443_4_NXP_MifareDesfire_SoftCrypto_changeKey(IntPtr tagHandler, UInt32 applicationId, byte readerKeyIndex, byte desFireKeyNo, byte keyNoToBeChanged, byte aesNewKeyVersion, DataBufferSafeHandle oldKey, DataBufferSafeHandle newKey);
        /// <summary>
        /// Takes applicationId and readerKeyIndex but no desFireKeyNo.
        /// </summary>
        [DllImport(NativeLib.Name)]
        internal static extern Int32 nortavio_TagHandler_ThIso14443_4_NXP_MifareDesfire_SoftCrypto_changeKeySettings(IntPtr tagHandler, UInt32 applicationId, byte readerKeyIndex, byte newKeySettings);
        /// <summary>
        /// Key arguments, then fileNo and fileCommSettings.
        /// </summary>
        [DllImport(NativeLib.Name)]
        internal static extern Int32 nortavio_TagHandler_ThIso14443_4_NXP_MifareDesfire_SoftCrypto_clearRecordFile(IntPtr tagHandler, UInt32 applicationId, byte readerKeyIndex, byte desFireKeyNo, byte fileNo, byte fileCommSettings);
        /// <summary>
        /// Unlike the FlexSoftCrypto form, takes no flags byte but fills responseData.
        /// </summary>
        [DllImport(NativeLib.Name)]
        internal static extern Int32 nortavio_TagHandler_ThIso14443_4_NXP_MifareDesfire_SoftCrypto_commitTransaction(IntPtr tagHandler, DataBufferSafeHandle responseData);
        /// <summary>
        /// dfName becomes a temporary native copy, and responseData receives the reply.
        /// </summary>
        [DllImport(NativeLib.Name)]
        internal static extern Int32 nortavio_TagHandler_ThIso14443_4_NXP_MifareDesfire_SoftCrypto_createApplication(IntPtr tagHandler, UInt32 applicationId, byte keySetting1, byte keySetting2, UInt16 isoFileId, [MarshalAs(UnmanagedType.LPStr)] string dfName, DataBufferSafeHandle responseData);
        /// <summary>
        /// withISOFileID is a 4-byte bool that sits before isoFileID. fileSize is size_t.
        /// </summary>
        [DllImport(NativeLib.Name)]
        internal static extern Int32 nortavio_TagHandler_ThIso14443_4_NXP_MifareDesfire_SoftCrypto_createBackupDataFile(IntPtr tagHandler, byte fileNo, bool withISOFileID, UInt16 isoFileID, byte fileCommSettings, byte fileReadWriteAccessRights, byte fileChangeAccessRights, byte fileReadAccessRights, byte fileWriteAccessRights, UIntPtr fileSize, DataBufferSafeHandle responseData);
        /// <summary>
        /// withIsoFileId crosses as 4 bytes; recordSize and maxNoOfRecords are size_t.
        /// </summary>
        [DllImport(NativeLib.Name)]
        internal static extern Int32 nortavio_TagHandler_ThIso14443_4_NXP_MifareDesfire_SoftCrypto_createCyclicRecordFile(IntPtr tagHandler, byte fileNo, bool withIsoFileId, UInt16 isoFileId, byte fileCommSettings, byte fileReadWriteAccessRights, byte fileChangeAccessRights, byte fileReadAccessRights, byte fileWriteAccessRights, UIntPtr recordSize, UIntPtr maxNoOfRecords, DataBufferSafeHandle responseData);
        /// <summary>
        /// Same order as createCyclicRecordFile.
        /// </summary>
        [DllImport(NativeLib.Name)]
        internal static extern Int32 nortavio_TagHandler_ThIso14443_4_NXP_MifareDesfire_SoftCrypto_createLinearRecordFile(IntPtr tagHandler, byte fileNo, bool withIsoFileId, UInt16 isoFileId, byte fileCommSettings, byte fileReadWriteAccessRights, byte fileChangeAccessRights, byte fileReadAccessRights, byte fileWriteAccessRights, UIntPtr recordSize, UIntPtr maxNoOfRecords, DataBufferSafeHandle responseData);
        /// <summary>
        /// Same order as createBackupDataFile.
        /// </summary>
        [DllImport(NativeLib.Name)]
        internal static extern Int32 nortavio_TagHandler_ThIso14443_4_NXP_MifareDesfire_SoftCrypto_createStdDataFile(IntPtr tagHandler, byte fileNo, bool withIsoFileId, UInt16 isoFileId, byte fileCommSettings, byte fileReadWriteAccessRights, byte fileChangeAccessRights, byte fileReadAccessRights, byte fileWriteAccessRights, UIntPtr fileSize, DataBufferSafeHandle responseData);
        /// <summary>
        /// The limits and value are signed Int32, limitedCreditEnabled is a byte, and responseData
        /// comes last.
        /// </summary>
        [DllImport(NativeLib.Name)]
        internal static extern Int32 nortavio_TagHandler_ThIso14443_4_NXP_MifareDesfire_SoftCrypto_createValueFile(IntPtr tagHandler, byte fileNo, byte fileCommSettings, byte fileReadWriteAccessRights, byte fileChangeAccessRights, byte fileReadAccessRights, byte fileWriteAccessRights, Int32 lowerLimit, Int32 upperLimit, Int32 value, byte limitedCreditEnabled, DataBufferSafeHandle responseData);
        /// <summary>
        /// Key arguments, file bytes, then creditValue as UInt32.
        /// </summary>
        [DllImport(NativeLib.Name)]
        internal static extern Int32 nortavio_TagHandler_ThIso14443_4_NXP_MifareDesfire_SoftCrypto_credit(IntPtr tagHandler, UInt32 applicationId, byte readerKeyIndex, byte desFireKeyNo, byte fileNo, byte fileCommSettings, UInt32 creditValue);
        /// <summary>
        /// Same order as credit, with debitValue.
        /// </summary>
        [DllImport(NativeLib.Name)]
        internal static extern Int32 nortavio_TagHandler_ThIso14443_4_NXP_MifareDesfire_SoftCrypto_debit(IntPtr tagHandler, UInt32 applicationId, byte readerKeyIndex, byte desFireKeyNo, byte fileNo, byte fileCommSettings, UInt32 debitValue);
        /// <summary>
        /// applicationId is UInt32, and the reply lands in responseData.
        /// </summary>
        [DllImport(NativeLib.Name)]
        internal static extern Int32 nortavio_TagHandler_ThIso14443_4_NXP_MifareDesfire_SoftCrypto_deleteApplication(IntPtr tagHandler, UInt32 applicationId, DataBufferSafeHandle responseData);
        /// <summary>
        /// fileNo is a byte, and the reply lands in responseData.
        /// </summary>
        [DllImport(NativeLib.Name)]
        internal static extern Int32 nortavio_TagHandler_ThIso14443_4_NXP_MifareDesfire_SoftCrypto_deleteFile(IntPtr tagHandler, byte fileNo, DataBufferSafeHandle responseData);
        /// <summary>
        /// Only responseData besides the handler.
        /// </summary>
        [DllImport(NativeLib.Name)]
        internal static extern Int32 nortavio_TagHandler_ThIso14443_4_NXP_MifareDesfire_SoftCrypto_formatPicc(IntPtr tagHandler, DataBufferSafeHandle responseData);
        /// <summary>
        /// The result lands in responseData.
        /// </summary>
        [DllImport(NativeLib.Name)]
        internal static extern Int32 nortavio_TagHandler_ThIso14443_4_NXP_MifareDesfire_SoftCrypto_freeMemory(IntPtr tagHandler, DataBufferSafeHandle responseData);
        /// <summary>
        /// The result lands in responseData.
        /// </summary>
        [DllImport(NativeLib.Name)]
        internal static extern Int32 nortavio_TagHandler_ThIso14443_4_NXP_MifareDesfire_SoftCrypto_getApplicationIds(IntPtr tagHandler, DataBufferSafeHandle responseData);
        /// <summary>
        /// The result lands in responseData.
        /// </summary>
        [DllImport(NativeLib.Name)]
        internal static extern Int32 nortavio_TagHandler_ThIso14443_4_NXP_MifareDesfire_SoftCrypto_getCardUid(IntPtr tagHandler, DataBufferSafeHandle responseData);
        /// <summary>
        /// The result lands in responseData.
        /// </summary>
        [DllImport(NativeLib.Name)]
        internal static extern Int32 nortavio_TagHandler_ThIso14443_4_NXP_MifareDesfire_SoftCrypto_getDfNames(IntPtr tagHandler, DataBufferSafeHandle responseData);
        /// <summary>
        /// The result lands in responseData.
        /// </summary>
        [DllImport(NativeLib.Name)]
        internal static extern Int32 nortavio_TagHandler_ThIso14443_4_NXP_MifareDesfire_SoftCrypto_getFileIds(IntPtr tagHandler, DataBufferSafeHandle responseData);
        /// <summary>
        /// fileNo is a byte, and the result lands in responseData.
        /// </summary>
        [DllImport(NativeLib.Name)]
        internal static extern Int32 nortavio_TagHandler_ThIso14443_4_NXP_MifareDesfire_SoftCrypto_getFileSettings(IntPtr tagHandler, byte fileNo, DataBufferSafeHandle responseData);
        /// <summary>
        /// The result lands in responseData.
        /// </summary>
        [DllImport(NativeLib.Name)]
        internal static extern Int32 nortavio_TagHandler_ThIso14443_4_NXP_MifareDesfire_SoftCrypto_getIsoFileIds(IntPtr tagHandler, DataBufferSafeHandle responseData);
        /// <summary>
        /// The result lands in responseData.
        /// </summary>
        [DllImport(NativeLib.Name)]
        internal static extern Int32 nortavio_TagHandler_ThIso14443_4_NXP_MifareDesfire_SoftCrypto_getKeySettings(IntPtr tagHandler, DataBufferSafeHandle responseData);
        /// <summary>
        /// desFireKeyNo is a byte, and the result lands in responseData.
        /// </summary>
        [DllImport(NativeLib.Name)]
        internal static extern Int32 nortavio_TagHandler_ThIso14443_4_NXP_MifareDesfire_SoftCrypto_getKeyVersion(IntPtr tagHandler, byte desFireKeyNo, DataBufferSafeHandle responseData);
        /// <summary>
        /// value comes back as UInt32 through out after the key and file arguments.
        /// </summary>
        [DllImport(NativeLib.Name)]
        internal static extern Int32 nortavio_TagHandler_ThIso14443_4_NXP_MifareDesfire_SoftCrypto_getValue(IntPtr tagHandler, UInt32 applicationId, byte readerKeyIndex, byte desFireKeyNo, byte fileNo, byte fileCommSettings, out UInt32 value);
        /// <summary>
        /// The result lands in responseData.
        /// </summary>
        [DllImport(NativeLib.Name)]
        internal static extern Int32 nortavio_TagHandler_ThIso14443_4_NXP_MifareDesfire_SoftCrypto_getVersion(IntPtr tagHandler, DataBufferSafeHandle responseData);
        /// <summary>
        /// Same order as credit.
        /// </summary>
        [DllImport(NativeLib.Name)]
        internal static extern Int32 nortavio_TagHandler_ThIso14443_4_NXP_MifareDesfire_SoftCrypto_limitedCredit(IntPtr tagHandler, UInt32 applicationId, byte readerKeyIndex, byte desFireKeyNo, byte fileNo, byte fileCommSettings, UInt32 creditValue);
        /// <summary>
        /// The data expected is noOfRecords times recordSize bytes.
        /// </summary>
        [DllImport(NativeLib.Name)]
        internal static extern Int32 nortavio_TagHandler_ThIso14443_4_NXP_MifareDesfire_SoftCrypto_readRecords(IntPtr tagHandler, UInt32 applicationId, byte readerKeyIndex, byte desFireKeyNo, byte fileNo, byte fileCommSettings, UIntPtr recordOffset, UIntPtr noOfRecords, UIntPtr recordSize, DataBufferSafeHandle recordData);
        /// <summary>
        /// fileOffset and fileLen are size_t.
        /// </summary>
        [DllImport(NativeLib.Name)]
        internal static extern Int32 nortavio_TagHandler_ThIso14443_4_NXP_MifareDesfire_SoftCrypto_readStandardData(IntPtr tagHandler, UInt32 applicationId, byte readerKeyIndex, byte desFireKeyNo, byte fileNo, byte fileCommSettings, UIntPtr fileOffset, UIntPtr fileLen, DataBufferSafeHandle fileData);
        /// <summary>
        /// applicationId is UInt32, and the reply lands in responseData.
        /// </summary>
        [DllImport(NativeLib.Name)]
        internal static extern Int32 nortavio_TagHandler_ThIso14443_4_NXP_MifareDesfire_SoftCrypto_selectApplication(IntPtr tagHandler, UInt32 applicationId, DataBufferSafeHandle responseData);
        /// <summary>
        /// requestData goes in and responseData comes back.
        /// </summary>
        [DllImport(NativeLib.Name)]
        internal static extern Int32 nortavio_TagHandler_ThIso14443_4_NXP_MifareDesfire_SoftCrypto_setConfiguration(IntPtr tagHandler, DataBufferSafeHandle requestData, DataBufferSafeHandle responseData);
        /// <summary>
        /// recordData is filled by the caller before the call.
        /// </summary>
        [DllImport(NativeLib.Name)]
        internal static extern Int32 nortavio_TagHandler_ThIso14443_4_NXP_MifareDesfire_SoftCrypto_writeRecord(IntPtr tagHandler, UInt32 applicationId, byte readerKeyIndex, byte desFireKeyNo, byte fileNo, byte fileCommSettings, UIntPtr fileOffset, DataBufferSafeHandle recordData);
        /// <summary>
        /// Same order as writeRecord, with fileData.
        /// </summary>
        [DllImport(NativeLib.Name)]
        internal static extern Int32 nortavio_TagHandler_ThIso14443_4_NXP_MifareDesfire_SoftCrypto_writeStandardData(IntPtr tagHandler, UInt32 applicationId, byte readerKeyIndex, byte desFireKeyNo, byte fileNo, byte fileCommSettings, UIntPtr fileOffset, DataBufferSafeHandle fileData);

        // ThIso14443_4_NXP_MifarePlus tag handler
        [DllImport(NativeLib.Name)]
        internal static extern Int32 nortavio_TagHandler_ThIso14443_4_NXP_MifarePlus_firstAuthent(IntPtr tagHandler, UIntPtr aesKeyBlockNumber, DataBufferSafeHandle pcdCap2, byte readerKeyIndex);
        /// <summary>
        /// Takes no pcdCap2 buffer, unlike
        /// nortavio_TagHandler_ThIso14443_4_NXP_MifarePlus_firstAuthent.
        /// </summary>
        [DllImport(NativeLib.Name)]
        internal static extern Int32 nortavio_TagHandler_ThIso14443_4_NXP_MifarePlus_followingAuthent(IntPtr tagHandler, UIntPtr aesKeyBlockNumber, byte readerKeyIndex);
        /// <summary>
        /// Returns the value directly.
        /// </summary>
        [DllImport(NativeLib.Name)]
        internal static extern Int32 nortavio_TagHandler_ThIso14443_4_NXP_MifarePlus_lastErrorSource(IntPtr tagHandler);

        // ThIso14443_4_NXP_MifarePlusSL3 tag handler
        [DllImport(NativeLib.Name)]
        internal static extern Int32 nortavio_TagHandler_ThIso14443_4_NXP_MifarePlusSL3_decrementEncrypted(IntPtr tagHandler, UIntPtr sourceBlock, UInt32 data);
        /// <summary>
        /// The SL3 value calls take size_t block numbers and a UInt32 operand.
        /// </summary>
        [DllImport(NativeLib.Name)]
        internal static extern Int32 nortavio_TagHandler_ThIso14443_4_NXP_MifarePlusSL3_decrementEncryptedMaced(IntPtr tagHandler, UIntPtr sourceBlock, UInt32 data);
        /// <summary>
        /// Adds destinationBlock after sourceBlock.
        /// </summary>
        [DllImport(NativeLib.Name)]
        internal static extern Int32 nortavio_TagHandler_ThIso14443_4_NXP_MifarePlusSL3_decrementTransferEncrypted(IntPtr tagHandler, UIntPtr sourceBlock, UIntPtr destinationBlock, UInt32 data);
        /// <summary>
        /// Same order as decrementTransferEncrypted.
        /// </summary>
        [DllImport(NativeLib.Name)]
        internal static extern Int32 nortavio_TagHandler_ThIso14443_4_NXP_MifarePlusSL3_decrementTransferEncryptedMaced(IntPtr tagHandler, UIntPtr sourceBlock, UIntPtr destinationBlock, UInt32 data);
        /// <summary>
        /// sourceBlock is size_t and data is UInt32.
        /// </summary>
        [DllImport(NativeLib.Name)]
        internal static extern Int32 nortavio_TagHandler_ThIso14443_4_NXP_MifarePlusSL3_incrementEncrypted(IntPtr tagHandler, UIntPtr sourceBlock, UInt32 data);
        /// <summary>
        /// Same shape as incrementEncrypted.
        /// </summary>
        [DllImport(NativeLib.Name)]
        internal static extern Int32 nortavio_TagHandler_ThIso14443_4_NXP_MifarePlusSL3_incrementEncryptedMaced(IntPtr tagHandler, UIntPtr sourceBlock, UInt32 data);
        /// <summary>
        /// sourceBlock then destinationBlock, both size_t.
        /// </summary>
        [DllImport(NativeLib.Name)]
        internal static extern Int32 nortavio_TagHandler_ThIso14443_4_NXP_MifarePlusSL3_incrementTransferEncrypted(IntPtr tagHandler, UIntPtr sourceBlock, UIntPtr destinationBlock, UInt32 data);
        /// <summary>
        /// Same order as incrementTransferEncrypted.
        /// </summary>
        [DllImport(NativeLib.Name)]
        internal static extern Int32 nortavio_TagHandler_ThIso14443_4_NXP_MifarePlusSL3_incrementTransferEncryptedMaced(IntPtr tagHandler, UIntPtr sourceBlock, UIntPtr destinationBlock, UInt32 data);
        /// <summary>
        /// The SL3 reads fill responseData from firstBlock for blockCount blocks, both size_t.
        /// </summary>
        [DllImport(NativeLib.Name)]
        internal static extern Int32 nortavio_TagHandler_ThIso14443_4_NXP_MifarePlusSL3_readEncrypted(IntPtr tagHandler, UIntPtr firstBlock, UIntPtr blockCount, DataBufferSafeHandle responseData);
        /// <summary>
        /// Same shape as readEncrypted.
        /// </summary>
        [DllImport(NativeLib.Name)]
        internal static extern Int32 nortavio_TagHandler_ThIso14443_4_NXP_MifarePlusSL3_readEncryptedMaced(IntPtr tagHandler, UIntPtr firstBlock, UIntPtr blockCount, DataBufferSafeHandle responseData);
        /// <summary>
        /// Same shape as readEncrypted.
        /// </summary>
        [DllImport(NativeLib.Name)]
        internal static extern Int32 nortavio_TagHandler_ThIso14443_4_NXP_MifarePlusSL3_readEncryptedUnmaced(IntPtr tagHandler, UIntPtr firstBlock, UIntPtr blockCount, DataBufferSafeHandle responseData);
        /// <summary>
        /// Same shape as readEncrypted.
        /// </summary>
        [DllImport(NativeLib.Name)]
        internal static extern Int32 nortavio_TagHandler_ThIso14443_4_NXP_MifarePlusSL3_readEncryptedUnmacedRespondMaced(IntPtr tagHandler, UIntPtr firstBlock, UIntPtr blockCount, DataBufferSafeHandle responseData);
        /// <summary>
        /// Same shape as readEncrypted.
        /// </summary>
        [DllImport(NativeLib.Name)]
        internal static extern Int32 nortavio_TagHandler_ThIso14443_4_NXP_MifarePlusSL3_readPlain(IntPtr tagHandler, UIntPtr firstBlock, UIntPtr blockCount, DataBufferSafeHandle responseData);
        /// <summary>
        /// Same shape as readEncrypted.
        /// </summary>
        [DllImport(NativeLib.Name)]
        internal static extern Int32 nortavio_TagHandler_ThIso14443_4_NXP_MifarePlusSL3_readPlainMaced(IntPtr tagHandler, UIntPtr firstBlock, UIntPtr blockCount, DataBufferSafeHandle responseData);
        /// <summary>
        /// Same shape as readEncrypted.
        /// </summary>
        [DllImport(NativeLib.Name)]
        internal static extern Int32 nortavio_TagHandler_ThIso14443_4_NXP_MifarePlusSL3_readPlainUnmaced(IntPtr tagHandler, UIntPtr firstBlock, UIntPtr blockCount, DataBufferSafeHandle responseData);
        /// <summary>
        /// Same shape as readEncrypted.
        /// </summary>
        [DllImport(NativeLib.Name)]
        internal static extern Int32 nortavio_TagHandler_ThIso14443_4_NXP_MifarePlusSL3_readPlainUnmacedRespondMaced(IntPtr tagHandler, UIntPtr firstBlock, UIntPtr blockCount, DataBufferSafeHandle responseData);
        /// <summary>
        /// Takes only the handler pointer.
        /// </summary>
        [DllImport(NativeLib.Name)]
        internal static extern Int32 nortavio_TagHandler_ThIso14443_4_NXP_MifarePlusSL3_resetAuthentication(IntPtr tagHandler);
        /// <summary>
        /// sourceBlock is size_t.
        /// </summary>
        [DllImport(NativeLib.Name)]
        internal static extern Int32 nortavio_TagHandler_ThIso14443_4_NXP_MifarePlusSL3_restore(IntPtr tagHandler, UIntPtr sourceBlock);
        /// <summary>
        /// Same shape as restore.
        /// </summary>
        [DllImport(NativeLib.Name)]
        internal static extern Int32 nortavio_TagHandler_ThIso14443_4_NXP_MifarePlusSL3_restoreMaced(IntPtr tagHandler, UIntPtr sourceBlock);
        /// <summary>
        /// destinationBlock is size_t.
        /// </summary>
        [DllImport(NativeLib.Name)]
        internal static extern Int32 nortavio_TagHandler_ThIso14443_4_NXP_MifarePlusSL3_transfer(IntPtr tagHandler, UIntPtr destinationBlock);
        /// <summary>
        /// Same shape as transfer.
        /// </summary>
        [DllImport(NativeLib.Name)]
        internal static extern Int32 nortavio_TagHandler_ThIso14443_4_NXP_MifarePlusSL3_transferMaced(IntPtr tagHandler, UIntPtr destinationBlock);
        /// <summary>
        /// requestData must already hold the blocks to write.
        /// </summary>
        [DllImport(NativeLib.Name)]
        internal static extern Int32 nortavio_TagHandler_ThIso14443_4_NXP_MifarePlusSL3_writeEncrypted(IntPtr tagHandler, UIntPtr firstBlock, UIntPtr blockCount, DataBufferSafeHandle requestData);
        /// <summary>
        /// Same shape as writeEncrypted.
        /// </summary>
        [DllImport(NativeLib.Name)]
        internal static extern Int32 nortavio_TagHandler_ThIso14443_4_NXP_MifarePlusSL3_writeEncryptedMaced(IntPtr tagHandler, UIntPtr firstBlock, UIntPtr blockCount, DataBufferSafeHandle requestData);
        /// <summary>
        /// Same shape as writeEncrypted.
        /// </summary>
        [DllImport(NativeLib.Name)]
        internal static extern Int32 nortavio_TagHandler_ThIso14443_4_NXP_MifarePlusSL3_writePlain(IntPtr tagHandler, UIntPtr firstBlock, UIntPtr blockCount, DataBufferSafeHandle requestData);
        /// <summary>
        /// Same shape as writeEncrypted.
        /// </summary>
        [DllImport(NativeLib.Name)]
        internal static extern Int32 nortavio_TagHandler_ThIso14443_4_NXP_MifarePlusSL3_writePlainMaced(IntPtr tagHandler, UIntPtr firstBlock, UIntPtr blockCount, DataBufferSafeHandle requestData);

        // ThIso14443_Innovatron tag handler
        [DllImport(NativeLib.Name)]
        internal static extern Int32 nortavio_TagHandler_ThIso14443_Innovatron_apdu(IntPtr tagHandler, DataBufferSafeHandle requestData, DataBufferSafeHandle responseData);
        /// <summary>
        /// Takes only the handler pointer.
        /// </summary>
        [DllImport(NativeLib.Name)]
        internal static extern Int32 nortavio_TagHandler_ThIso14443_Innovatron_discard(IntPtr tagHandler);
        /// <summary>
        /// The result lands in the atr DataBuffer.
        /// </summary>
        [DllImport(NativeLib.Name)]
        internal static extern Int32 nortavio_TagHandler_ThIso14443_Innovatron_getAtr(IntPtr tagHandler, DataBufferSafeHandle atr);
        /// <summary>
        /// Returns a status only, with no output argument.
        /// </summary>
        [DllImport(NativeLib.Name)]
        internal static extern Int32 nortavio_TagHandler_ThIso14443_Innovatron_getCardInfo(IntPtr tagHandler);
        /// <summary>
        /// Returns a status only.
        /// </summary>
        [DllImport(NativeLib.Name)]
        internal static extern Int32 nortavio_TagHandler_ThIso14443_Innovatron_getConfig(IntPtr tagHandler);
        /// <summary>
        /// Returns a status only.
        /// </summary>
        [DllImport(NativeLib.Name)]
        internal static extern Int32 nortavio_TagHandler_ThIso14443_Innovatron_getVerlog(IntPtr tagHandler);

        // ThIso15693 tag handler
        [DllImport(NativeLib.Name)]
        internal static extern Int32 nortavio_TagHandler_ThIso15693_authenticate(IntPtr tagHandler, byte authMode, byte csi, byte cryptoTime, UIntPtr rspLen, DataBufferSafeHandle msg, DataBufferSafeHandle rsp);
        /// <summary>
        /// Same leading bytes as authenticate, plus rspLen as size_t, but without a response
        /// buffer.
        /// </summary>
        [DllImport(NativeLib.Name)]
        internal static extern Int32 nortavio_TagHandler_ThIso15693_challenge(IntPtr tagHandler, byte authMode, byte csi, byte cryptoTime, UIntPtr rspLen, DataBufferSafeHandle msg);
        /// <summary>
        /// The security status bytes land in securityStatus.
        /// </summary>
        [DllImport(NativeLib.Name)]
        internal static extern Int32 nortavio_TagHandler_ThIso15693_getMultipleBlockSecurityStatus(IntPtr tagHandler, UIntPtr firstDataBlock, UIntPtr noOfDataBlocks, DataBufferSafeHandle securityStatus);
        /// <summary>
        /// The system info struct is filled in place through ref. isExtended crosses as a 4-byte
        /// bool.
        /// </summary>
        [DllImport(NativeLib.Name)]
        internal static extern Int32 nortavio_TagHandler_ThIso15693_getSystemInformation(IntPtr tagHandler, ref Native_NORTAVIO_TagHandler_ThIso15693_SystemInfo internalSystemInfo, bool isExtended);
        /// <summary>
        /// Takes only the handler pointer.
        /// </summary>
        [DllImport(NativeLib.Name)]
        internal static extern Int32 nortavio_TagHandler_ThIso15693_lockAFI(IntPtr tagHandler);
        /// <summary>
        /// Takes only the handler pointer.
        /// </summary>
        [DllImport(NativeLib.Name)]
        internal static extern Int32 nortavio_TagHandler_ThIso15693_lockDsfId(IntPtr tagHandler);
        /// <summary>
        /// Both block arguments are size_t.
        /// </summary>
        [DllImport(NativeLib.Name)]
        internal static extern Int32 nortavio_TagHandler_ThIso15693_lockMultipleBlocks(IntPtr tagHandler, UIntPtr firstDataBlock, UIntPtr noOfDataBlocks);
        /// <summary>
        /// manufacturerName's Capacity must be at least bufferSize.
        /// </summary>
        [DllImport(NativeLib.Name)]
        internal static extern Int32 nortavio_TagHandler_ThIso15693_manufacturerName(IntPtr tagHandler, StringBuilder manufacturerName, UIntPtr bufferSize);
        /// <summary>
        /// The result lands in data.
        /// </summary>
        [DllImport(NativeLib.Name)]
        internal static extern Int32 nortavio_TagHandler_ThIso15693_readBuffer(IntPtr tagHandler, DataBufferSafeHandle data);
        /// <summary>
        /// Block size comes through out. The security status and block data land in two separate
        /// DataBuffers.
        /// </summary>
        [DllImport(NativeLib.Name)]
        internal static extern Int32 nortavio_TagHandler_ThIso15693_readMultipleBlocksWithSecurityStatus(IntPtr tagHandler, UIntPtr firstDataBlock, UIntPtr noOfDataBlocks, out UIntPtr outBlockSize, DataBufferSafeHandle securityStatus, DataBufferSafeHandle data);
        /// <summary>
        /// Takes only the handler pointer.
        /// </summary>
        [DllImport(NativeLib.Name)]
        internal static extern Int32 nortavio_TagHandler_ThIso15693_resetToReady(IntPtr tagHandler);
        /// <summary>
        /// Returns void. usec is size_t and is not read back by any call declared here.
        /// </summary>
        [DllImport(NativeLib.Name)]
        internal static extern void nortavio_TagHandler_ThIso15693_setTransparentResponseTimeout(IntPtr tagHandler, UIntPtr usec);
        /// <summary>
        /// Takes only the handler pointer.
        /// </summary>
        [DllImport(NativeLib.Name)]
        internal static extern Int32 nortavio_TagHandler_ThIso15693_stayQuiet(IntPtr tagHandler);
        /// <summary>
        /// mode is a byte, the four timing and length values are size_t, and reqData and rspData
        /// are separate buffers.
        /// </summary>
        [DllImport(NativeLib.Name)]
        internal static extern Int32 nortavio_TagHandler_ThIso15693_transparentCommand(IntPtr tagHandler, byte mode, UIntPtr rspBitLen, UIntPtr cmdRspDelay, UIntPtr eofPulseDelay, UIntPtr multiGrids, DataBufferSafeHandle reqData, DataBufferSafeHandle rspData);
        /// <summary>
        /// afi is a single byte.
        /// </summary>
        [DllImport(NativeLib.Name)]
        internal static extern Int32 nortavio_TagHandler_ThIso15693_writeAFI(IntPtr tagHandler, byte afi);
        /// <summary>
        /// dsfId is a single byte.
        /// </summary>
        [DllImport(NativeLib.Name)]
        internal static extern Int32 nortavio_TagHandler_ThIso15693_writeDsfId(IntPtr tagHandler, byte dsfId);

        // ThIso15693_EM_EM4034 tag handler
        [DllImport(NativeLib.Name)]
        internal static extern Int32 nortavio_TagHandler_ThIso15693_EM_EM4034_login(IntPtr tagHandler, DataBufferSafeHandle password);
        /// <summary>
        /// Takes the same password buffer shape as login.
        /// </summary>
        [DllImport(NativeLib.Name)]
        internal static extern Int32 nortavio_TagHandler_ThIso15693_EM_EM4034_toggleEas(IntPtr tagHandler, DataBufferSafeHandle password);

        // ThIso15693_Fujitsu_MB89R1xx tag handler
        [DllImport(NativeLib.Name)]
        internal static extern Int32 nortavio_TagHandler_ThIso15693_Fujitsu_MB89R1xx_eas(IntPtr tagHandler);
        /// <summary>
        /// Takes only the handler pointer.
        /// </summary>
        [DllImport(NativeLib.Name)]
        internal static extern Int32 nortavio_TagHandler_ThIso15693_Fujitsu_MB89R1xx_kill(IntPtr tagHandler);
        /// <summary>
        /// Takes only the handler pointer.
        /// </summary>
        [DllImport(NativeLib.Name)]
        internal static extern Int32 nortavio_TagHandler_ThIso15693_Fujitsu_MB89R1xx_refresh(IntPtr tagHandler);
        /// <summary>
        /// setEasBit crosses as a 4-byte bool.
        /// </summary>
        [DllImport(NativeLib.Name)]
        internal static extern Int32 nortavio_TagHandler_ThIso15693_Fujitsu_MB89R1xx_writeEas(IntPtr tagHandler, bool setEasBit);

        // ThIso15693_Infineon tag handler
        [DllImport(NativeLib.Name)]
        internal static extern Int32 nortavio_TagHandler_ThIso15693_Infineon_read(IntPtr tagHandler, UIntPtr firstDataBlock, UIntPtr noOfDataBlocks, out UIntPtr outBlockSize, DataBufferSafeHandle securityStatus, DataBufferSafeHandle data);
        /// <summary>
        /// Mirrors the ThBase block write: blockSize goes in, and data holds noOfDataBlocks times
        /// blockSize bytes.
        /// </summary>
        [DllImport(NativeLib.Name)]
        internal static extern Int32 nortavio_TagHandler_ThIso15693_Infineon_write(IntPtr tagHandler, UIntPtr firstDataBlock, UIntPtr noOfDataBlocks, UIntPtr blockSize, DataBufferSafeHandle data);
        /// <summary>
        /// Both arguments are size_t and no data buffer is passed.
        /// </summary>
        [DllImport(NativeLib.Name)]
        internal static extern Int32 nortavio_TagHandler_ThIso15693_Infineon_writeByte(IntPtr tagHandler, UIntPtr firstDataBlock, UIntPtr noOfDataBlocks);

        // ThIso15693_Infineon_Myd tag handler
        [DllImport(NativeLib.Name)]
        internal static extern Int32 nortavio_TagHandler_ThIso15693_Infineon_Myd_setAdvancedQuietBit(IntPtr tagHandler, bool enabled);

        // ThIso15693_NXP_IcodeDNA tag handler
        [DllImport(NativeLib.Name)]
        internal static extern Int32 nortavio_TagHandler_ThIso15693_NXP_IcodeDNA_getRandomNumber(IntPtr tagHandler, out UIntPtr outRandomNo);
        /// <summary>
        /// The NXP system info struct is filled in place through ref.
        /// </summary>
        [DllImport(NativeLib.Name)]
        internal static extern Int32 nortavio_TagHandler_ThIso15693_NXP_IcodeDNA_getSystemInformation(IntPtr tagHandler, ref Native_NORTAVIO_TagHandler_ThIso15693_NXP_SystemInfo internalSystemInfo);
        /// <summary>
        /// pageNumber is size_t.
        /// </summary>
        [DllImport(NativeLib.Name)]
        internal static extern Int32 nortavio_TagHandler_ThIso15693_NXP_IcodeDNA_lockPageProtectionCondition(IntPtr tagHandler, UIntPtr pageNumber);
        /// <summary>
        /// Takes only the handler pointer.
        /// </summary>
        [DllImport(NativeLib.Name)]
        internal static extern Int32 nortavio_TagHandler_ThIso15693_NXP_IcodeDNA_passwordProtectAfi(IntPtr tagHandler);
        /// <summary>
        /// Takes only the handler pointer.
        /// </summary>
        [DllImport(NativeLib.Name)]
        internal static extern Int32 nortavio_TagHandler_ThIso15693_NXP_IcodeDNA_passwordProtectEas(IntPtr tagHandler);
        /// <summary>
        /// Takes only the handler pointer.
        /// </summary>
        [DllImport(NativeLib.Name)]
        internal static extern Int32 nortavio_TagHandler_ThIso15693_NXP_IcodeDNA_pickRandomId(IntPtr tagHandler);
        /// <summary>
        /// ppa and extProtectionStatus are single bytes.
        /// </summary>
        [DllImport(NativeLib.Name)]
        internal static extern Int32 nortavio_TagHandler_ThIso15693_NXP_IcodeDNA_protectPage(IntPtr tagHandler, byte ppa, byte extProtectionStatus);
        /// <summary>
        /// blockAddr and numOfBlocks are size_t, and the result lands in data.
        /// </summary>
        [DllImport(NativeLib.Name)]
        internal static extern Int32 nortavio_TagHandler_ThIso15693_NXP_IcodeDNA_readConfig(IntPtr tagHandler, UIntPtr blockAddr, UIntPtr numOfBlocks, DataBufferSafeHandle data);
        /// <summary>
        /// The signature bytes land in the DataBuffer.
        /// </summary>
        [DllImport(NativeLib.Name)]
        internal static extern Int32 nortavio_TagHandler_ThIso15693_NXP_IcodeDNA_readSignature(IntPtr tagHandler, DataBufferSafeHandle signature);
        /// <summary>
        /// data must be filled before the call.
        /// </summary>
        [DllImport(NativeLib.Name)]
        internal static extern Int32 nortavio_TagHandler_ThIso15693_NXP_IcodeDNA_writeConfig(IntPtr tagHandler, UIntPtr blockAddr, DataBufferSafeHandle data);
        /// <summary>
        /// easId is a DataBuffer the caller fills.
        /// </summary>
        [DllImport(NativeLib.Name)]
        internal static extern Int32 nortavio_TagHandler_ThIso15693_NXP_IcodeDNA_writeEasId(IntPtr tagHandler, DataBufferSafeHandle easId);

        // ThIso15693_NXP_IcodeSLI tag handler
        [DllImport(NativeLib.Name)]
        internal static extern Int32 nortavio_TagHandler_ThIso15693_NXP_IcodeSLI_easAlarm(IntPtr tagHandler);
        /// <summary>
        /// Takes only the handler pointer.
        /// </summary>
        [DllImport(NativeLib.Name)]
        internal static extern Int32 nortavio_TagHandler_ThIso15693_NXP_IcodeSLI_lockEas(IntPtr tagHandler);
        /// <summary>
        /// Takes only the handler pointer.
        /// </summary>
        [DllImport(NativeLib.Name)]
        internal static extern Int32 nortavio_TagHandler_ThIso15693_NXP_IcodeSLI_resetEas(IntPtr tagHandler);
        /// <summary>
        /// Takes only the handler pointer.
        /// </summary>
        [DllImport(NativeLib.Name)]
        internal static extern Int32 nortavio_TagHandler_ThIso15693_NXP_IcodeSLI_setEas(IntPtr tagHandler);

        // ThIso15693_NXP_IcodeSLIX tag handler
        [DllImport(NativeLib.Name)]
        internal static extern Int32 nortavio_TagHandler_ThIso15693_NXP_IcodeSLIX_getRandomNumber(IntPtr tagHandler, out UIntPtr outRandomNo);
        /// <summary>
        /// PasswordIdentifier crosses as its underlying integer value.
        /// </summary>
        [DllImport(NativeLib.Name)]
        internal static extern Int32 nortavio_TagHandler_ThIso15693_NXP_IcodeSLIX_lockPassword(IntPtr tagHandler, TagHandler.ThIso15693_NXP.PasswordIdentifier passwordIdentifier);
        /// <summary>
        /// Takes only the handler pointer.
        /// </summary>
        [DllImport(NativeLib.Name)]
        internal static extern Int32 nortavio_TagHandler_ThIso15693_NXP_IcodeSLIX_passwordProtectAfi(IntPtr tagHandler);
        /// <summary>
        /// Takes only the handler pointer.
        /// </summary>
        [DllImport(NativeLib.Name)]
        internal static extern Int32 nortavio_TagHandler_ThIso15693_NXP_IcodeSLIX_passwordProtectEas(IntPtr tagHandler);
        /// <summary>
        /// The password buffer goes with a PasswordIdentifier.
        /// </summary>
        [DllImport(NativeLib.Name)]
        internal static extern Int32 nortavio_TagHandler_ThIso15693_NXP_IcodeSLIX_setPassword(IntPtr tagHandler, TagHandler.ThIso15693_NXP.PasswordIdentifier passwordIdentifier, DataBufferSafeHandle password);
        /// <summary>
        /// Same argument shape as setPassword.
        /// </summary>
        [DllImport(NativeLib.Name)]
        internal static extern Int32 nortavio_TagHandler_ThIso15693_NXP_IcodeSLIX_writePassword(IntPtr tagHandler, TagHandler.ThIso15693_NXP.PasswordIdentifier passwordIdentifier, DataBufferSafeHandle password);

        // ThIso15693_NXP_IcodeSLIX2 tag handler
        [DllImport(NativeLib.Name)]
        internal static extern Int32 nortavio_TagHandler_ThIso15693_NXP_IcodeSLIX2_getSystemInformation(IntPtr tagHandler, ref Native_NORTAVIO_TagHandler_ThIso15693_NXP_SystemInfo internalSystemInfo);
        /// <summary>
        /// pageNumber is size_t.
        /// </summary>
        [DllImport(NativeLib.Name)]
        internal static extern Int32 nortavio_TagHandler_ThIso15693_NXP_IcodeSLIX2_lockPageProtectionCondition(IntPtr tagHandler, UIntPtr pageNumber);
        /// <summary>
        /// enable crosses as a 4-byte bool.
        /// </summary>
        [DllImport(NativeLib.Name)]
        internal static extern Int32 nortavio_TagHandler_ThIso15693_NXP_IcodeSLIX2_passwordProtection(IntPtr tagHandler, bool enable);
        /// <summary>
        /// ppa and extProtectionStatus are bytes.
        /// </summary>
        [DllImport(NativeLib.Name)]
        internal static extern Int32 nortavio_TagHandler_ThIso15693_NXP_IcodeSLIX2_protectPage(IntPtr tagHandler, byte ppa, byte extProtectionStatus);
        /// <summary>
        /// The EPC bytes land in the DataBuffer.
        /// </summary>
        [DllImport(NativeLib.Name)]
        internal static extern Int32 nortavio_TagHandler_ThIso15693_NXP_IcodeSLIX2_readEpc(IntPtr tagHandler, DataBufferSafeHandle epc);
        /// <summary>
        /// The signature bytes land in the DataBuffer.
        /// </summary>
        [DllImport(NativeLib.Name)]
        internal static extern Int32 nortavio_TagHandler_ThIso15693_NXP_IcodeSLIX2_readSignature(IntPtr tagHandler, DataBufferSafeHandle signature);

        // ThIso15693_NXP_IcodeSLIX_L tag handler
        [DllImport(NativeLib.Name)]
        internal static extern Int32 nortavio_TagHandler_ThIso15693_NXP_IcodeSLIX_L_passwordProtectAfi(IntPtr tagHandler);

        // ThIso15693_NXP_IcodeSLIX_S tag handler
        [DllImport(NativeLib.Name)]
        internal static extern Int32 nortavio_TagHandler_ThIso15693_NXP_IcodeSLIX_S_passwordProtectAfi(IntPtr tagHandler);

        // ThIso15693_NXP_IcodeSLI_L tag handler
        [DllImport(NativeLib.Name)]
        internal static extern Int32 nortavio_TagHandler_ThIso15693_NXP_IcodeSLI_L_destroy(IntPtr tagHandler);
        /// <summary>
        /// Takes only the handler pointer.
        /// </summary>
        [DllImport(NativeLib.Name)]
        internal static extern Int32 nortavio_TagHandler_ThIso15693_NXP_IcodeSLI_L_enablePrivacy(IntPtr tagHandler);
        /// <summary>
        /// The number comes back as size_t through out.
        /// </summary>
        [DllImport(NativeLib.Name)]
        internal static extern Int32 nortavio_TagHandler_ThIso15693_NXP_IcodeSLI_L_getRandomNumber(IntPtr tagHandler, out UIntPtr outRandomNo);
        /// <summary>
        /// PasswordIdentifier crosses as its underlying value.
        /// </summary>
        [DllImport(NativeLib.Name)]
        internal static extern Int32 nortavio_TagHandler_ThIso15693_NXP_IcodeSLI_L_lockPassword(IntPtr tagHandler, TagHandler.ThIso15693_NXP.PasswordIdentifier passwordIdentifier);
        /// <summary>
        /// Takes only the handler pointer.
        /// </summary>
        [DllImport(NativeLib.Name)]
        internal static extern Int32 nortavio_TagHandler_ThIso15693_NXP_IcodeSLI_L_passwordProtectEas(IntPtr tagHandler);
        /// <summary>
        /// The password buffer goes with a PasswordIdentifier.
        /// </summary>
        [DllImport(NativeLib.Name)]
        internal static extern Int32 nortavio_TagHandler_ThIso15693_NXP_IcodeSLI_L_setPassword(IntPtr tagHandler, TagHandler.ThIso15693_NXP.PasswordIdentifier passwordIdentifier, DataBufferSafeHandle password);
        /// <summary>
        /// easId is a DataBuffer the caller fills.
        /// </summary>
        [DllImport(NativeLib.Name)]
        internal static extern Int32 nortavio_TagHandler_ThIso15693_NXP_IcodeSLI_L_writeEasId(IntPtr tagHandler, DataBufferSafeHandle easId);
        /// <summary>
        /// Same shape as setPassword.
        /// </summary>
        [DllImport(NativeLib.Name)]
        internal static extern Int32 nortavio_TagHandler_ThIso15693_NXP_IcodeSLI_L_writePassword(IntPtr tagHandler, TagHandler.ThIso15693_NXP.PasswordIdentifier passwordIdentifier, DataBufferSafeHandle password);

        // ThIso15693_NXP_IcodeSLI_S tag handler
        [DllImport(NativeLib.Name)]
        internal static extern Int32 nortavio_TagHandler_ThIso15693_NXP_IcodeSLI_S_destroySLI_S(IntPtr tagHandler);
        /// <summary>
        /// Same shape as the ThIso15693 multiple block security status call.
        /// </summary>
        [DllImport(NativeLib.Name)]
        internal static extern Int32 nortavio_TagHandler_ThIso15693_NXP_IcodeSLI_S_getMultipleBlockProtectionStatus(IntPtr tagHandler, UIntPtr firstDataBlock, UIntPtr noOfDataBlocks, DataBufferSafeHandle securityStatus);
        /// <summary>
        /// pageNumber is size_t.
        /// </summary>
        [DllImport(NativeLib.Name)]
        internal static extern Int32 nortavio_TagHandler_ThIso15693_NXP_IcodeSLI_S_lockPageProtectionCondition(IntPtr tagHandler, UIntPtr pageNumber);
        /// <summary>
        /// enable crosses as a 4-byte bool.
        /// </summary>
        [DllImport(NativeLib.Name)]
        internal static extern Int32 nortavio_TagHandler_ThIso15693_NXP_IcodeSLI_S_passwordProtection(IntPtr tagHandler, bool enable);
        /// <summary>
        /// Takes a size_t page number and a ProtectionStatus enum, unlike the two byte arguments of
        /// the SLIX2 protectPage.
        /// </summary>
        [DllImport(NativeLib.Name)]
        internal static extern Int32 nortavio_TagHandler_ThIso15693_NXP_IcodeSLI_S_protectPage(IntPtr tagHandler, UIntPtr pageNumber, TagHandler.ThIso15693_NXP.ProtectionStatus protectionStatus);
        /// <summary>
        /// The EPC bytes land in the DataBuffer.
        /// </summary>
        [DllImport(NativeLib.Name)]
        internal static extern Int32 nortavio_TagHandler_ThIso15693_NXP_IcodeSLI_S_readEpc(IntPtr tagHandler, DataBufferSafeHandle epc);

        // ThIso15693_STM_LRI2K tag handler
        [DllImport(NativeLib.Name)]
        internal static extern Int32 nortavio_TagHandler_ThIso15693_STM_LRI2K_kill(IntPtr tagHandler, DataBufferSafeHandle killCode);
        /// <summary>
        /// Takes only the handler pointer.
        /// </summary>
        [DllImport(NativeLib.Name)]
        internal static extern Int32 nortavio_TagHandler_ThIso15693_STM_LRI2K_lockKill(IntPtr tagHandler);
        /// <summary>
        /// killCode is a DataBuffer the caller fills.
        /// </summary>
        [DllImport(NativeLib.Name)]
        internal static extern Int32 nortavio_TagHandler_ThIso15693_STM_LRI2K_writeKill(IntPtr tagHandler, DataBufferSafeHandle killCode);

        // ThIso15693_STM_LRIS2K tag handler
        [DllImport(NativeLib.Name)]
        internal static extern Int32 nortavio_TagHandler_ThIso15693_STM_LRIS2K_kill(IntPtr tagHandler, DataBufferSafeHandle killCode);
        /// <summary>
        /// protectStatus is a single byte.
        /// </summary>
        [DllImport(NativeLib.Name)]
        internal static extern Int32 nortavio_TagHandler_ThIso15693_STM_LRIS2K_lockKill(IntPtr tagHandler, byte protectStatus);
        /// <summary>
        /// blockNumber is size_t and protectStatus a byte.
        /// </summary>
        [DllImport(NativeLib.Name)]
        internal static extern Int32 nortavio_TagHandler_ThIso15693_STM_LRIS2K_lockMemoryArea(IntPtr tagHandler, UIntPtr blockNumber, byte protectStatus);
        /// <summary>
        /// PasswordNumber crosses as its underlying value.
        /// </summary>
        [DllImport(NativeLib.Name)]
        internal static extern Int32 nortavio_TagHandler_ThIso15693_STM_LRIS2K_lockPassword(IntPtr tagHandler, TagHandler.ThIso15693_STM.PasswordNumber passwordNumber, byte protectStatus);
        /// <summary>
        /// The password buffer goes with a PasswordNumber.
        /// </summary>
        [DllImport(NativeLib.Name)]
        internal static extern Int32 nortavio_TagHandler_ThIso15693_STM_LRIS2K_presentPassword(IntPtr tagHandler, TagHandler.ThIso15693_STM.PasswordNumber passwordNumber, DataBufferSafeHandle password);
        /// <summary>
        /// killCode is a DataBuffer the caller fills.
        /// </summary>
        [DllImport(NativeLib.Name)]
        internal static extern Int32 nortavio_TagHandler_ThIso15693_STM_LRIS2K_writeKill(IntPtr tagHandler, DataBufferSafeHandle killCode);
        /// <summary>
        /// Same shape as presentPassword.
        /// </summary>
        [DllImport(NativeLib.Name)]
        internal static extern Int32 nortavio_TagHandler_ThIso15693_STM_LRIS2K_writePassword(IntPtr tagHandler, TagHandler.ThIso15693_STM.PasswordNumber passwordNumber, DataBufferSafeHandle password);

        // ThIso15693_STM_M24LR64R tag handler
        [DllImport(NativeLib.Name)]
        internal static extern Int32 nortavio_TagHandler_ThIso15693_STM_M24LR64R_lockSectorPassword(IntPtr tagHandler, UIntPtr sectorNumber, byte sectorSecurityStatus);
        /// <summary>
        /// Uses the ThIso15693_STM.PasswordNumber enum with a password buffer.
        /// </summary>
        [DllImport(NativeLib.Name)]
        internal static extern Int32 nortavio_TagHandler_ThIso15693_STM_M24LR64R_presentSectorPassword(IntPtr tagHandler, TagHandler.ThIso15693_STM.PasswordNumber passwordNumber, DataBufferSafeHandle password);
        /// <summary>
        /// Same shape as presentSectorPassword.
        /// </summary>
        [DllImport(NativeLib.Name)]
        internal static extern Int32 nortavio_TagHandler_ThIso15693_STM_M24LR64R_writeSectorPassword(IntPtr tagHandler, TagHandler.ThIso15693_STM.PasswordNumber passwordNumber, DataBufferSafeHandle password);

        // ThIso15693_STM_M24LRxxER tag handler
        [DllImport(NativeLib.Name)]
        internal static extern Int32 nortavio_TagHandler_ThIso15693_STM_M24LRxxER_checkEHEn(IntPtr tagHandler, out byte data);
        /// <summary>
        /// One byte comes back through out.
        /// </summary>
        [DllImport(NativeLib.Name)]
        internal static extern Int32 nortavio_TagHandler_ThIso15693_STM_M24LRxxER_readCfg(IntPtr tagHandler, out byte data);
        /// <summary>
        /// enabled crosses as a 4-byte bool.
        /// </summary>
        [DllImport(NativeLib.Name)]
        internal static extern Int32 nortavio_TagHandler_ThIso15693_STM_M24LRxxER_setRstEHEn(IntPtr tagHandler, bool enabled);
        /// <summary>
        /// enableRfWipMode crosses as a 4-byte bool.
        /// </summary>
        [DllImport(NativeLib.Name)]
        internal static extern Int32 nortavio_TagHandler_ThIso15693_STM_M24LRxxER_writeDOCfg(IntPtr tagHandler, bool enableRfWipMode);
        /// <summary>
        /// data is a single byte.
        /// </summary>
        [DllImport(NativeLib.Name)]
        internal static extern Int32 nortavio_TagHandler_ThIso15693_STM_M24LRxxER_writeEHCfg(IntPtr tagHandler, byte data);
    }
}
