/*
 * Stand-in for the reader vendor's nortavio-c-api (see README.md): texts and lookups. The
 * sections of the reader information report (ReaderInfo), each written from the record's fields,
 * the chip manufacturer codes (IEC 7816-6) and EPC mask designer ids, and the version of this
 * stand-in library and of the C library it depends on.
 */
#include "nortavio_sim.h"
#include <gnu/libc-version.h>
#include <stdio.h>
#include <string.h>

enum { LIB_MAJOR = 1, LIB_MINOR = 0, LIB_DEVEL = 0 };

int32_t nortavio_ReaderType_toString(uint32_t type, char *buf, size_t size);   /* reader.c */

/* IC manufacturer codes (ISO/IEC 7816-6): the name and the title of each code that
 * Iec7816_MfrCode.cs names, as written there */
static const struct { int code; const char *name, *title; } mfrCodes[] = {
    { 1, "Motorola", "Motorola, USA / Phoenix, USA" },
    { 2, "STM Microelectronics", "SGS Thomson Microelectric SA, France" },
    { 3, "Hitachi", "Hitachi Ltd., Japan" },
    { 4, "NXP", "NXP B.V. / PHILIPS Semiconductors GmbH, Germany" },
    { 5, "Infineon", "Infineon Technologies AG, Germany" },
    { 6, "Cylink", "Cylink Corporation" },
    { 7, "Texas Instruments", "Texas Instruments Semiconductors Philippines" },
    { 8, "Fujitsu", "Fujitsu Semiconductors, Japan" },
    { 9, "Matsushita", "Matsushita Semiconductors, Japan" },
    { 10, "NEC", "NEC Japan" },
    { 11, "Oki", "Oki Electric Industry Co. Ltd" },
    { 12, "Toshiba", "Toshiba Corporation, Japan" },
    { 13, "Mitsubishi", "Mitsubishi Electric Corporation, Japan" },
    { 14, "Samsung", "Samsung Electronics Company Ltd, Korea" },
    { 15, "Hyundai Electronics", "Hyundai Electronics, Korea" },
    { 16, "LG Semiconductors", "LG Semiconductors Company Limited" },
    { 17, "EMOSYN-EM", "EM Microelectronic-Marin SA, Switzerland" },
    { 18, "INSIDE Technologies", "INSIDE Technology, France" },
    { 19, "ORGA Kartensysteme GmbH", "ORGA Kartensysteme GmbH, Germany" },
    { 20, "Sharp", "Sharp Corporation, Japan" },
    { 21, "Microchip", "Atmel Corporation, France" },
    { 22, "EMARIN", "EM Microelectronic-Marin SA, Switzerland" },
    { 24, "SMARDTV", "SMARDTV SA, Switzerland. Formerly: SCM Microsystems Inc., USA" },
    { 25, "Xicor", "Xicor Inc., USA" },
    { 26, "Sony", "Sony Corporation, Japan" },
    { 27, "Malaysia Microelectronics Solutions", "Malaysia Microelectronic Solutions Sdn Bhd, Malaysia" },
    { 28, "EMOSYN", "Emosyn, USA" },
    { 29, "Shanghai Fudan", "Shanghai Fudan Microelectronics, PR China" },
    { 30, "Magellan", "Magellan Technology Pty Limited, Australia" },
    { 31, "Melexis", "Melexis NV., Belgium" },
    { 32, "Renesas Technology", "Renesas Technology Corp., Japan" },
    { 33, "Tagsys", "TAGSYS, France" },
    { 34, "Transcore", "Transcore, USA" },
    { 35, "Shanghai Belling", "Shanghai belling corp., ltd, PR China" },
    { 36, "Masktech", "MASKTECH Germany GmbH, Germany" },
    { 37, "Innovision Research and Technology", "Innovision Research and Technology plc, UK" },
    { 38, "Hitachi ULSI", "Hitachi ULSI Systems Co., Ltd., Japan" },
    { 39, "Cypak", "Cypak AB, Sweden" },
    { 40, "Ricoh", "Ricoh Co Ltd.,Japan" },
    { 41, "ASK", "ASK, France" },
    { 42, "Unicore Systems", "Unicore Systems Ltd., Hungary" },
    { 44, "Impinj", "Impinj, Inc. USA" },
    { 45, "Right Plug", "RightPlug Alliance USA" },
    { 46, "Broadcom", "Broadcom, USA" },
    { 47, "MStar", "MStar Semiconductors, Inc, Taiwan, ROC" },
    { 48, "EEDAR Microelectronics", "EEDAR Microelectronics Co., Ltd, PRC" },
    { 49, "RFIDsec", "RFIDSEC, Denmark" },
    { 50, "Schweizer Electronights", "Schweizer Electronights AG, Switzerland" },
    { 51, "AMIC", "AMIC Technology, Taiwan (Taiwan ROC)" },
    { 52, "Mikron JSC", "Mikron JSC, Russia" },
    { 53, "Fraunhofer IPMS", "Fraunhofer IPMS" },
    { 55, "Kovio", "Kovio, USA" },
    { 56, "HMT Microelectronic", "HMT Microelectronic Ltd, Switzerland" },
    { 57, "Silicon Craft", "SiliconCraft Technology, Taiwan (ROC)" },
    { 58, "Advanced Film Device", "Advanced Film Device Inc., Japan" },
    { 59, "Nitecrest", "Nitecrest Ltd., UK" },
    { 60, "Verayo", "Verayo Inc., USA" },
    { 61, "HID Global", "HID Global, USA" },
    { 62, "Productivity Engineering", "Productivity Engineering GmbH, Germany" },
    { 63, "Austria Microsystems", "austriamicrosystems AG (reserved), Austria" },
    { 64, "Gemalto", "Gemalto SA, France" },
    { 65, "Renesas Electronics", "Renesas Electronics Corporation, Japan" },
    { 66, "3alogics", "3alogics Co., Ltd, Korea" },
    { 67, "Top Troniq Lianyungang", "Top Troniq Lianyungang Electronic Co., Ltd, PR China" },
    { 68, "GenTag", "Gentag Inc, USA" },
    { 69, "Invengo Information Technology", "Invengo Information Technology Co.Ltd, PR China" },
    { 70, "Guangzhou Sysur Microelectronics", "Guangzhou SYSUR Microelectronics, Inc, PR China" },
    { 71, "CEITEC", "CEITEC S.A., Brazil" },
    { 72, "Shanghai Quanray Electronics", "Shanghai Quanray Electronics Co., Ltd., PR China" },
    { 73, "Media Tek", "MediaTek Inc, Taiwan" },
    { 74, "Angstrem", "Anangstrem PJSC, Russia" },
    { 75, "Celisic", "Celisic Semiconductor (Hefei) Co.Ltd, PR China" },
    { 76, "LEGIC", "Legic Identsystems AG, Switzerland" },
    { 77, "Balluff", "Balluff GmbH, Germany" },
    { 78, "Oberthur Technologies", "Oberthur Technologies, France" },
    { 79, "Silterra", "Silterra Malaysia Sdn,Malaysia" },
    { 80, "Delta", "DELTA Danish Electronics, Light & Acoustics" },
    { 81, "Giesecke & Devrient", "Giesecke & Devrient GmbH, Germany" },
    { 82, "Shenzhen China Resources", "Shenzhen China Resources Semiconductor Co., Ltd, China" },
    { 83, "Shanghai Feiju", "Shanghai Feiju Microelectronics Co. Ltd, PR China" },
    { 84, "Intel", "Intel Corporation, USA" },
    { 85, "Microsensys", "Microsensys GmbH, Germany" },
    { 86, "Sonix Technology", "Sonix Technology Co., Ltd, Taiwan (ROC)" },
    { 87, "Qualcomm", "Qualcomm Technologies, Inc, USA" },
    { 88, "Realtek", "Realtek Semiconductor Corporation, Taiwan" },
    { 89, "Freevision Technologies", "Freevision Technologies Co., Ltd, PR China" },
    { 90, "Giantec", "Giantec Semiconductor, Inc., PR" },
    { 91, "JSC Angstrem-T", "JSC ANGSTREM-T, Russia" },
    { 92, "Starchip", "Starchip, Seongnam-si, Korea" },
    { 93, "Spirtech", "SPIRTECH (Reserved), France" },
    { 94, "Gantner", "Gantner Electronic GmbH, Austria" },
    { 95, "Nordic", "Nordic Semiconductor, Norway" },
    { 96, "Verisiti", "Verisiti Microelectronics, USA" },
    { 97, "Wearlinks", "Wearlinks, United Kingdom" },
    { 98, "Userstar", "Shanghai Ustar Information Technology Co., Ltd, PR China" },
    { 99, "Pragmatic Semiconductor", "Pragmatic Semiconductor Ltd (Reserved), Cambridge, UK" },
    { 100, "LSI-Tec", "LSI-TEC, South Korea" },
    { 101, "Tendyron", "Tendyron Corporation, PR China" },
    { 102, "Muto Smart", "Muto Smart Co Ltd, Y ongin, South Korea" },
    { 103, "ON Semiconductor", "ON Semiconductor, USA" },
    { 104, "Tübitak BILGEM", "Tübitak BILGEM, Turkey" },
    { 105, "Huada", "Huada Semiconductor Co., Ltd., PR China" },
    { 106, "SEVENEY", "SEVENEY Co., Ltd., PR China" },
    { 107, "ISSM", "ISSM, France" },
    { 108, "Wise Security", "Wisesec Ltd, Israel" },
    { 126, "Holtek", "Holtek Semiconductor Inc., Taiwan" },
};

/* EPC mask designer ids: the names of EpcC1G2_MaskDesignerId.cs */
static const struct { int id; const char *name; } mdIds[] = {
    { 1, "Impinj" }, { 2, "TI" }, { 3, "Alien" }, { 4, "Intelleflex" }, { 5, "Microchip" }, { 6, "NXP" },
    { 7, "STM" }, { 8, "EP Micro" }, { 9, "Motorola" }, { 11, "EM" }, { 12, "Renesas" }, { 13, "MStar" },
    { 14, "Tyco" }, { 15, "Quanray" }, { 16, "Fujitsu" }, { 23, "Tego" },
};

static int mfrIndex(int code)
{
    for (size_t i = 0; i < sizeof mfrCodes / sizeof mfrCodes[0]; i++)
        if (mfrCodes[i].code == code)
            return (int)i;
    return -1;
}

const char *sim_mfr_name(int code)
{
    int i = mfrIndex(code);
    return i < 0 ? "Unknown manufacturer" : mfrCodes[i].name;
}

/* The title as <language-code>:<title>, as Iec7816_MfrCode.toString states */
int32_t nortavio_Iec7816_MfrCode_toString(int32_t code, char *buf, size_t size)
{
    char t[128];
    int i = mfrIndex(code);
    if (i >= 0)
        snprintf(t, sizeof t, "en:%s", mfrCodes[i].title);
    else
        snprintf(t, sizeof t, "en:Unknown manufacturer (0x%02X)", (unsigned)code);
    return sim_text(buf, size, t);
}

int32_t nortavio_EpcC1G2_MaskDesignerId_toString(int32_t id, char *buf, size_t size)
{
    char t[64];
    snprintf(t, sizeof t, "Unknown mask designer (%d)", id);
    for (size_t i = 0; i < sizeof mdIds / sizeof mdIds[0]; i++)
        if (mdIds[i].id == id)
            snprintf(t, sizeof t, "%s", mdIds[i].name);
    return sim_text(buf, size, t);
}

int32_t nortavio_Utility_LibInfo_libVersionMajor(void) { return LIB_MAJOR; }
int32_t nortavio_Utility_LibInfo_libVersionMinor(void) { return LIB_MINOR; }
int32_t nortavio_Utility_LibInfo_libVersionDevel(void) { return LIB_DEVEL; }

int32_t nortavio_Utility_LibInfo_libVersion(char *buf, size_t size)
{
    char t[64];
    snprintf(t, sizeof t, "nortavio-c-api %d.%d.%d (stand-in)", LIB_MAJOR, LIB_MINOR, LIB_DEVEL);
    return sim_text(buf, size, t);
}

int32_t nortavio_Utility_LibInfo_libVersionRevision(char *buf, size_t size)
{
    return sim_text(buf, size, "stand-in revision 1");
}

int32_t nortavio_Utility_LibInfo_getDependentLibVersions(char *buf, size_t size)
{
    char t[64];
    snprintf(t, sizeof t, "glibc %s", gnu_get_libc_version());
    return sim_text(buf, size, t);
}

/* The stand-in needs glibc 2.17 or later */
int32_t nortavio_Utility_LibInfo_evaluateLibDependencies(void)
{
    int major = 0, minor = 0;
    sscanf(gnu_get_libc_version(), "%d.%d", &major, &minor);
    return major > 2 || (major == 2 && minor >= 17);
}

static void hex(const uint8_t *b, size_t n, size_t max, char *out, size_t size)
{
    sim_hexstr(b, n < max ? n : max, out, size);
}

static void blob(char *out, size_t size, const char *name, int valid, size_t n, const uint8_t *data)
{
    char t[2 * NORTAVIO_INFO_DATA_LEN + 1];
    hex(data, n, NORTAVIO_INFO_DATA_LEN, t, sizeof t);
    if (valid)
        snprintf(out, size, "%s: %s\n", name, t);
}

static void lan(const Native_NORTAVIO_ReaderInfo_LanParam *l, const char *name, char *out, size_t size)
{
    const uint8_t *m = l->m_mac.m_array, *ip = l->m_ipAddressV4.m_array, *nm = l->m_netMaskV4.m_array,
                  *gw = l->m_gatewayV4.m_array;
    size_t n = 0;
    if (l->m_isMacValid)
        n += snprintf(out + n, size - n, "%s MAC address: %02X:%02X:%02X:%02X:%02X:%02X\n", name, m[0], m[1], m[2],
                      m[3], m[4], m[5]);
    if (l->m_isIpAddressValid && n < size)
        n += snprintf(out + n, size - n, "%s IPv4 address: %u.%u.%u.%u\n", name, ip[0], ip[1], ip[2], ip[3]);
    if (l->m_isNetMaskValid && n < size)
        n += snprintf(out + n, size - n, "%s network mask: %u.%u.%u.%u\n", name, nm[0], nm[1], nm[2], nm[3]);
    if (l->m_isGatewayValid && n < size)
        snprintf(out + n, size - n, "%s gateway: %u.%u.%u.%u\n", name, gw[0], gw[1], gw[2], gw[3]);
}

/* The text of one report section (mode as in ReaderInfo.cs), or "" when the record does not hold it */
void sim_info_section(const Native_NORTAVIO_ReaderInfo *ri, int mode, char *out, size_t size)
{
    char t[640], u[160];
    out[0] = 0;
    switch (mode) {
    case 0: {
        const Native_NORTAVIO_ReaderInfo_RfcFw *f = &ri->m_rfcFw;
        if (!f->m_isValid)
            break;
        nortavio_ReaderType_toString(((uint32_t)f->m_readerAssembly << 8) | f->m_swType, t, sizeof t);
        snprintf(out, size, "RF controller firmware: %u.%u.%u\nReader type: %s\nHardware type: 0x%02X\n"
                 "Transponder types: 0x%04X\nBuffer sizes: %zu receive, %zu transmit\nConfiguration id: %u\n",
                 f->m_majVer, f->m_minVer, f->m_devVer, t, f->m_hwType, f->m_trType, f->m_rxBufferSize,
                 f->m_txBufferSize, f->m_configId.m_id);
        break;
    }
    case 1:
        if (ri->m_accFw.m_isValid)
            snprintf(out, size, "ACC firmware: %u.%u.%u\nACC hardware type: 0x%02X\nEmbedded application: %u.%u.%u\n",
                     ri->m_accFw.m_majVer, ri->m_accFw.m_minVer, ri->m_accFw.m_devVer, ri->m_accFw.m_hwType,
                     ri->m_accFw.m_embAppMajVer, ri->m_accFw.m_embAppMinVer, ri->m_accFw.m_embAppDevVer);
        break;
    case 2:
        if (ri->m_usbFw.m_isValid)
            snprintf(out, size, "USB firmware: %u.%u.%u\nUSB hardware type: 0x%02X\n", ri->m_usbFw.m_majVer,
                     ri->m_usbFw.m_minVer, ri->m_usbFw.m_devVer, ri->m_usbFw.m_hwType);
        break;
    case 3:
        blob(out, size, "RF decoder", ri->m_rfDecoder.m_isValid, ri->m_rfDecoder.m_dataSize, ri->m_rfDecoder.m_data);
        break;
    case 4:
        blob(out, size, "Firmware functions", ri->m_fwFunction.m_isValid, ri->m_fwFunction.m_dataSize,
             ri->m_fwFunction.m_data);
        break;
    case 9:
        blob(out, size, "WLAN firmware", ri->m_wifiFw.m_isValid, ri->m_wifiFw.m_dataSize, ri->m_wifiFw.m_data);
        break;
    case 10:
        blob(out, size, "Bluetooth firmware", ri->m_bluetooth.m_isValid, ri->m_bluetooth.m_dataSize,
             ri->m_bluetooth.m_data);
        break;
    case 11:
        blob(out, size, "Barcode firmware", ri->m_barcodeFw.m_isValid, ri->m_barcodeFw.m_dataSize,
             ri->m_barcodeFw.m_data);
        break;
    case 5:
        if (ri->m_bootFw.m_isValid)
            snprintf(out, size, "Boot loader: %u.%u.%u\n", ri->m_bootFw.m_majVer, ri->m_bootFw.m_minVer,
                     ri->m_bootFw.m_devVer);
        break;
    case 6:
        if (ri->m_keyboardFw.m_isValid)
            snprintf(out, size, "Keyboard firmware: %u.%u\nKeyboard hardware: %u\nKeyboard status: 0x%04X\n",
                     ri->m_keyboardFw.m_majVer, ri->m_keyboardFw.m_minVer, ri->m_keyboardFw.m_hwVer,
                     ri->m_keyboardFw.m_status);
        break;
    case 7: {
        const Native_NORTAVIO_ReaderInfo_CprioFw *c = &ri->m_cprioFw;
        if (c->m_isValid)
            snprintf(out, size, "I/O controller firmware: %u.%u\nI/O controller hardware: %u\n"
                     "Inputs: %u, outputs: %u, relays: %u, signalers: %u\n", c->m_majVer, c->m_minVer, c->m_hwVer,
                     c->m_noOfInputs, c->m_noOfOutputs, c->m_noOfRelays, c->m_noOfSignalers);
        break;
    }
    case 8:
        hex(ri->m_cprTrDriver.m_supportedTagDriver, ri->m_cprTrDriver.m_supportedTagDriverSize,
            NORTAVIO_INFO_DATA_LEN, t, sizeof t);
        if (ri->m_cprTrDriver.m_isValid)
            snprintf(out, size, "Supported tag drivers: %s\n", t);
        break;
    case 16: {
        const Native_NORTAVIO_ReaderInfo_HwInfo *h = &ri->m_hwInfo;
        if (h->m_isValid)
            snprintf(out, size, "Hardware info: 0x%04X\nD-hardware: 0x%04X\nA-hardware: 0x%04X\nFrequency: 0x%02X\n"
                     "Port types: 0x%02X\nRF controller info: 0x%02X\n", h->m_hwInfo, h->m_dHw, h->m_aHw,
                     h->m_frequency, h->m_portTypes, h->m_rfcInfo);
        break;
    }
    case 17:
        hex(ri->m_samInfo.m_slotInfo, ri->m_samInfo.m_slotInfoSize, NORTAVIO_INFO_DATA_LEN, t, sizeof t);
        if (ri->m_samInfo.m_isValid)
            snprintf(out, size, "SAM slots: %s\n", t);
        break;
    case 18:
        if (ri->m_cpuInfo.m_isValid)
            snprintf(out, size, "CPU manufacturer: 0x%02X\nCPU type: 0x%04X\nCPU revision: %u\nFlash size: %zu bytes\n",
                     ri->m_cpuInfo.m_manufacturerId, ri->m_cpuInfo.m_cpuTypeId, ri->m_cpuInfo.m_revision,
                     ri->m_cpuInfo.m_flashSize);
        break;
    case 21:
        if (ri->m_rfStackFw.m_isValid)
            snprintf(out, size, "RF stack: %u.%u\nISO 7816 stack: %u.%u\n", ri->m_rfStackFw.m_rfStackMajVer,
                     ri->m_rfStackFw.m_rfStackMinVer, ri->m_rfStackFw.m_iso7816StackMajVer,
                     ri->m_rfStackFw.m_iso7816StackMinVer);
        break;
    case 22:
        if (ri->m_idtFw.m_isValid)
            snprintf(out, size, "IDT firmware: %u.%u\n", ri->m_idtFw.m_majVer, ri->m_idtFw.m_minVer);
        break;
    case 32: {
        const Native_NORTAVIO_ReaderInfo_OsFw *o = &ri->m_osFw;
        if (o->m_isValid)
            snprintf(out, size, "Operating system: %u.%u.%u\nApplication: %u.%u.%u\n", o->m_majFwOsVer,
                     o->m_minFwOsVer, o->m_devFwOsVer, o->m_majFwAppVer, o->m_minFwAppVer, o->m_devFwAppVer);
        break;
    }
    case 64: case 65: {
        const Native_NORTAVIO_ReaderInfo_CfgInfo *c = mode == 64 ? &ri->m_rdCfgInfo : &ri->m_wrCfgInfo;
        hex(c->m_permissions, c->m_permissionsSize, NORTAVIO_INFO_DATA_LEN, t, sizeof t);
        if (c->m_isValid)
            snprintf(out, size, "%s configuration pages: %zu\nPermissions: %s\n", mode == 64 ? "Readable" : "Writable",
                     c->m_noOfCfgPages, t);
        break;
    }
    case 80: case 84:
        lan(mode == 80 ? &ri->m_lanInfo : &ri->m_wlanInfo, mode == 80 ? "LAN" : "WLAN", out, size);
        break;
    case 88: {
        const uint8_t *m = ri->m_bluetoothConnection.m_mac;
        if (ri->m_bluetoothConnection.m_isValid)
            snprintf(out, size, "Bluetooth flags: 0x%02X\nBluetooth MAC address: %02X:%02X:%02X:%02X:%02X:%02X\n",
                     ri->m_bluetoothConnection.m_flags, m[0], m[1], m[2], m[3], m[4], m[5]);
        break;
    }
    case 96:
        if (ri->m_ioCap.m_isValid)
            snprintf(out, size, "Inputs: %u, outputs: %u, relays: %u\n", ri->m_ioCap.m_noOfInputs,
                     ri->m_ioCap.m_noOfOutputs, ri->m_ioCap.m_noOfRelays);
        break;
    case 97: {
        const Native_NORTAVIO_ReaderInfo_PeriphDev *p = &ri->m_periphDev;
        size_t n = snprintf(t, sizeof t, "Peripheral devices:");
        for (size_t i = 0; i < p->m_addressesSize && i < NORTAVIO_PERIPH_ADDR_LEN && n < sizeof t; i++)
            n += snprintf(t + n, sizeof t - n, " type 0x%02X at bus address %u%s", p->m_addresses[i].m_type,
                          p->m_addresses[i].m_busAddr, i + 1 < p->m_addressesSize ? "," : "");
        if (p->m_isValid)
            snprintf(out, size, "%s\n", t);
        break;
    }
    case 128: {
        const Native_NORTAVIO_ReaderInfo_DeviceInfo *d = &ri->m_deviceInfo;
        snprintf(u, sizeof u, "Scanner ID: %.100s\n", d->m_scannerId);
        if (d->m_isValid)
            snprintf(out, size, "Device ID: %08X\nCustom licence: 0x%08X\nFirmware licence: 0x%04X\n%s",
                     d->m_deviceId, d->m_licenseCustom, d->m_licenseFw, d->m_isValidScannerId ? u : "");
        break;
    }
    }
}

int32_t nortavio_readerInfo_getPartialReport(const Native_NORTAVIO_ReaderInfoWithReport *info, char *buf,
                                             size_t size, int32_t mode)
{
    char t[1024];
    sim_info_section(&info->readerInfo, mode, t, sizeof t);
    return sim_text(buf, size, t);
}
