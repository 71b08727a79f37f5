/*
 * The native-layout records that the wrapper classes exchange with nortavio-c-api, with the array
 * and string sizes both sides share. Every record is sequential with natural alignment: bool is a
 * 4-byte BOOL, UIntPtr is size_t, enums are 32-bit. stubs/nortavio-c-api/include/nortavio_records.h
 * mirrors this file field by field.
 */
using System;
using System.Runtime.InteropServices;
using static NORTAVIO.NativeRecordSizes;

namespace NORTAVIO
{
    /// <summary>
    /// Fixed lengths of the inline arrays and strings; the C header defines the same names.
    /// </summary>
    internal static class NativeRecordSizes
    {
        /// <summary>
        /// Attribute arguments such as SizeConst accept only compile-time constants, so these stay
        /// const and are imported unqualified through using static. Every ByValTStr field sized by
        /// this constant holds at most 255 characters plus the terminating NUL. The marshaler
        /// truncates longer managed strings when it copies them into native memory.
        /// </summary>
        internal const int NORTAVIO_STRING_LEN = 256;
        /// <summary>
        /// Used only by the report strings of the two WithReport records, which can therefore carry
        /// 8191 characters plus NUL. Because 8192 is a multiple of 8, the record that follows each
        /// report begins at offset 8192 with no padding.
        /// </summary>
        internal const int NORTAVIO_REPORT_LEN = 8192;
        /// <summary>
        /// Byte capacity of m_idd in both TagItem and the ISO 15693 system-info record, so the
        /// m_iddSize paired with it cannot describe more than 64 bytes.
        /// </summary>
        internal const int NORTAVIO_IDD_LEN = 64;
        /// <summary>
        /// Entry count of TagItem.m_rssiValues. Each RssiItem takes 8 bytes (a byte, three padding
        /// bytes, an int), so the inline array takes 64 bytes.
        /// </summary>
        internal const int NORTAVIO_RSSI_LEN = 8;
        /// <summary>
        /// Length of every inline MAC byte array: MacAddress, the BRM MAC sector and the Bluetooth
        /// connection info all use it.
        /// </summary>
        internal const int NORTAVIO_MAC_LEN = 6;
        /// <summary>
        /// Byte capacity of the BRM data-blocks sector. With 4-byte blocks that is room for 256
        /// blocks; with 32-byte blocks, 32.
        /// </summary>
        internal const int NORTAVIO_BLOCKS_LEN = 1024;
        /// <summary>
        /// Shared by many reader-info and system-info byte arrays. Changing it moves the offset of
        /// every later field in ReaderInfo, so the C header must change in step or every following
        /// field is read from the wrong place.
        /// </summary>
        internal const int NORTAVIO_INFO_DATA_LEN = 64;
        /// <summary>
        /// Entry count of the peripheral address table. Each entry is two bytes, so the table takes
        /// 32 bytes.
        /// </summary>
        internal const int NORTAVIO_PERIPH_ADDR_LEN = 16;
        /// <summary>
        /// Byte length of each error, alert, warning and supports array in the three diagnostic
        /// sectors.
        /// </summary>
        internal const int NORTAVIO_DIAG_FLAGS_LEN = 8;
        /// <summary>
        /// Antenna-state entries per diagnostic event. Each entry is 8 bytes, so the array takes
        /// 256 bytes.
        /// </summary>
        internal const int NORTAVIO_DIAG_HF_STATE_LEN = 32;
        internal const int NORTAVIO_NXP_FEATURE_FLAGS_LEN = 4;
        /// <summary>
        /// Number of int entries in InventoryParam.m_trList, giving an 8-byte inline array.
        /// </summary>
        internal const int NORTAVIO_TR_LIST_LEN = 2;
        /// <summary>
        /// The key lengths below size the inline key arrays. Where a record also has m_keyLen, only
        /// lengths up to this array size fit.
        /// </summary>
        internal const int NORTAVIO_KEY_AES_LEN = 32;
        internal const int NORTAVIO_KEY_EPC_LEN = 4;
        internal const int NORTAVIO_KEY_MIFARE_CLASSIC_LEN = 6;
        internal const int NORTAVIO_KEY_MIFARE_DESFIRE_LEN = 24;
    }

    /// <summary>
    /// Cdecl must match the calling convention of the native function-pointer type. While native
    /// code may still call the pointer, the managed delegate instance must stay reachable, because
    /// a marshaled function pointer does not keep its delegate alive.
    /// </summary>
    [UnmanagedFunctionPointer(CallingConvention.Cdecl)]
    internal delegate void NortavioListenerCallback(IntPtr any);

    /// <summary>
    /// The three listener records share one shape: a callback marshaled as a function pointer,
    /// followed by an opaque pointer. Each record is two pointers, 16 bytes on 64-bit and 8 on
    /// 32-bit.
    /// </summary>
    [StructLayout(LayoutKind.Sequential, CharSet = CharSet.Ansi)]
    internal struct Native_NORTAVIO_IReaderListener
    {
        /// <summary>
        /// A null delegate here marshals as a null function pointer.
        /// </summary>
        internal NortavioListenerCallback onNewRequest;
        internal IntPtr any;
    }

    [StructLayout(LayoutKind.Sequential, CharSet = CharSet.Ansi)]
    internal struct Native_NORTAVIO_IBluetoothLeListener
    {
        internal NortavioListenerCallback onBluetoothLeEvent;
        internal IntPtr any;
    }

    [StructLayout(LayoutKind.Sequential, CharSet = CharSet.Ansi)]
    internal struct Native_NORTAVIO_IUsbListener
    {
        internal NortavioListenerCallback onUsbEvent;
        internal IntPtr any;
    }

    /// <summary>
    /// Seven ints with no padding, 28 bytes. It is embedded in HeartBeat, InputEventItem, BrmItem
    /// and DiagEventItem, so any change here shifts fields in all four.
    /// </summary>
    [StructLayout(LayoutKind.Sequential, CharSet = CharSet.Ansi)]
    internal struct Native_NORTAVIO_DateTime
    {
        internal int m_year;
        internal int m_month;
        internal int m_day;
        internal int m_hour;
        internal int m_minute;
        internal int m_second;
        internal int m_milliSecond;
    }

    /// <summary>
    /// Offsets: m_logToQueue 0, m_logToFile 4, m_logToUdpAddr 260, m_logToUdpPort 516,
    /// m_logToAndroidLogCat 520, for 524 bytes in all.
    /// </summary>
    [StructLayout(LayoutKind.Sequential, CharSet = CharSet.Ansi)]
    internal struct Native_NORTAVIO_AppLoggingParam
    {
        internal bool m_logToQueue;
        /// <summary>
        /// With CharSet.Ansi, ByValTStr strings are converted through the ANSI code page, so
        /// characters that code page cannot represent do not arrive unchanged. The same holds for
        /// every inline string in this file.
        /// </summary>
        [MarshalAs(UnmanagedType.ByValTStr, SizeConst = NORTAVIO_STRING_LEN)]
        internal string m_logToFile;
        [MarshalAs(UnmanagedType.ByValTStr, SizeConst = NORTAVIO_STRING_LEN)]
        internal string m_logToUdpAddr;
        internal int m_logToUdpPort;
        internal bool m_logToAndroidLogCat;
    }

    /// <summary>
    /// m_state: 1 new reader, 2 reader gone, 0 cleared.
    /// </summary>
    [StructLayout(LayoutKind.Sequential, CharSet = CharSet.Ansi)]
    internal struct Native_NORTAVIO_BluetoothLeScanInfo
    {
        /// <summary>
        /// Offsets: m_deviceId 4, m_macAddress 8, m_localName 264, m_state 520, for 524 bytes in
        /// all.
        /// </summary>
        internal uint m_readerType;
        internal uint m_deviceId;
        [MarshalAs(UnmanagedType.ByValTStr, SizeConst = NORTAVIO_STRING_LEN)]
        internal string m_macAddress;
        [MarshalAs(UnmanagedType.ByValTStr, SizeConst = NORTAVIO_STRING_LEN)]
        internal string m_localName;
        internal int m_state;
    }

    /// <summary>
    /// m_state: 1 new reader, 2 reader gone, 0 cleared.
    /// </summary>
    [StructLayout(LayoutKind.Sequential, CharSet = CharSet.Ansi)]
    internal struct Native_NORTAVIO_UsbScanInfo
    {
        /// <summary>
        /// Three 4-byte fields with no strings, so the record is 12 bytes.
        /// </summary>
        internal uint m_readerType;
        internal uint m_deviceId;
        internal int m_state;
    }

    [StructLayout(LayoutKind.Sequential, CharSet = CharSet.Ansi)]
    internal struct Native_NORTAVIO_Connector
    {
        /// <summary>
        /// Every field is either 4 bytes or a 256-byte string, so there is no padding. Offsets:
        /// m_comPort 4, m_comFrame 260, m_comBaudrate 516, m_usbDeviceId 528, m_tcpIpAddress 532,
        /// m_tcpPort 788, m_tlsPskIdentity 796, m_bluetoothLeMacAddress 1052,
        /// m_bluetoothSppMacAddress 1308, m_bluetoothSppSecure 1564, m_username 1568, m_password
        /// 1824, m_readerInfoPolicy 2088, for 2092 bytes in all.
        /// </summary>
        internal int m_connectType;
        [MarshalAs(UnmanagedType.ByValTStr, SizeConst = NORTAVIO_STRING_LEN)]
        internal string m_comPort;
        [MarshalAs(UnmanagedType.ByValTStr, SizeConst = NORTAVIO_STRING_LEN)]
        internal string m_comFrame;
        internal int m_comBaudrate;
        internal int m_comBusAddress;
        internal uint m_usbUseFlags;
        internal uint m_usbDeviceId;
        [MarshalAs(UnmanagedType.ByValTStr, SizeConst = NORTAVIO_STRING_LEN)]
        internal string m_tcpIpAddress;
        internal int m_tcpPort;
        internal int m_tcpConnectTimeout;
        [MarshalAs(UnmanagedType.ByValTStr, SizeConst = NORTAVIO_STRING_LEN)]
        internal string m_tlsPskIdentity;
        [MarshalAs(UnmanagedType.ByValTStr, SizeConst = NORTAVIO_STRING_LEN)]
        internal string m_bluetoothLeMacAddress;
        [MarshalAs(UnmanagedType.ByValTStr, SizeConst = NORTAVIO_STRING_LEN)]
        internal string m_bluetoothSppMacAddress;
        internal bool m_bluetoothSppSecure;
        [MarshalAs(UnmanagedType.ByValTStr, SizeConst = NORTAVIO_STRING_LEN)]
        internal string m_username;
        [MarshalAs(UnmanagedType.ByValTStr, SizeConst = NORTAVIO_STRING_LEN)]
        internal string m_password;
        internal int m_postConnectDelay;
        internal int m_receiveTimeout;
        internal ReaderInfoPolicy m_readerInfoPolicy;
    }

    /// <summary>
    /// Offsets: m_comPort 0, m_busAddress 256, m_mode 260, m_delay 264, m_readerInfoPolicy 268, for
    /// 272 bytes in all.
    /// </summary>
    [StructLayout(LayoutKind.Sequential, CharSet = CharSet.Ansi)]
    internal struct Native_NORTAVIO_DetectorSerial
    {
        [MarshalAs(UnmanagedType.ByValTStr, SizeConst = NORTAVIO_STRING_LEN)]
        internal string m_comPort;
        internal int m_busAddress;
        internal int m_mode;
        internal int m_delay;
        internal ReaderInfoPolicy m_readerInfoPolicy;
    }

    [StructLayout(LayoutKind.Sequential, CharSet = CharSet.Ansi)]
    internal struct Native_NORTAVIO_ListenerParam
    {
        /// <summary>
        /// Offsets: m_tcpIpAddress 4, m_tcpPort 260, m_isTcpKeepAlive 264, m_tcpKeepIdle 268,
        /// m_tcpKeepCount 272, m_tcpKeepInterval 276, m_tlsPskIdentity 280, for 536 bytes in all.
        /// </summary>
        internal int m_listenType;
        [MarshalAs(UnmanagedType.ByValTStr, SizeConst = NORTAVIO_STRING_LEN)]
        internal string m_tcpIpAddress;
        internal int m_tcpPort;
        internal bool m_isTcpKeepAlive;
        internal int m_tcpKeepIdle;
        internal int m_tcpKeepCount;
        internal int m_tcpKeepInterval;
        [MarshalAs(UnmanagedType.ByValTStr, SizeConst = NORTAVIO_STRING_LEN)]
        internal string m_tlsPskIdentity;
    }

    /// <summary>
    /// Three 256-byte strings back to back, 768 bytes. A program name, version or comment of 256 or
    /// more characters is truncated.
    /// </summary>
    [StructLayout(LayoutKind.Sequential, CharSet = CharSet.Ansi)]
    internal struct Native_NORTAVIO_CustomXmlData
    {
        [MarshalAs(UnmanagedType.ByValTStr, SizeConst = NORTAVIO_STRING_LEN)]
        internal string m_programName;
        [MarshalAs(UnmanagedType.ByValTStr, SizeConst = NORTAVIO_STRING_LEN)]
        internal string m_programVersion;
        [MarshalAs(UnmanagedType.ByValTStr, SizeConst = NORTAVIO_STRING_LEN)]
        internal string m_comment;
    }

    [StructLayout(LayoutKind.Sequential, CharSet = CharSet.Ansi)]
    internal struct Native_NORTAVIO_User
    {
        /// <summary>
        /// The two strings fill bytes 0 to 511, with m_permissionFlags at 512 and m_authentLevel at
        /// 516, for 520 bytes in all.
        /// </summary>
        [MarshalAs(UnmanagedType.ByValTStr, SizeConst = NORTAVIO_STRING_LEN)]
        internal string m_username;
        [MarshalAs(UnmanagedType.ByValTStr, SizeConst = NORTAVIO_STRING_LEN)]
        internal string m_password;
        internal uint m_permissionFlags;
        internal int m_authentLevel;
    }

    [StructLayout(LayoutKind.Sequential, CharSet = CharSet.Ansi)]
    internal struct Native_NORTAVIO_ConfigId
    {
        /// <summary>
        /// A single uint wrapped in its own record, 4 bytes with 4-byte alignment. It is embedded
        /// as the last field of ReaderInfo_RfcFw.
        /// </summary>
        internal uint m_id;
    }

    [StructLayout(LayoutKind.Sequential, CharSet = CharSet.Ansi)]
    internal struct Native_NORTAVIO_ConfigParamInfo
    {
        /// <summary>
        /// All five fields are size_t, so the record is 20 bytes on 32-bit and 40 on 64-bit. On
        /// 32-bit, building a UIntPtr from a ulong above uint.MaxValue throws OverflowException.
        /// </summary>
        internal UIntPtr m_page;
        internal UIntPtr m_startByte;
        internal UIntPtr m_byteLength;
        internal UIntPtr m_startBit;
        internal UIntPtr m_bitLength;
    }

    [StructLayout(LayoutKind.Sequential, CharSet = CharSet.Ansi)]
    internal struct Native_NORTAVIO_BufferInfo
    {
        /// <summary>
        /// Three size_t fields: 12 bytes on 32-bit, 24 on 64-bit.
        /// </summary>
        internal UIntPtr m_maxTags;
        internal UIntPtr m_firstTag;
        internal UIntPtr m_numTags;
    }

    [StructLayout(LayoutKind.Sequential, CharSet = CharSet.Ansi)]
    internal struct Native_NORTAVIO_BrmLayout
    {
        /// <summary>
        /// Three bytes with 1-byte alignment, so the record is exactly 3 bytes with no padding.
        /// </summary>
        internal byte m_trData1;
        internal byte m_trData2;
        internal byte m_trData3;
    }

    [StructLayout(LayoutKind.Sequential, CharSet = CharSet.Ansi)]
    internal struct Native_NORTAVIO_NoiseLevel
    {
        /// <summary>
        /// Three uints, 12 bytes.
        /// </summary>
        internal uint m_minNoiseLevel;
        internal uint m_avgNoiseLevel;
        internal uint m_maxNoiseLevel;
    }

    [StructLayout(LayoutKind.Sequential, CharSet = CharSet.Ansi)]
    internal struct Native_NORTAVIO_HeartBeat
    {
        /// <summary>
        /// The only field, so HeartBeat has exactly the 28-byte DateTime layout.
        /// </summary>
        internal Native_NORTAVIO_DateTime m_dateTime;
    }

    [StructLayout(LayoutKind.Sequential, CharSet = CharSet.Ansi)]
    internal struct Native_NORTAVIO_InputEventItem
    {
        /// <summary>
        /// m_dateTime fills bytes 0 to 27, m_previousInput sits at 28 and m_currentInput at 32, for
        /// 36 bytes in all.
        /// </summary>
        internal Native_NORTAVIO_DateTime m_dateTime;
        internal uint m_previousInput;
        internal uint m_currentInput;
    }

    [StructLayout(LayoutKind.Sequential, CharSet = CharSet.Ansi)]
    internal struct Native_NORTAVIO_OutputSetting
    {
        /// <summary>
        /// The three bytes sit at offsets 0, 1 and 2. One padding byte follows so that m_holdTime
        /// starts at 4, making the record 8 bytes.
        /// </summary>
        internal byte m_number;
        internal byte m_mode;
        internal byte m_frequency;
        internal uint m_holdTime;
    }

    [StructLayout(LayoutKind.Sequential, CharSet = CharSet.Ansi)]
    internal struct Native_NORTAVIO_InventoryParam
    {
        /// <summary>
        /// On 64-bit: m_auto 0, m_mode 4, m_antennas 5, m_responseTime 8, m_trListSize 16 (after 4
        /// padding bytes), m_trList 24 to 31, for 32 bytes in all. On 32-bit, m_trListSize is at 12
        /// and m_trList at 16, for 24 bytes.
        /// </summary>
        internal bool m_auto;
        internal byte m_mode;
        internal byte m_antennas;
        internal int m_responseTime;
        internal UIntPtr m_trListSize;
        /// <summary>
        /// For this and every ByValArray field, a managed array with fewer elements than SizeConst
        /// makes marshaling into native memory throw. Marshaling back creates an array of exactly
        /// SizeConst elements.
        /// </summary>
        [MarshalAs(UnmanagedType.ByValArray, SizeConst = NORTAVIO_TR_LIST_LEN)]
        internal int[] m_trList;
    }

    [StructLayout(LayoutKind.Sequential, CharSet = CharSet.Ansi)]
    internal struct Native_NORTAVIO_KeyAes
    {
        /// <summary>
        /// On 64-bit, m_key fills bytes 0 to 31, m_keyLen sits at 32 and m_type at 40, and the
        /// record pads to 48 bytes. On 32-bit the offsets are 32 and 36, for 40 bytes.
        /// </summary>
        [MarshalAs(UnmanagedType.ByValArray, SizeConst = NORTAVIO_KEY_AES_LEN)]
        internal byte[] m_key;
        internal UIntPtr m_keyLen;
        internal KeyAes.AesKeyType m_type;
    }

    [StructLayout(LayoutKind.Sequential, CharSet = CharSet.Ansi)]
    internal struct Native_NORTAVIO_KeyEpc
    {
        /// <summary>
        /// Four bytes with 1-byte alignment, so the record is 4 bytes.
        /// </summary>
        [MarshalAs(UnmanagedType.ByValArray, SizeConst = NORTAVIO_KEY_EPC_LEN)]
        internal byte[] m_key;
    }

    [StructLayout(LayoutKind.Sequential, CharSet = CharSet.Ansi)]
    internal struct Native_NORTAVIO_KeyMifareClassic
    {
        /// <summary>
        /// The six key bytes are followed by 2 padding bytes, so m_type starts at 8 and the record
        /// is 12 bytes.
        /// </summary>
        [MarshalAs(UnmanagedType.ByValArray, SizeConst = NORTAVIO_KEY_MIFARE_CLASSIC_LEN)]
        internal byte[] m_key;
        internal KeyMifareClassic.KeyType m_type;
    }

    [StructLayout(LayoutKind.Sequential, CharSet = CharSet.Ansi)]
    internal struct Native_NORTAVIO_KeyMifareDesfire
    {
        /// <summary>
        /// On 64-bit, m_keyLen sits at 24 and m_authMode at 32, for 40 bytes. On 32-bit they sit at
        /// 24 and 28, for 32 bytes.
        /// </summary>
        [MarshalAs(UnmanagedType.ByValArray, SizeConst = NORTAVIO_KEY_MIFARE_DESFIRE_LEN)]
        internal byte[] m_key;
        internal UIntPtr m_keyLen;
        internal KeyMifareDesfire.AuthenticationMode m_authMode;
    }

    [StructLayout(LayoutKind.Sequential, CharSet = CharSet.Ansi)]
    internal struct Native_NORTAVIO_MacAddress
    {
        /// <summary>
        /// Six bytes with 1-byte alignment, so no padding is added inside the record itself.
        /// </summary>
        [MarshalAs(UnmanagedType.ByValArray, SizeConst = NORTAVIO_MAC_LEN)]
        internal byte[] m_array;
    }

    [StructLayout(LayoutKind.Sequential, CharSet = CharSet.Ansi)]
    internal struct Native_NORTAVIO_RssiItem
    {
        /// <summary>
        /// Three padding bytes separate m_antennaNo from m_rssi at offset 4, making each entry 8
        /// bytes.
        /// </summary>
        internal byte m_antennaNo;
        internal int m_rssi;
    }

    /// <summary>
    /// One tag: m_iddSize bytes of m_idd and m_rssiValuesSize entries of m_rssiValues are used.
    /// </summary>
    [StructLayout(LayoutKind.Sequential, CharSet = CharSet.Ansi)]
    internal struct Native_NORTAVIO_TagItem
    {
        /// <summary>
        /// On 64-bit: m_iddSize 8, m_idd 16 to 79, m_rssiValuesSize 80, m_rssiValues 88 to 151, for
        /// 152 bytes in all. On 32-bit: m_iddSize 8, m_idd 12 to 75, m_rssiValuesSize 76,
        /// m_rssiValues 80 to 143, for 144 bytes.
        /// </summary>
        internal uint m_tagHandlerType;
        internal int m_transponderType;
        internal UIntPtr m_iddSize;
        [MarshalAs(UnmanagedType.ByValArray, SizeConst = NORTAVIO_IDD_LEN)]
        internal byte[] m_idd;
        internal UIntPtr m_rssiValuesSize;
        [MarshalAs(UnmanagedType.ByValArray, SizeConst = NORTAVIO_RSSI_LEN)]
        internal Native_NORTAVIO_RssiItem[] m_rssiValues;
    }

    [StructLayout(LayoutKind.Sequential, CharSet = CharSet.Ansi)]
    internal struct Native_NORTAVIO_BrmItem_SectorDataBlocks
    {
        /// <summary>
        /// Three size_t fields followed by the 1024-byte buffer: 1048 bytes on 64-bit and 1036 on
        /// 32-bit.
        /// </summary>
        internal UIntPtr m_blockSize;
        internal UIntPtr m_blockCount;
        internal UIntPtr m_blocksSize;
        [MarshalAs(UnmanagedType.ByValArray, SizeConst = NORTAVIO_BLOCKS_LEN)]
        internal byte[] m_blocks;
    }

    [StructLayout(LayoutKind.Sequential, CharSet = CharSet.Ansi)]
    internal struct Native_NORTAVIO_BrmItem_SectorAntennas
    {
        /// <summary>
        /// On 64-bit, 4 padding bytes put m_tagCount at 8, with m_rssiMax at 16 and m_rssiAvg at
        /// 20, for 24 bytes. On 32-bit the record is 16 bytes.
        /// </summary>
        internal uint m_antennas;
        internal UIntPtr m_tagCount;
        internal int m_rssiMax;
        internal int m_rssiAvg;
    }

    [StructLayout(LayoutKind.Sequential, CharSet = CharSet.Ansi)]
    internal struct Native_NORTAVIO_BrmItem_SectorInput
    {
        /// <summary>
        /// Two 4-byte fields, 8 bytes.
        /// </summary>
        internal uint m_input;
        internal int m_state;
    }

    [StructLayout(LayoutKind.Sequential, CharSet = CharSet.Ansi)]
    internal struct Native_NORTAVIO_BrmItem_SectorMac
    {
        [MarshalAs(UnmanagedType.ByValArray, SizeConst = NORTAVIO_MAC_LEN)]
        internal byte[] m_macAddress;
    }

    [StructLayout(LayoutKind.Sequential, CharSet = CharSet.Ansi)]
    internal struct Native_NORTAVIO_BrmItem_SectorScannerId
    {
        /// <summary>
        /// A 4-byte int followed by a 256-byte string, 260 bytes.
        /// </summary>
        internal int m_type;
        [MarshalAs(UnmanagedType.ByValTStr, SizeConst = NORTAVIO_STRING_LEN)]
        internal string m_scannerId;
    }

    [StructLayout(LayoutKind.Sequential, CharSet = CharSet.Ansi)]
    internal struct Native_NORTAVIO_BrmItem_SectorDirection
    {
        internal int m_direction;
    }

    [StructLayout(LayoutKind.Sequential, CharSet = CharSet.Ansi)]
    internal struct Native_NORTAVIO_BrmItem
    {
        /// <summary>
        /// Every sector is laid out inline whether or not it holds data. Each record therefore pays
        /// for the 1024-byte block buffer and the 256-byte scanner id, and each sector's offset
        /// depends on the sizes of all sectors before it.
        /// </summary>
        internal Native_NORTAVIO_TagItem m_tag;
        internal Native_NORTAVIO_BrmItem_SectorDataBlocks m_dataBlocks;
        internal Native_NORTAVIO_DateTime m_dateTime;
        internal Native_NORTAVIO_BrmItem_SectorAntennas m_antennas;
        internal Native_NORTAVIO_BrmItem_SectorInput m_input;
        internal Native_NORTAVIO_BrmItem_SectorMac m_mac;
        internal Native_NORTAVIO_BrmItem_SectorScannerId m_scannerId;
        internal Native_NORTAVIO_BrmItem_SectorDirection m_direction;
    }

    [StructLayout(LayoutKind.Sequential, CharSet = CharSet.Ansi)]
    internal struct Native_NORTAVIO_FlagState
    {
        /// <summary>
        /// Two 4-byte BOOLs, 8 bytes in all. Any nonzero value from native code reads as true.
        /// </summary>
        internal bool m_isSupportedByReader;
        internal bool m_isOn;
    }

    [StructLayout(LayoutKind.Sequential, CharSet = CharSet.Ansi)]
    internal struct Native_NORTAVIO_DiagEventItem_AntennaState
    {
        /// <summary>
        /// A uint and an int, 8 bytes per entry.
        /// </summary>
        internal uint m_address;
        internal int m_state;
    }

    [StructLayout(LayoutKind.Sequential, CharSet = CharSet.Ansi)]
    internal struct Native_NORTAVIO_DiagEventItem_SectorError
    {
        /// <summary>
        /// On 64-bit: m_errorsSize 0, m_errors 8, m_supportsSize 16, m_supports 24, for 32 bytes in
        /// all. On 32-bit the offsets are 0, 4, 12 and 16, for 24 bytes. The alert and warning
        /// sectors have the same layout under other names.
        /// </summary>
        internal UIntPtr m_errorsSize;
        [MarshalAs(UnmanagedType.ByValArray, SizeConst = NORTAVIO_DIAG_FLAGS_LEN)]
        internal byte[] m_errors;
        internal UIntPtr m_supportsSize;
        [MarshalAs(UnmanagedType.ByValArray, SizeConst = NORTAVIO_DIAG_FLAGS_LEN)]
        internal byte[] m_supports;
    }

    [StructLayout(LayoutKind.Sequential, CharSet = CharSet.Ansi)]
    internal struct Native_NORTAVIO_DiagEventItem_SectorAlert
    {
        internal UIntPtr m_alertsSize;
        [MarshalAs(UnmanagedType.ByValArray, SizeConst = NORTAVIO_DIAG_FLAGS_LEN)]
        internal byte[] m_alerts;
        internal UIntPtr m_supportsSize;
        [MarshalAs(UnmanagedType.ByValArray, SizeConst = NORTAVIO_DIAG_FLAGS_LEN)]
        internal byte[] m_supports;
    }

    [StructLayout(LayoutKind.Sequential, CharSet = CharSet.Ansi)]
    internal struct Native_NORTAVIO_DiagEventItem_SectorWarning
    {
        internal UIntPtr m_warningsSize;
        [MarshalAs(UnmanagedType.ByValArray, SizeConst = NORTAVIO_DIAG_FLAGS_LEN)]
        internal byte[] m_warnings;
        internal UIntPtr m_supportsSize;
        [MarshalAs(UnmanagedType.ByValArray, SizeConst = NORTAVIO_DIAG_FLAGS_LEN)]
        internal byte[] m_supports;
    }

    [StructLayout(LayoutKind.Sequential, CharSet = CharSet.Ansi)]
    internal struct Native_NORTAVIO_DiagEventItem
    {
        /// <summary>
        /// On 64-bit: m_dateTime 0 to 27, 4 padding bytes, m_hfStateSize 32, m_hfState 40 to 295,
        /// m_error 296, m_alert 328, m_warning 360, for 392 bytes in all. On 32-bit: m_hfStateSize
        /// 28, m_hfState 32, m_error 288, and 360 bytes in all.
        /// </summary>
        internal Native_NORTAVIO_DateTime m_dateTime;
        internal UIntPtr m_hfStateSize;
        [MarshalAs(UnmanagedType.ByValArray, SizeConst = NORTAVIO_DIAG_HF_STATE_LEN)]
        internal Native_NORTAVIO_DiagEventItem_AntennaState[] m_hfState;
        internal Native_NORTAVIO_DiagEventItem_SectorError m_error;
        internal Native_NORTAVIO_DiagEventItem_SectorAlert m_alert;
        internal Native_NORTAVIO_DiagEventItem_SectorWarning m_warning;
    }

    [StructLayout(LayoutKind.Sequential, CharSet = CharSet.Ansi)]
    internal struct Native_NORTAVIO_ReaderDiag
    {
        /// <summary>
        /// The three sectors without a timestamp or antenna states: 96 bytes on 64-bit and 72 on
        /// 32-bit.
        /// </summary>
        internal Native_NORTAVIO_DiagEventItem_SectorError m_error;
        internal Native_NORTAVIO_DiagEventItem_SectorAlert m_alert;
        internal Native_NORTAVIO_DiagEventItem_SectorWarning m_warning;
    }

    [StructLayout(LayoutKind.Sequential, CharSet = CharSet.Ansi)]
    internal struct Native_NORTAVIO_ReaderDiagWithReport
    {
        /// <summary>
        /// The report fills the first 8192 bytes, so readerDiag begins at offset 8192.
        /// </summary>
        [MarshalAs(UnmanagedType.ByValTStr, SizeConst = NORTAVIO_REPORT_LEN)]
        internal string report;
        internal Native_NORTAVIO_ReaderDiag readerDiag;
    }

    [StructLayout(LayoutKind.Sequential, CharSet = CharSet.Ansi)]
    internal struct Native_NORTAVIO_TagHandler_ThIso14443_4_Iso14443_4_TransponderInfo
    {
        /// <summary>
        /// Six single bytes with 1-byte alignment, 6 bytes in all.
        /// </summary>
        internal byte m_fsci;
        internal byte m_fwi;
        internal byte m_dsi;
        internal byte m_dri;
        internal byte m_nadSupport;
        internal byte m_cidSupport;
    }

    [StructLayout(LayoutKind.Sequential, CharSet = CharSet.Ansi)]
    internal struct Native_NORTAVIO_TagHandler_ThIso15693_SystemInfo
    {
        /// <summary>
        /// On 64-bit: four bytes at 0 to 3, m_blockSize 8, m_blockCount 16, m_iddSize 24, m_idd 32,
        /// m_commandListSize 96, m_commandList 104, m_cryptoSuiteIdsSize 168, m_cryptoSuiteIds 176,
        /// for 240 bytes in all. On 32-bit the total is 216 bytes.
        /// </summary>
        internal byte m_infoFlags;
        internal byte m_dsfId;
        internal byte m_afi;
        internal byte m_icReference;
        internal UIntPtr m_blockSize;
        internal UIntPtr m_blockCount;
        internal UIntPtr m_iddSize;
        [MarshalAs(UnmanagedType.ByValArray, SizeConst = NORTAVIO_IDD_LEN)]
        internal byte[] m_idd;
        internal UIntPtr m_commandListSize;
        [MarshalAs(UnmanagedType.ByValArray, SizeConst = NORTAVIO_INFO_DATA_LEN)]
        internal byte[] m_commandList;
        internal UIntPtr m_cryptoSuiteIdsSize;
        [MarshalAs(UnmanagedType.ByValArray, SizeConst = NORTAVIO_INFO_DATA_LEN)]
        internal byte[] m_cryptoSuiteIds;
    }

    /// <summary>
    /// m_featureFlags: one feature flag byte per entry, m_featureFlagsSize of them used.
    /// </summary>
    [StructLayout(LayoutKind.Sequential, CharSet = CharSet.Ansi)]
    internal struct Native_NORTAVIO_TagHandler_ThIso15693_NXP_SystemInfo
    {
        /// <summary>
        /// On 64-bit: m_protectionPointerConditions 8, m_lockBits 9, m_featureFlagsSize 16,
        /// m_featureFlags 24 to 27, padded to 32 bytes. On 32-bit the offsets are 4, 5, 8 and 12,
        /// for 16 bytes.
        /// </summary>
        internal UIntPtr m_protectionPointerAddress;
        internal byte m_protectionPointerConditions;
        internal byte m_lockBits;
        internal UIntPtr m_featureFlagsSize;
        [MarshalAs(UnmanagedType.ByValArray, SizeConst = NORTAVIO_NXP_FEATURE_FLAGS_LEN)]
        internal byte[] m_featureFlags;
    }

    [StructLayout(LayoutKind.Sequential, CharSet = CharSet.Ansi)]
    internal struct Native_NORTAVIO_ReaderInfo_RfcFw
    {
        /// <summary>
        /// On 64-bit: the five bytes occupy offsets 4 to 8, m_trType 10, m_rxBufferSize 16,
        /// m_txBufferSize 24, m_uhfTrType 32, the three bytes 34 to 36, m_configId 40, padded to 48
        /// bytes. On 32-bit: m_rxBufferSize 12, m_txBufferSize 16, m_uhfTrType 20, m_configId 28,
        /// for 32 bytes.
        /// </summary>
        internal bool m_isValid;
        internal byte m_majVer;
        internal byte m_minVer;
        internal byte m_devVer;
        internal byte m_hwType;
        internal byte m_swType;
        internal UInt16 m_trType;
        internal UIntPtr m_rxBufferSize;
        internal UIntPtr m_txBufferSize;
        internal UInt16 m_uhfTrType;
        internal byte m_readerRevision;
        internal byte m_readerAssembly;
        internal byte m_frameSupport;
        internal Native_NORTAVIO_ConfigId m_configId;
    }

    [StructLayout(LayoutKind.Sequential, CharSet = CharSet.Ansi)]
    internal struct Native_NORTAVIO_ReaderInfo_AccFw
    {
        /// <summary>
        /// A 4-byte BOOL followed by seven bytes, 11 bytes padded to 12.
        /// </summary>
        internal bool m_isValid;
        internal byte m_majVer;
        internal byte m_minVer;
        internal byte m_devVer;
        internal byte m_hwType;
        internal byte m_embAppMajVer;
        internal byte m_embAppMinVer;
        internal byte m_embAppDevVer;
    }

    [StructLayout(LayoutKind.Sequential, CharSet = CharSet.Ansi)]
    internal struct Native_NORTAVIO_ReaderInfo_UsbFw
    {
        /// <summary>
        /// A BOOL and four bytes, 8 bytes in all.
        /// </summary>
        internal bool m_isValid;
        internal byte m_majVer;
        internal byte m_minVer;
        internal byte m_devVer;
        internal byte m_hwType;
    }

    [StructLayout(LayoutKind.Sequential, CharSet = CharSet.Ansi)]
    internal struct Native_NORTAVIO_ReaderInfo_RfDecoder
    {
        /// <summary>
        /// On 64-bit: m_dataSize 8, m_data 16 to 79, for 80 bytes. On 32-bit: m_dataSize 4 and 72
        /// bytes. FwFunction, WifiFw, Bluetooth, CprTrDriver and SamInfo have this same shape.
        /// </summary>
        internal bool m_isValid;
        internal UIntPtr m_dataSize;
        [MarshalAs(UnmanagedType.ByValArray, SizeConst = NORTAVIO_INFO_DATA_LEN)]
        internal byte[] m_data;
    }

    [StructLayout(LayoutKind.Sequential, CharSet = CharSet.Ansi)]
    internal struct Native_NORTAVIO_ReaderInfo_FwFunction
    {
        internal bool m_isValid;
        internal UIntPtr m_dataSize;
        [MarshalAs(UnmanagedType.ByValArray, SizeConst = NORTAVIO_INFO_DATA_LEN)]
        internal byte[] m_data;
    }

    [StructLayout(LayoutKind.Sequential, CharSet = CharSet.Ansi)]
    internal struct Native_NORTAVIO_ReaderInfo_BootFw
    {
        /// <summary>
        /// A BOOL and three bytes, padded to 8 bytes.
        /// </summary>
        internal bool m_isValid;
        internal byte m_majVer;
        internal byte m_minVer;
        internal byte m_devVer;
    }

    [StructLayout(LayoutKind.Sequential, CharSet = CharSet.Ansi)]
    internal struct Native_NORTAVIO_ReaderInfo_KeyboardFw
    {
        /// <summary>
        /// m_status 4, m_majVer 6, m_minVer 7, m_hwVer 8, for 12 bytes with no padding.
        /// </summary>
        internal bool m_isValid;
        internal UInt16 m_status;
        internal byte m_majVer;
        internal byte m_minVer;
        internal uint m_hwVer;
    }

    [StructLayout(LayoutKind.Sequential, CharSet = CharSet.Ansi)]
    internal struct Native_NORTAVIO_ReaderInfo_CprioFw
    {
        /// <summary>
        /// A BOOL followed by seven bytes, padded to 12 bytes.
        /// </summary>
        internal bool m_isValid;
        internal byte m_majVer;
        internal byte m_minVer;
        internal byte m_hwVer;
        internal byte m_noOfInputs;
        internal byte m_noOfOutputs;
        internal byte m_noOfRelays;
        internal byte m_noOfSignalers;
    }

    [StructLayout(LayoutKind.Sequential, CharSet = CharSet.Ansi)]
    internal struct Native_NORTAVIO_ReaderInfo_CprTrDriver
    {
        internal bool m_isValid;
        internal UIntPtr m_supportedTagDriverSize;
        [MarshalAs(UnmanagedType.ByValArray, SizeConst = NORTAVIO_INFO_DATA_LEN)]
        internal byte[] m_supportedTagDriver;
    }

    [StructLayout(LayoutKind.Sequential, CharSet = CharSet.Ansi)]
    internal struct Native_NORTAVIO_ReaderInfo_WifiFw
    {
        internal bool m_isValid;
        internal UIntPtr m_dataSize;
        [MarshalAs(UnmanagedType.ByValArray, SizeConst = NORTAVIO_INFO_DATA_LEN)]
        internal byte[] m_data;
    }

    [StructLayout(LayoutKind.Sequential, CharSet = CharSet.Ansi)]
    internal struct Native_NORTAVIO_ReaderInfo_Bluetooth
    {
        internal bool m_isValid;
        internal UIntPtr m_dataSize;
        [MarshalAs(UnmanagedType.ByValArray, SizeConst = NORTAVIO_INFO_DATA_LEN)]
        internal byte[] m_data;
    }

    [StructLayout(LayoutKind.Sequential, CharSet = CharSet.Ansi)]
    internal struct Native_NORTAVIO_ReaderInfo_BarcodeFw
    {
        internal bool m_isValid;
        internal UIntPtr m_dataSize;
        [MarshalAs(UnmanagedType.ByValArray, SizeConst = NORTAVIO_INFO_DATA_LEN)]
        internal byte[] m_data;
    }

    [StructLayout(LayoutKind.Sequential, CharSet = CharSet.Ansi)]
    internal struct Native_NORTAVIO_ReaderInfo_HwInfo
    {
        /// <summary>
        /// m_hwInfo 4, m_dHw 6, m_aHw 8, the four bytes 10 to 13, padded to 16 bytes.
        /// </summary>
        internal bool m_isValid;
        internal UInt16 m_hwInfo;
        internal UInt16 m_dHw;
        internal UInt16 m_aHw;
        internal byte m_frequency;
        internal byte m_portTypes;
        internal byte m_reserved;
        internal byte m_rfcInfo;
    }

    [StructLayout(LayoutKind.Sequential, CharSet = CharSet.Ansi)]
    internal struct Native_NORTAVIO_ReaderInfo_SamInfo
    {
        internal bool m_isValid;
        internal UIntPtr m_slotInfoSize;
        [MarshalAs(UnmanagedType.ByValArray, SizeConst = NORTAVIO_INFO_DATA_LEN)]
        internal byte[] m_slotInfo;
    }

    [StructLayout(LayoutKind.Sequential, CharSet = CharSet.Ansi)]
    internal struct Native_NORTAVIO_ReaderInfo_CpuInfo
    {
        /// <summary>
        /// 1 padding byte puts m_cpuTypeId at 6, with m_revision at 8. m_flashSize sits at 16 on
        /// 64-bit (24 bytes in all) and at 12 on 32-bit (16 bytes).
        /// </summary>
        internal bool m_isValid;
        internal byte m_manufacturerId;
        internal UInt16 m_cpuTypeId;
        internal byte m_revision;
        internal UIntPtr m_flashSize;
    }

    [StructLayout(LayoutKind.Sequential, CharSet = CharSet.Ansi)]
    internal struct Native_NORTAVIO_ReaderInfo_RfStackFw
    {
        /// <summary>
        /// A BOOL and four bytes, 8 bytes in all.
        /// </summary>
        internal bool m_isValid;
        internal byte m_rfStackMajVer;
        internal byte m_rfStackMinVer;
        internal byte m_iso7816StackMajVer;
        internal byte m_iso7816StackMinVer;
    }

    [StructLayout(LayoutKind.Sequential, CharSet = CharSet.Ansi)]
    internal struct Native_NORTAVIO_ReaderInfo_IdtFw
    {
        /// <summary>
        /// A BOOL and two bytes, padded to 8.
        /// </summary>
        internal bool m_isValid;
        internal byte m_majVer;
        internal byte m_minVer;
    }

    [StructLayout(LayoutKind.Sequential, CharSet = CharSet.Ansi)]
    internal struct Native_NORTAVIO_ReaderInfo_OsFw
    {
        /// <summary>
        /// A BOOL and six bytes, padded to 12.
        /// </summary>
        internal bool m_isValid;
        internal byte m_majFwOsVer;
        internal byte m_minFwOsVer;
        internal byte m_devFwOsVer;
        internal byte m_majFwAppVer;
        internal byte m_minFwAppVer;
        internal byte m_devFwAppVer;
    }

    /// <summary>
    /// m_permissions: one bit per configuration page, eight pages per byte.
    /// </summary>
    [StructLayout(LayoutKind.Sequential, CharSet = CharSet.Ansi)]
    internal struct Native_NORTAVIO_ReaderInfo_CfgInfo
    {
        /// <summary>
        /// The 64 permission bytes cover up to 512 pages. For example, m_noOfCfgPages 86 needs 11
        /// bytes (86 / 8 rounded up). On 64-bit the record is 88 bytes; on 32-bit, 76.
        /// </summary>
        internal bool m_isValid;
        internal UIntPtr m_noOfCfgPages;
        internal UIntPtr m_permissionsSize;
        [MarshalAs(UnmanagedType.ByValArray, SizeConst = NORTAVIO_INFO_DATA_LEN)]
        internal byte[] m_permissions;
    }

    [StructLayout(LayoutKind.Sequential, CharSet = CharSet.Ansi)]
    internal struct Native_NORTAVIO_ReaderInfo_LanParam
    {
        /// <summary>
        /// This record has no single m_isValid; the MAC, IP address, net mask and gateway each
        /// carry their own validity BOOL. Offsets: m_isWifi 4, m_isMacValid 8, m_ethInfo 12,
        /// m_isIpAddressValid 16, m_isNetMaskValid 20, m_isGatewayValid 24, m_mac 28 to 33.
        /// </summary>
        internal byte m_ethFlags;
        internal bool m_isWifi;
        internal bool m_isMacValid;
        internal byte m_ethInfo;
        internal bool m_isIpAddressValid;
        internal bool m_isNetMaskValid;
        internal bool m_isGatewayValid;
        internal Native_NORTAVIO_MacAddress m_mac;
        /// <summary>
        /// Each of address, net mask and gateway is carried in both an IPv4 and an IPv6 form
        /// inline, in this interleaved order, which the header must match.
        /// </summary>
        internal IpV4Address.Native_NORTAVIO_IpV4Address m_ipAddressV4;
        internal IpV6Address.Native_NORTAVIO_IpV6Address m_ipAddressV6;
        internal IpV4Address.Native_NORTAVIO_IpV4Address m_netMaskV4;
        internal IpV6Address.Native_NORTAVIO_IpV6Address m_netMaskV6;
        internal IpV4Address.Native_NORTAVIO_IpV4Address m_gatewayV4;
        internal IpV6Address.Native_NORTAVIO_IpV6Address m_gatewayV6;
    }

    [StructLayout(LayoutKind.Sequential, CharSet = CharSet.Ansi)]
    internal struct Native_NORTAVIO_ReaderInfo_BluetoothConnection
    {
        /// <summary>
        /// m_flags sits at 4 and m_mac at 5 to 10, for 12 bytes in all.
        /// </summary>
        internal bool m_isValid;
        internal byte m_flags;
        [MarshalAs(UnmanagedType.ByValArray, SizeConst = NORTAVIO_MAC_LEN)]
        internal byte[] m_mac;
    }

    [StructLayout(LayoutKind.Sequential, CharSet = CharSet.Ansi)]
    internal struct Native_NORTAVIO_ReaderInfo_IOCap
    {
        /// <summary>
        /// A BOOL and three bytes, padded to 8.
        /// </summary>
        internal bool m_isValid;
        internal byte m_noOfInputs;
        internal byte m_noOfOutputs;
        internal byte m_noOfRelays;
    }

    [StructLayout(LayoutKind.Sequential, CharSet = CharSet.Ansi)]
    internal struct Native_NORTAVIO_ReaderInfo_PeriphAddr
    {
        /// <summary>
        /// Two bytes with 1-byte alignment, so sixteen entries fill 32 bytes.
        /// </summary>
        internal byte m_type;
        internal byte m_busAddr;
    }

    [StructLayout(LayoutKind.Sequential, CharSet = CharSet.Ansi)]
    internal struct Native_NORTAVIO_ReaderInfo_PeriphDev
    {
        /// <summary>
        /// On 64-bit: m_addressesSize 8, m_addresses 16 to 47, for 48 bytes. On 32-bit: 4, 8 to 39,
        /// for 40 bytes.
        /// </summary>
        internal bool m_isValid;
        internal UIntPtr m_addressesSize;
        [MarshalAs(UnmanagedType.ByValArray, SizeConst = NORTAVIO_PERIPH_ADDR_LEN)]
        internal Native_NORTAVIO_ReaderInfo_PeriphAddr[] m_addresses;
    }

    [StructLayout(LayoutKind.Sequential, CharSet = CharSet.Ansi)]
    internal struct Native_NORTAVIO_ReaderInfo_DeviceInfo
    {
        /// <summary>
        /// Offsets: m_deviceId 4, m_licenseCustom 8, the five UInt16 fields 12 to 21,
        /// m_productionMode 22, m_features 23, m_isValidScannerId 24, m_scannerId 28, for 284 bytes
        /// in all. The scanner id has its own validity flag apart from m_isValid.
        /// </summary>
        internal bool m_isValid;
        internal uint m_deviceId;
        internal uint m_licenseCustom;
        internal UInt16 m_licenseFw;
        internal UInt16 m_licenseTrType;
        internal UInt16 m_licenseFct;
        internal UInt16 m_licenseUhfTrType;
        internal UInt16 m_licenseUhfFct;
        internal byte m_productionMode;
        internal byte m_features;
        internal bool m_isValidScannerId;
        [MarshalAs(UnmanagedType.ByValTStr, SizeConst = NORTAVIO_STRING_LEN)]
        internal string m_scannerId;
    }

    [StructLayout(LayoutKind.Sequential, CharSet = CharSet.Ansi)]
    internal struct Native_NORTAVIO_ReaderInfo
    {
        /// <summary>
        /// Each sub-record is inline, so the offset of every field here depends on the sizes of all
        /// fields before it, and the order must match the header exactly. m_rdCfgInfo and
        /// m_wrCfgInfo share one type but hold separate permission bitmaps; m_lanInfo and
        /// m_wlanInfo likewise share LanParam.
        /// </summary>
        internal Native_NORTAVIO_ReaderInfo_RfcFw m_rfcFw;
        internal Native_NORTAVIO_ReaderInfo_AccFw m_accFw;
        internal Native_NORTAVIO_ReaderInfo_UsbFw m_usbFw;
        internal Native_NORTAVIO_ReaderInfo_RfDecoder m_rfDecoder;
        internal Native_NORTAVIO_ReaderInfo_FwFunction m_fwFunction;
        internal Native_NORTAVIO_ReaderInfo_BootFw m_bootFw;
        internal Native_NORTAVIO_ReaderInfo_KeyboardFw m_keyboardFw;
        internal Native_NORTAVIO_ReaderInfo_CprioFw m_cprioFw;
        internal Native_NORTAVIO_ReaderInfo_CprTrDriver m_cprTrDriver;
        internal Native_NORTAVIO_ReaderInfo_WifiFw m_wifiFw;
        internal Native_NORTAVIO_ReaderInfo_Bluetooth m_bluetooth;
        internal Native_NORTAVIO_ReaderInfo_BarcodeFw m_barcodeFw;
        internal Native_NORTAVIO_ReaderInfo_HwInfo m_hwInfo;
        internal Native_NORTAVIO_ReaderInfo_SamInfo m_samInfo;
        internal Native_NORTAVIO_ReaderInfo_CpuInfo m_cpuInfo;
        internal Native_NORTAVIO_ReaderInfo_RfStackFw m_rfStackFw;
        internal Native_NORTAVIO_ReaderInfo_IdtFw m_idtFw;
        internal Native_NORTAVIO_ReaderInfo_OsFw m_osFw;
        internal Native_NORTAVIO_ReaderInfo_CfgInfo m_rdCfgInfo;
        internal Native_NORTAVIO_ReaderInfo_CfgInfo m_wrCfgInfo;
        internal Native_NORTAVIO_ReaderInfo_LanParam m_lanInfo;
        internal Native_NORTAVIO_ReaderInfo_LanParam m_wlanInfo;
        internal Native_NORTAVIO_ReaderInfo_BluetoothConnection m_bluetoothConnection;
        internal Native_NORTAVIO_ReaderInfo_IOCap m_ioCap;
        internal Native_NORTAVIO_ReaderInfo_PeriphDev m_periphDev;
        internal Native_NORTAVIO_ReaderInfo_DeviceInfo m_deviceInfo;
    }

    [StructLayout(LayoutKind.Sequential, CharSet = CharSet.Ansi)]
    internal struct Native_NORTAVIO_ReaderInfoWithReport
    {
        /// <summary>
        /// The report fills the first 8192 bytes, and because 8192 is a multiple of 8, readerInfo
        /// starts at offset 8192 with no padding.
        /// </summary>
        [MarshalAs(UnmanagedType.ByValTStr, SizeConst = NORTAVIO_REPORT_LEN)]
        internal string report;
        internal Native_NORTAVIO_ReaderInfo readerInfo;
    }
}
