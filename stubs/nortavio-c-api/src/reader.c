/*
 * Stand-in for the reader vendor's nortavio-c-api (see README.md): reader modules (create,
 * connect to a reader of the field file, last error, reader info and its report), the USB
 * connector, and the texts of error codes, reader statuses, reader types and transponder types.
 */
#include "modules.h"
#include <stdio.h>
#include <stdlib.h>
#include <string.h>

static sim_module **modules;
static int nmodules;

static const struct { int code; const char *text; } texts[] = {
    { 0, "OK" },
    { -101, "Unknown reader type" }, { -102, "Payload length error" }, { -103, "Payload builder error" },
    { -104, "Payload parser error" }, { -105, "Unsupported address mode" }, { -106, "Reader is busy" },
    { -110, "Configuration size mismatch" }, { -111, "Configuration read error" },
    { -112, "Configuration write error" }, { -113, "Configuration parameter error" },
    { -114, "Configuration memory not available" }, { -120, "Command parameter error" },
    { -121, "Command parameter does not fit the reader" }, { -122, "Function not supported" },
    { -123, "Out of memory" }, { -124, "No data" }, { -125, "Response processing error" },
    { -126, "Tag command failed" }, { -130, "File read error" }, { -131, "File write error" },
    { -132, "File delete error" }, { -133, "Invalid file id" }, { -181, "Buffer too small" },
    { -182, "Invalid reader handle or no reader connected" }, { -183, "Cannot create tag handler" },
    { -184, "Corrupted data" }, { -185, "Invalid hex string" }, { -186, "Invalid pointer" },
    { -187, "Index out of range" }, { -188, "Java null parameter" },
    { -189, "Java internal error" }, { -190, "Memory allocation error" },
    { 1, "No transponder" }, { 2, "Wrong transponder data" }, { 3, "Transponder write error" },
    { 4, "Transponder address error" }, { 5, "Wrong transponder type" }, { 6, "Transponder read error" },
    { 7, "Transponder not selected" }, { 8, "Transponder authentication error" },
    { 9, "Transponder range error" }, { 10, "Transponder changed" }, { 11, "Transponder collision" },
    { 14, "General error" }, { 15, "Reader busy" }, { 128, "Unknown command" },
    { 129, "Protocol length error" }, { 130, "Command not available" }, { 131, "RF communication error" },
    { 149, "ISO error" }, { 150, "ISO 14443 error" },
    { 12, "Weak transponder collision" }, { 16, "EEPROM error" }, { 17, "EEPROM range error" },
    { 19, "EEPROM login request" }, { 20, "EEPROM login error" }, { 21, "EEPROM read protection" },
    { 22, "EEPROM write protection" }, { 23, "Firmware activation required" }, { 24, "Wrong firmware" },
    { 25, "Crypto processing error" }, { 32, "External device error" }, { 49, "No SAM" },
    { 50, "SAM not active" }, { 51, "SAM is active" }, { 52, "SAM protocol not supported" },
    { 53, "SAM communication error" }, { 54, "SAM timeout" }, { 64, "Data file not open" },
    { 65, "Data file is open" }, { 66, "Data file I/O error" }, { 67, "Data file length error" },
    { 68, "Data file certificate error" }, { 76, "User login blocked" }, { 77, "User login required" },
    { 78, "User login error" }, { 79, "User logout error" }, { 132, "RF warning" },
    { 133, "Synchronization error" }, { 134, "Unsupported command option" }, { 144, "Data table overrun" },
    { 146, "Data table has no data" }, { 147, "Data table overflow" }, { 148, "More data" },
    { 151, "Crypto processing error" }, { 241, "Hardware warning" }, { 242, "Initialization warning" },
    { 248, "Internal process cancelled" },
};

/* Reader types the stand-in knows: (readerAssembly << 8) | swType, name, HF/UHF and standards */
enum { HF = 1, UHF = 2, ISO14443 = 4, ISO15693 = 8, ISO18000_3M3 = 16, EPCC1G2 = 32 };
static const struct { uint32_t type; const char *name; int flags; } readerTypes[] = {
    { 0x0105, "HF USB Reader (simulated)", HF | ISO15693 },
    { 0x0204, "HF ISO 14443 Reader (simulated)", HF | ISO14443 },
    { 0x0206, "HF Multi-Standard Reader (simulated)", HF | ISO14443 | ISO15693 | ISO18000_3M3 },
    { 0x0341, "UHF EPC Reader (simulated)", UHF | EPCC1G2 },
};

static const struct { int type; const char *name; } trTypes[] = {
    { 0, "I-Code1" }, { 3, "ISO 15693" }, { 4, "ISO 14443-A" }, { 5, "ISO 14443-B" }, { 8, "Jewel" },
    { 9, "ISO 18000-3M3" }, { 10, "SR176" }, { 11, "SRIxx" }, { 13, "FeliCa" }, { 16, "Innovatron" },
    { 17, "ASK CTx" }, { 131, "EM4222" }, { 132, "EPC Class 1 Gen 2" }, { 194, "Barcode" },
};

const char *sim_status_text(int code)
{
    for (size_t i = 0; i < sizeof texts / sizeof texts[0]; i++)
        if (texts[i].code == code)
            return texts[i].text;
    return code < 0 ? "Unknown error" : "Unknown reader status";
}

int32_t nortavio_ErrorCode_toString(int32_t code, char *buf, size_t size) { return sim_text(buf, size, sim_status_text(code)); }
int32_t nortavio_ReaderStatus_toString(int32_t code, char *buf, size_t size) { return sim_text(buf, size, sim_status_text(code)); }

const char *sim_transponder_name(int type)
{
    for (size_t i = 0; i < sizeof trTypes / sizeof trTypes[0]; i++)
        if (trTypes[i].type == type)
            return trTypes[i].name;
    return "Unknown transponder type";
}

int32_t nortavio_TransponderType_toString(uint32_t type, char *buf, size_t size)
{
    return sim_text(buf, size, sim_transponder_name((int)type));
}

static int readerFlags(uint32_t type)
{
    for (size_t i = 0; i < sizeof readerTypes / sizeof readerTypes[0]; i++)
        if (readerTypes[i].type == type)
            return readerTypes[i].flags;
    return 0;
}

static void readerTypeText(uint32_t type, char *out, size_t size)
{
    for (size_t i = 0; i < sizeof readerTypes / sizeof readerTypes[0]; i++)
        if (readerTypes[i].type == type) {
            snprintf(out, size, "%s", readerTypes[i].name);
            return;
        }
    snprintf(out, size, "Unknown (0x%04X)", type);
}

int32_t nortavio_ReaderType_toString(uint32_t type, char *buf, size_t size)
{
    char t[64];
    readerTypeText(type, t, sizeof t);
    return sim_text(buf, size, t);
}

int32_t nortavio_ReaderType_isHfReader(uint32_t t) { return (readerFlags(t) & HF) != 0; }
int32_t nortavio_ReaderType_isUhfReader(uint32_t t) { return (readerFlags(t) & UHF) != 0; }
int32_t nortavio_ReaderType_isISO14443Reader(uint32_t t) { return (readerFlags(t) & ISO14443) != 0; }
int32_t nortavio_ReaderType_isISO15693Reader(uint32_t t) { return (readerFlags(t) & ISO15693) != 0; }
int32_t nortavio_ReaderType_isISO180003m3Reader(uint32_t t) { return (readerFlags(t) & ISO18000_3M3) != 0; }
int32_t nortavio_ReaderType_isEPCC1G2Reader(uint32_t t) { return (readerFlags(t) & EPCC1G2) != 0; }

void nortavio_Connector_setUsb(Native_NORTAVIO_Connector *c, uint32_t deviceId, int32_t useWinUsb)
{
    c->m_connectType = SIM_CONN_USB;
    c->m_usbDeviceId = deviceId;
    c->m_usbUseFlags = useWinUsb ? 0 : 1;
}

sim_module *sim_module_get(int handle)
{
    return handle > 0 && handle <= nmodules ? modules[handle - 1] : NULL;
}

sim_rec *sim_module_reader(sim_module *m)
{
    return m && m->connected ? sim_find_reader(m->conn, m->usbId, m->host, m->port) : NULL;
}

int sim_module_status(sim_module *m, int status)
{
    if (m) {
        m->lastError = status;
        snprintf(m->lastText, sizeof m->lastText, "%s", sim_status_text(status));
    }
    return status;
}

int32_t nortavio_createReaderModule(int32_t mode)
{
    sim_lock();
    sim_module *m = calloc(1, sizeof *m);
    modules = realloc(modules, (nmodules + 1) * sizeof *modules);
    modules[nmodules++] = m;
    m->handle = nmodules;
    m->mode = mode;
    m->usageMode = 1;
    m->queue = (sim_queue){ NULL, sizeof(sim_item), 0, 1000 };
    sim_unlock();
    return m->handle;
}

void nortavio_destroyReaderModule(int32_t handle)
{
    mod_async_stop(handle);
    sim_lock();
    sim_module *m = sim_module_get(handle);
    if (m) {
        free(m->table);
        free(m->queue.v);
        free(m);
        modules[handle - 1] = NULL;
    }
    sim_unlock();
}

int32_t nortavio_readerModule_connect(int32_t handle, const Native_NORTAVIO_Connector *c)
{
    sim_lock();
    sim_sync();
    sim_module *m = sim_module_get(handle);
    int st = SIM_ERR_READER_HANDLE;
    if (m) {
        m->connected = 0;
        const char *addr = sim_connector_addr(c);
        if (!addr) {
            st = sim_module_status(m, SIM_ERR_NOT_SUPPORTED);
        } else if (!sim_find_reader(c->m_connectType, c->m_usbDeviceId, addr, c->m_tcpPort)) {
            st = sim_module_status(m, SIM_ERR_COMMAND_PARAMETER);
            if (c->m_connectType == SIM_CONN_USB)
                snprintf(m->lastText, sizeof m->lastText, "No reader with USB device id %08X", c->m_usbDeviceId);
            else if (c->m_connectType == SIM_CONN_TCP || c->m_connectType == SIM_CONN_TLS)
                snprintf(m->lastText, sizeof m->lastText, "No reader at %.64s:%d", addr, c->m_tcpPort);
            else
                snprintf(m->lastText, sizeof m->lastText, "No reader at %.64s", addr);
        } else {
            m->connected = 1;
            m->conn = c->m_connectType;
            m->usbId = c->m_usbDeviceId;
            snprintf(m->host, sizeof m->host, "%.63s", addr);
            m->port = c->m_tcpPort;
            m->ntable = m->queue.n = 0;
            st = sim_module_status(m, SIM_OK);
        }
    }
    sim_unlock();
    return st;
}

int32_t nortavio_readerModule_lastError(int32_t handle)
{
    sim_lock();
    sim_module *m = sim_module_get(handle);
    int st = m ? m->lastError : SIM_ERR_READER_HANDLE;
    sim_unlock();
    return st;
}

int32_t nortavio_readerModule_lastErrorStatusText(int32_t handle, char *buf, size_t size)
{
    sim_lock();
    sim_module *m = sim_module_get(handle);
    int st = m ? sim_text(buf, size, m->lastText) : SIM_ERR_READER_HANDLE;
    sim_unlock();
    return st;
}

int32_t nortavio_readerModule_info(int32_t handle, Native_NORTAVIO_ReaderInfoWithReport *info)
{
    sim_lock();
    sim_module *m;
    sim_rec *r = mod_reader(handle, &m);
    int st = SIM_ERR_READER_HANDLE;
    if (r) {
        Native_NORTAVIO_ReaderInfo *ri = &info->readerInfo;
        char t[1024];
        memset(info, 0, sizeof *info);
        ri->m_rfcFw.m_isValid = 1;
        ri->m_rfcFw.m_majVer = 1;
        ri->m_rfcFw.m_readerAssembly = (uint8_t)(r->type >> 8);
        ri->m_rfcFw.m_swType = (uint8_t)r->type;
        ri->m_usbFw.m_isValid = r->conn == SIM_CONN_USB;
        ri->m_usbFw.m_majVer = 1;
        ri->m_deviceInfo.m_isValid = 1;
        ri->m_deviceInfo.m_deviceId = r->conn == SIM_CONN_USB ? r->usbId : (uint32_t)strtoul(r->serial, NULL, 16);
        snprintf(info->report, sizeof info->report, "Simulated reader, serial number %s\n", r->serial);
        for (int mode = 0; mode <= 128; mode++) {
            sim_info_section(ri, mode, t, sizeof t);
            strncat(info->report, t, sizeof info->report - strlen(info->report) - 1);
        }
        st = SIM_OK;
    }
    st = sim_module_status(m, st);
    sim_unlock();
    return st;
}
