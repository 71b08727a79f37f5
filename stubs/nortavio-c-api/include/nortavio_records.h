/*
 * Records of nortavio-c-api for the C stand-in: mirrors 003_NORTAVIO/src/NativeRecords.cs field by
 * field (same order, natural alignment, x86_64). C# bool is a 4-byte BOOL (nortavio_bool), UIntPtr
 * is size_t, enums are int32_t, strings are NUL-terminated char arrays.
 */
#ifndef NORTAVIO_RECORDS_H
#define NORTAVIO_RECORDS_H

#include <stdint.h>
#include <stddef.h>

typedef int32_t nortavio_bool;
typedef void (*nortavio_listener_cb)(void *any);

#define NORTAVIO_STRING_LEN 256
#define NORTAVIO_REPORT_LEN 8192
#define NORTAVIO_IDD_LEN 64
#define NORTAVIO_RSSI_LEN 8
#define NORTAVIO_MAC_LEN 6
#define NORTAVIO_BLOCKS_LEN 1024
#define NORTAVIO_INFO_DATA_LEN 64
#define NORTAVIO_PERIPH_ADDR_LEN 16
#define NORTAVIO_DIAG_FLAGS_LEN 8
#define NORTAVIO_DIAG_HF_STATE_LEN 32
#define NORTAVIO_NXP_FEATURE_FLAGS_LEN 4
#define NORTAVIO_TR_LIST_LEN 2
#define NORTAVIO_KEY_AES_LEN 32
#define NORTAVIO_KEY_EPC_LEN 4
#define NORTAVIO_KEY_MIFARE_CLASSIC_LEN 6
#define NORTAVIO_KEY_MIFARE_DESFIRE_LEN 24

typedef struct Native_NORTAVIO_IReaderListener {
    nortavio_listener_cb onNewRequest;
    void *any;
} Native_NORTAVIO_IReaderListener;

typedef struct Native_NORTAVIO_IBluetoothLeListener {
    nortavio_listener_cb onBluetoothLeEvent;
    void *any;
} Native_NORTAVIO_IBluetoothLeListener;

typedef struct Native_NORTAVIO_IUsbListener {
    nortavio_listener_cb onUsbEvent;
    void *any;
} Native_NORTAVIO_IUsbListener;

typedef struct Native_NORTAVIO_DateTime {
    int32_t m_year;
    int32_t m_month;
    int32_t m_day;
    int32_t m_hour;
    int32_t m_minute;
    int32_t m_second;
    int32_t m_milliSecond;
} Native_NORTAVIO_DateTime;

typedef struct Native_NORTAVIO_AppLoggingParam {
    nortavio_bool m_logToQueue;
    char m_logToFile[NORTAVIO_STRING_LEN];
    char m_logToUdpAddr[NORTAVIO_STRING_LEN];
    int32_t m_logToUdpPort;
    nortavio_bool m_logToAndroidLogCat;
} Native_NORTAVIO_AppLoggingParam;

typedef struct Native_NORTAVIO_BluetoothLeScanInfo {
    uint32_t m_readerType;
    uint32_t m_deviceId;
    char m_macAddress[NORTAVIO_STRING_LEN];
    char m_localName[NORTAVIO_STRING_LEN];
    int32_t m_state; /* 1 new reader, 2 reader gone, 0 cleared */
} Native_NORTAVIO_BluetoothLeScanInfo;

typedef struct Native_NORTAVIO_UsbScanInfo {
    uint32_t m_readerType;
    uint32_t m_deviceId;
    int32_t m_state; /* 1 new reader, 2 reader gone, 0 cleared */
} Native_NORTAVIO_UsbScanInfo;

typedef struct Native_NORTAVIO_Connector {
    int32_t m_connectType;
    char m_comPort[NORTAVIO_STRING_LEN];
    char m_comFrame[NORTAVIO_STRING_LEN];
    int32_t m_comBaudrate;
    int32_t m_comBusAddress;
    uint32_t m_usbUseFlags;
    uint32_t m_usbDeviceId;
    char m_tcpIpAddress[NORTAVIO_STRING_LEN];
    int32_t m_tcpPort;
    int32_t m_tcpConnectTimeout;
    char m_tlsPskIdentity[NORTAVIO_STRING_LEN];
    char m_bluetoothLeMacAddress[NORTAVIO_STRING_LEN];
    char m_bluetoothSppMacAddress[NORTAVIO_STRING_LEN];
    nortavio_bool m_bluetoothSppSecure;
    char m_username[NORTAVIO_STRING_LEN];
    char m_password[NORTAVIO_STRING_LEN];
    int32_t m_postConnectDelay;
    int32_t m_receiveTimeout;
    int32_t m_readerInfoPolicy; /* ReaderInfoPolicy */
} Native_NORTAVIO_Connector;

typedef struct Native_NORTAVIO_DetectorSerial {
    char m_comPort[NORTAVIO_STRING_LEN];
    int32_t m_busAddress;
    int32_t m_mode;
    int32_t m_delay;
    int32_t m_readerInfoPolicy; /* ReaderInfoPolicy */
} Native_NORTAVIO_DetectorSerial;

typedef struct Native_NORTAVIO_ListenerParam {
    int32_t m_listenType;
    char m_tcpIpAddress[NORTAVIO_STRING_LEN];
    int32_t m_tcpPort;
    nortavio_bool m_isTcpKeepAlive;
    int32_t m_tcpKeepIdle;
    int32_t m_tcpKeepCount;
    int32_t m_tcpKeepInterval;
    char m_tlsPskIdentity[NORTAVIO_STRING_LEN];
} Native_NORTAVIO_ListenerParam;

typedef struct Native_NORTAVIO_CustomXmlData {
    char m_programName[NORTAVIO_STRING_LEN];
    char m_programVersion[NORTAVIO_STRING_LEN];
    char m_comment[NORTAVIO_STRING_LEN];
} Native_NORTAVIO_CustomXmlData;

typedef struct Native_NORTAVIO_User {
    char m_username[NORTAVIO_STRING_LEN];
    char m_password[NORTAVIO_STRING_LEN];
    uint32_t m_permissionFlags;
    int32_t m_authentLevel;
} Native_NORTAVIO_User;

typedef struct Native_NORTAVIO_ConfigId {
    uint32_t m_id;
} Native_NORTAVIO_ConfigId;

typedef struct Native_NORTAVIO_ConfigParamInfo {
    size_t m_page;
    size_t m_startByte;
    size_t m_byteLength;
    size_t m_startBit;
    size_t m_bitLength;
} Native_NORTAVIO_ConfigParamInfo;

typedef struct Native_NORTAVIO_BufferInfo {
    size_t m_maxTags;
    size_t m_firstTag;
    size_t m_numTags;
} Native_NORTAVIO_BufferInfo;

typedef struct Native_NORTAVIO_BrmLayout {
    uint8_t m_trData1;
    uint8_t m_trData2;
    uint8_t m_trData3;
} Native_NORTAVIO_BrmLayout;

typedef struct Native_NORTAVIO_NoiseLevel {
    uint32_t m_minNoiseLevel;
    uint32_t m_avgNoiseLevel;
    uint32_t m_maxNoiseLevel;
} Native_NORTAVIO_NoiseLevel;

typedef struct Native_NORTAVIO_HeartBeat {
    Native_NORTAVIO_DateTime m_dateTime;
} Native_NORTAVIO_HeartBeat;

typedef struct Native_NORTAVIO_InputEventItem {
    Native_NORTAVIO_DateTime m_dateTime;
    uint32_t m_previousInput;
    uint32_t m_currentInput;
} Native_NORTAVIO_InputEventItem;

typedef struct Native_NORTAVIO_OutputSetting {
    uint8_t m_number;
    uint8_t m_mode;
    uint8_t m_frequency;
    uint32_t m_holdTime;
} Native_NORTAVIO_OutputSetting;

typedef struct Native_NORTAVIO_InventoryParam {
    nortavio_bool m_auto;
    uint8_t m_mode;
    uint8_t m_antennas;
    int32_t m_responseTime;
    size_t m_trListSize;
    int32_t m_trList[NORTAVIO_TR_LIST_LEN];
} Native_NORTAVIO_InventoryParam;

typedef struct Native_NORTAVIO_KeyAes {
    uint8_t m_key[NORTAVIO_KEY_AES_LEN];
    size_t m_keyLen;
    int32_t m_type; /* KeyAes.AesKeyType */
} Native_NORTAVIO_KeyAes;

typedef struct Native_NORTAVIO_KeyEpc {
    uint8_t m_key[NORTAVIO_KEY_EPC_LEN];
} Native_NORTAVIO_KeyEpc;

typedef struct Native_NORTAVIO_KeyMifareClassic {
    uint8_t m_key[NORTAVIO_KEY_MIFARE_CLASSIC_LEN];
    int32_t m_type; /* KeyMifareClassic.KeyType */
} Native_NORTAVIO_KeyMifareClassic;

typedef struct Native_NORTAVIO_KeyMifareDesfire {
    uint8_t m_key[NORTAVIO_KEY_MIFARE_DESFIRE_LEN];
    size_t m_keyLen;
    int32_t m_authMode; /* KeyMifareDesfire.AuthenticationMode */
} Native_NORTAVIO_KeyMifareDesfire;

typedef struct Native_NORTAVIO_MacAddress {
    uint8_t m_array[NORTAVIO_MAC_LEN];
} Native_NORTAVIO_MacAddress;

typedef struct Native_NORTAVIO_RssiItem {
    uint8_t m_antennaNo;
    int32_t m_rssi;
} Native_NORTAVIO_RssiItem;

typedef struct Native_NORTAVIO_TagItem {
    uint32_t m_tagHandlerType;
    int32_t m_transponderType;
    size_t m_iddSize;
    uint8_t m_idd[NORTAVIO_IDD_LEN];
    size_t m_rssiValuesSize;
    Native_NORTAVIO_RssiItem m_rssiValues[NORTAVIO_RSSI_LEN];
} Native_NORTAVIO_TagItem;

typedef struct Native_NORTAVIO_BrmItem_SectorDataBlocks {
    size_t m_blockSize;
    size_t m_blockCount;
    size_t m_blocksSize;
    uint8_t m_blocks[NORTAVIO_BLOCKS_LEN];
} Native_NORTAVIO_BrmItem_SectorDataBlocks;

typedef struct Native_NORTAVIO_BrmItem_SectorAntennas {
    uint32_t m_antennas;
    size_t m_tagCount;
    int32_t m_rssiMax;
    int32_t m_rssiAvg;
} Native_NORTAVIO_BrmItem_SectorAntennas;

typedef struct Native_NORTAVIO_BrmItem_SectorInput {
    uint32_t m_input;
    int32_t m_state;
} Native_NORTAVIO_BrmItem_SectorInput;

typedef struct Native_NORTAVIO_BrmItem_SectorMac {
    uint8_t m_macAddress[NORTAVIO_MAC_LEN];
} Native_NORTAVIO_BrmItem_SectorMac;

typedef struct Native_NORTAVIO_BrmItem_SectorScannerId {
    int32_t m_type;
    char m_scannerId[NORTAVIO_STRING_LEN];
} Native_NORTAVIO_BrmItem_SectorScannerId;

typedef struct Native_NORTAVIO_BrmItem_SectorDirection {
    int32_t m_direction;
} Native_NORTAVIO_BrmItem_SectorDirection;

typedef struct Native_NORTAVIO_BrmItem {
    Native_NORTAVIO_TagItem m_tag;
    Native_NORTAVIO_BrmItem_SectorDataBlocks m_dataBlocks;
    Native_NORTAVIO_DateTime m_dateTime;
    Native_NORTAVIO_BrmItem_SectorAntennas m_antennas;
    Native_NORTAVIO_BrmItem_SectorInput m_input;
    Native_NORTAVIO_BrmItem_SectorMac m_mac;
    Native_NORTAVIO_BrmItem_SectorScannerId m_scannerId;
    Native_NORTAVIO_BrmItem_SectorDirection m_direction;
} Native_NORTAVIO_BrmItem;

typedef struct Native_NORTAVIO_FlagState {
    nortavio_bool m_isSupportedByReader;
    nortavio_bool m_isOn;
} Native_NORTAVIO_FlagState;

typedef struct Native_NORTAVIO_DiagEventItem_AntennaState {
    uint32_t m_address;
    int32_t m_state;
} Native_NORTAVIO_DiagEventItem_AntennaState;

typedef struct Native_NORTAVIO_DiagEventItem_SectorError {
    size_t m_errorsSize;
    uint8_t m_errors[NORTAVIO_DIAG_FLAGS_LEN];
    size_t m_supportsSize;
    uint8_t m_supports[NORTAVIO_DIAG_FLAGS_LEN];
} Native_NORTAVIO_DiagEventItem_SectorError;

typedef struct Native_NORTAVIO_DiagEventItem_SectorAlert {
    size_t m_alertsSize;
    uint8_t m_alerts[NORTAVIO_DIAG_FLAGS_LEN];
    size_t m_supportsSize;
    uint8_t m_supports[NORTAVIO_DIAG_FLAGS_LEN];
} Native_NORTAVIO_DiagEventItem_SectorAlert;

typedef struct Native_NORTAVIO_DiagEventItem_SectorWarning {
    size_t m_warningsSize;
    uint8_t m_warnings[NORTAVIO_DIAG_FLAGS_LEN];
    size_t m_supportsSize;
    uint8_t m_supports[NORTAVIO_DIAG_FLAGS_LEN];
} Native_NORTAVIO_DiagEventItem_SectorWarning;

typedef struct Native_NORTAVIO_DiagEventItem {
    Native_NORTAVIO_DateTime m_dateTime;
    size_t m_hfStateSize;
    Native_NORTAVIO_DiagEventItem_AntennaState m_hfState[NORTAVIO_DIAG_HF_STATE_LEN];
    Native_NORTAVIO_DiagEventItem_SectorError m_error;
    Native_NORTAVIO_DiagEventItem_SectorAlert m_alert;
    Native_NORTAVIO_DiagEventItem_SectorWarning m_warning;
} Native_NORTAVIO_DiagEventItem;

typedef struct Native_NORTAVIO_ReaderDiag {
    Native_NORTAVIO_DiagEventItem_SectorError m_error;
    Native_NORTAVIO_DiagEventItem_SectorAlert m_alert;
    Native_NORTAVIO_DiagEventItem_SectorWarning m_warning;
} Native_NORTAVIO_ReaderDiag;

typedef struct Native_NORTAVIO_ReaderDiagWithReport {
    char report[NORTAVIO_REPORT_LEN];
    Native_NORTAVIO_ReaderDiag readerDiag;
} Native_NORTAVIO_ReaderDiagWithReport;

typedef struct Native_NORTAVIO_TagHandler_ThIso14443_4_Iso14443_4_TransponderInfo {
    uint8_t m_fsci;
    uint8_t m_fwi;
    uint8_t m_dsi;
    uint8_t m_dri;
    uint8_t m_nadSupport;
    uint8_t m_cidSupport;
} Native_NORTAVIO_TagHandler_ThIso14443_4_Iso14443_4_TransponderInfo;

typedef struct Native_NORTAVIO_TagHandler_ThIso15693_SystemInfo {
    uint8_t m_infoFlags;
    uint8_t m_dsfId;
    uint8_t m_afi;
    uint8_t m_icReference;
    size_t m_blockSize;
    size_t m_blockCount;
    size_t m_iddSize;
    uint8_t m_idd[NORTAVIO_IDD_LEN];
    size_t m_commandListSize;
    uint8_t m_commandList[NORTAVIO_INFO_DATA_LEN];
    size_t m_cryptoSuiteIdsSize;
    uint8_t m_cryptoSuiteIds[NORTAVIO_INFO_DATA_LEN];
} Native_NORTAVIO_TagHandler_ThIso15693_SystemInfo;

typedef struct Native_NORTAVIO_TagHandler_ThIso15693_NXP_SystemInfo {
    size_t m_protectionPointerAddress;
    uint8_t m_protectionPointerConditions;
    uint8_t m_lockBits;
    size_t m_featureFlagsSize;
    uint8_t m_featureFlags[NORTAVIO_NXP_FEATURE_FLAGS_LEN];
} Native_NORTAVIO_TagHandler_ThIso15693_NXP_SystemInfo;

typedef struct Native_NORTAVIO_ReaderInfo_RfcFw {
    nortavio_bool m_isValid;
    uint8_t m_majVer;
    uint8_t m_minVer;
    uint8_t m_devVer;
    uint8_t m_hwType;
    uint8_t m_swType;
    uint16_t m_trType;
    size_t m_rxBufferSize;
    size_t m_txBufferSize;
    uint16_t m_uhfTrType;
    uint8_t m_readerRevision;
    uint8_t m_readerAssembly;
    uint8_t m_frameSupport;
    Native_NORTAVIO_ConfigId m_configId;
} Native_NORTAVIO_ReaderInfo_RfcFw;

typedef struct Native_NORTAVIO_ReaderInfo_AccFw {
    nortavio_bool m_isValid;
    uint8_t m_majVer;
    uint8_t m_minVer;
    uint8_t m_devVer;
    uint8_t m_hwType;
    uint8_t m_embAppMajVer;
    uint8_t m_embAppMinVer;
    uint8_t m_embAppDevVer;
} Native_NORTAVIO_ReaderInfo_AccFw;

typedef struct Native_NORTAVIO_ReaderInfo_UsbFw {
    nortavio_bool m_isValid;
    uint8_t m_majVer;
    uint8_t m_minVer;
    uint8_t m_devVer;
    uint8_t m_hwType;
} Native_NORTAVIO_ReaderInfo_UsbFw;

typedef struct Native_NORTAVIO_ReaderInfo_RfDecoder {
    nortavio_bool m_isValid;
    size_t m_dataSize;
    uint8_t m_data[NORTAVIO_INFO_DATA_LEN];
} Native_NORTAVIO_ReaderInfo_RfDecoder;

typedef struct Native_NORTAVIO_ReaderInfo_FwFunction {
    nortavio_bool m_isValid;
    size_t m_dataSize;
    uint8_t m_data[NORTAVIO_INFO_DATA_LEN];
} Native_NORTAVIO_ReaderInfo_FwFunction;

typedef struct Native_NORTAVIO_ReaderInfo_BootFw {
    nortavio_bool m_isValid;
    uint8_t m_majVer;
    uint8_t m_minVer;
    uint8_t m_devVer;
} Native_NORTAVIO_ReaderInfo_BootFw;

typedef struct Native_NORTAVIO_ReaderInfo_KeyboardFw {
    nortavio_bool m_isValid;
    uint16_t m_status;
    uint8_t m_majVer;
    uint8_t m_minVer;
    uint32_t m_hwVer;
} Native_NORTAVIO_ReaderInfo_KeyboardFw;

typedef struct Native_NORTAVIO_ReaderInfo_CprioFw {
    nortavio_bool m_isValid;
    uint8_t m_majVer;
    uint8_t m_minVer;
    uint8_t m_hwVer;
    uint8_t m_noOfInputs;
    uint8_t m_noOfOutputs;
    uint8_t m_noOfRelays;
    uint8_t m_noOfSignalers;
} Native_NORTAVIO_ReaderInfo_CprioFw;

typedef struct Native_NORTAVIO_ReaderInfo_CprTrDriver {
    nortavio_bool m_isValid;
    size_t m_supportedTagDriverSize;
    uint8_t m_supportedTagDriver[NORTAVIO_INFO_DATA_LEN];
} Native_NORTAVIO_ReaderInfo_CprTrDriver;

typedef struct Native_NORTAVIO_ReaderInfo_WifiFw {
    nortavio_bool m_isValid;
    size_t m_dataSize;
    uint8_t m_data[NORTAVIO_INFO_DATA_LEN];
} Native_NORTAVIO_ReaderInfo_WifiFw;

typedef struct Native_NORTAVIO_ReaderInfo_Bluetooth {
    nortavio_bool m_isValid;
    size_t m_dataSize;
    uint8_t m_data[NORTAVIO_INFO_DATA_LEN];
} Native_NORTAVIO_ReaderInfo_Bluetooth;

typedef struct Native_NORTAVIO_ReaderInfo_BarcodeFw {
    nortavio_bool m_isValid;
    size_t m_dataSize;
    uint8_t m_data[NORTAVIO_INFO_DATA_LEN];
} Native_NORTAVIO_ReaderInfo_BarcodeFw;

typedef struct Native_NORTAVIO_ReaderInfo_HwInfo {
    nortavio_bool m_isValid;
    uint16_t m_hwInfo;
    uint16_t m_dHw;
    uint16_t m_aHw;
    uint8_t m_frequency;
    uint8_t m_portTypes;
    uint8_t m_reserved;
    uint8_t m_rfcInfo;
} Native_NORTAVIO_ReaderInfo_HwInfo;

typedef struct Native_NORTAVIO_ReaderInfo_SamInfo {
    nortavio_bool m_isValid;
    size_t m_slotInfoSize;
    uint8_t m_slotInfo[NORTAVIO_INFO_DATA_LEN];
} Native_NORTAVIO_ReaderInfo_SamInfo;

typedef struct Native_NORTAVIO_ReaderInfo_CpuInfo {
    nortavio_bool m_isValid;
    uint8_t m_manufacturerId;
    uint16_t m_cpuTypeId;
    uint8_t m_revision;
    size_t m_flashSize;
} Native_NORTAVIO_ReaderInfo_CpuInfo;

typedef struct Native_NORTAVIO_ReaderInfo_RfStackFw {
    nortavio_bool m_isValid;
    uint8_t m_rfStackMajVer;
    uint8_t m_rfStackMinVer;
    uint8_t m_iso7816StackMajVer;
    uint8_t m_iso7816StackMinVer;
} Native_NORTAVIO_ReaderInfo_RfStackFw;

typedef struct Native_NORTAVIO_ReaderInfo_IdtFw {
    nortavio_bool m_isValid;
    uint8_t m_majVer;
    uint8_t m_minVer;
} Native_NORTAVIO_ReaderInfo_IdtFw;

typedef struct Native_NORTAVIO_ReaderInfo_OsFw {
    nortavio_bool m_isValid;
    uint8_t m_majFwOsVer;
    uint8_t m_minFwOsVer;
    uint8_t m_devFwOsVer;
    uint8_t m_majFwAppVer;
    uint8_t m_minFwAppVer;
    uint8_t m_devFwAppVer;
} Native_NORTAVIO_ReaderInfo_OsFw;

typedef struct Native_NORTAVIO_ReaderInfo_CfgInfo {
    nortavio_bool m_isValid;
    size_t m_noOfCfgPages;
    size_t m_permissionsSize;
    uint8_t m_permissions[NORTAVIO_INFO_DATA_LEN];
} Native_NORTAVIO_ReaderInfo_CfgInfo;

/* The nested records of IpV4Address.cs and IpV6Address.cs. */
typedef struct Native_NORTAVIO_IpV4Address {
    uint8_t m_array[4];
} Native_NORTAVIO_IpV4Address;

typedef struct Native_NORTAVIO_IpV6Address {
    uint8_t m_array[16];
} Native_NORTAVIO_IpV6Address;

typedef struct Native_NORTAVIO_ReaderInfo_LanParam {
    uint8_t m_ethFlags;
    nortavio_bool m_isWifi;
    nortavio_bool m_isMacValid;
    uint8_t m_ethInfo;
    nortavio_bool m_isIpAddressValid;
    nortavio_bool m_isNetMaskValid;
    nortavio_bool m_isGatewayValid;
    Native_NORTAVIO_MacAddress m_mac;
    Native_NORTAVIO_IpV4Address m_ipAddressV4;
    Native_NORTAVIO_IpV6Address m_ipAddressV6;
    Native_NORTAVIO_IpV4Address m_netMaskV4;
    Native_NORTAVIO_IpV6Address m_netMaskV6;
    Native_NORTAVIO_IpV4Address m_gatewayV4;
    Native_NORTAVIO_IpV6Address m_gatewayV6;
} Native_NORTAVIO_ReaderInfo_LanParam;

typedef struct Native_NORTAVIO_ReaderInfo_BluetoothConnection {
    nortavio_bool m_isValid;
    uint8_t m_flags;
    uint8_t m_mac[NORTAVIO_MAC_LEN];
} Native_NORTAVIO_ReaderInfo_BluetoothConnection;

typedef struct Native_NORTAVIO_ReaderInfo_IOCap {
    nortavio_bool m_isValid;
    uint8_t m_noOfInputs;
    uint8_t m_noOfOutputs;
    uint8_t m_noOfRelays;
} Native_NORTAVIO_ReaderInfo_IOCap;

typedef struct Native_NORTAVIO_ReaderInfo_PeriphAddr {
    uint8_t m_type;
    uint8_t m_busAddr;
} Native_NORTAVIO_ReaderInfo_PeriphAddr;

typedef struct Native_NORTAVIO_ReaderInfo_PeriphDev {
    nortavio_bool m_isValid;
    size_t m_addressesSize;
    Native_NORTAVIO_ReaderInfo_PeriphAddr m_addresses[NORTAVIO_PERIPH_ADDR_LEN];
} Native_NORTAVIO_ReaderInfo_PeriphDev;

typedef struct Native_NORTAVIO_ReaderInfo_DeviceInfo {
    nortavio_bool m_isValid;
    uint32_t m_deviceId;
    uint32_t m_licenseCustom;
    uint16_t m_licenseFw;
    uint16_t m_licenseTrType;
    uint16_t m_licenseFct;
    uint16_t m_licenseUhfTrType;
    uint16_t m_licenseUhfFct;
    uint8_t m_productionMode;
    uint8_t m_features;
    nortavio_bool m_isValidScannerId;
    char m_scannerId[NORTAVIO_STRING_LEN];
} Native_NORTAVIO_ReaderInfo_DeviceInfo;

typedef struct Native_NORTAVIO_ReaderInfo {
    Native_NORTAVIO_ReaderInfo_RfcFw m_rfcFw;
    Native_NORTAVIO_ReaderInfo_AccFw m_accFw;
    Native_NORTAVIO_ReaderInfo_UsbFw m_usbFw;
    Native_NORTAVIO_ReaderInfo_RfDecoder m_rfDecoder;
    Native_NORTAVIO_ReaderInfo_FwFunction m_fwFunction;
    Native_NORTAVIO_ReaderInfo_BootFw m_bootFw;
    Native_NORTAVIO_ReaderInfo_KeyboardFw m_keyboardFw;
    Native_NORTAVIO_ReaderInfo_CprioFw m_cprioFw;
    Native_NORTAVIO_ReaderInfo_CprTrDriver m_cprTrDriver;
    Native_NORTAVIO_ReaderInfo_WifiFw m_wifiFw;
    Native_NORTAVIO_ReaderInfo_Bluetooth m_bluetooth;
    Native_NORTAVIO_ReaderInfo_BarcodeFw m_barcodeFw;
    Native_NORTAVIO_ReaderInfo_HwInfo m_hwInfo;
    Native_NORTAVIO_ReaderInfo_SamInfo m_samInfo;
    Native_NORTAVIO_ReaderInfo_CpuInfo m_cpuInfo;
    Native_NORTAVIO_ReaderInfo_RfStackFw m_rfStackFw;
    Native_NORTAVIO_ReaderInfo_IdtFw m_idtFw;
    Native_NORTAVIO_ReaderInfo_OsFw m_osFw;
    Native_NORTAVIO_ReaderInfo_CfgInfo m_rdCfgInfo;
    Native_NORTAVIO_ReaderInfo_CfgInfo m_wrCfgInfo;
    Native_NORTAVIO_ReaderInfo_LanParam m_lanInfo;
    Native_NORTAVIO_ReaderInfo_LanParam m_wlanInfo;
    Native_NORTAVIO_ReaderInfo_BluetoothConnection m_bluetoothConnection;
    Native_NORTAVIO_ReaderInfo_IOCap m_ioCap;
    Native_NORTAVIO_ReaderInfo_PeriphDev m_periphDev;
    Native_NORTAVIO_ReaderInfo_DeviceInfo m_deviceInfo;
} Native_NORTAVIO_ReaderInfo;

typedef struct Native_NORTAVIO_ReaderInfoWithReport {
    char report[NORTAVIO_REPORT_LEN];
    Native_NORTAVIO_ReaderInfo readerInfo;
} Native_NORTAVIO_ReaderInfoWithReport;

#endif /* NORTAVIO_RECORDS_H */
