/*
 * Stand-in for the reader vendor's nortavio-c-api (see README.md): the configuration (Config) of a
 * simulated reader. The reader holds 64 pages of 16 bytes in RAM and in EEPROM for each of its
 * 4 configuration profiles (setConfigurationProfile picks one); a ReaderModule holds its own copy
 * of both, each page read from the reader when first needed. Named parameters (table below) are
 * got and set in that copy, change also writes their page to the reader; persistent picks the
 * EEPROM copy. Files hold pages and the custom data in a small XML format. A reader line with
 * `password=<hex>` refuses its configuration until readerLogin gives that password.
 */
#include "modules.h"
#include <stdio.h>
#include <stdlib.h>
#include <string.h>

enum { PAGES = 64, PAGE = 16, PROFILES = 4, RAM = 1, EEPROM = 2 };
enum { K_BOOL, K_U8, K_U32, K_ANY };
enum { OP_READ, OP_WRITE, OP_RESET, OP_APPLY };

typedef struct param { const char *name; size_t page, byte, len, bit, bits; int text; const char *def; } param;
static const param params[] = {
    { "OperatingMode.Mode", 1, 0, 1, 0, 0, 0, "00" },
    { "OperatingMode.BufferedReadMode.DataBlocks.FirstBlock", 1, 1, 1, 0, 0, 0, "00" },
    { "OperatingMode.BufferedReadMode.DataBlocks.NoOfBlocks", 1, 2, 1, 0, 0, 0, "01" },
    { "AirInterface.Antenna.HF.No1.Enable", 3, 0, 1, 0, 1, 0, "01" },
    { "AirInterface.Antenna.HF.No1.OutputPower", 3, 1, 1, 0, 0, 0, "08" },
    { "AirInterface.TimeLimit", 3, 4, 4, 0, 0, 0, "000003E8" },
    { "HostInterface.LAN.Hostname", 40, 0, 16, 0, 0, 1, "73696D2D726561646572" },
    { "HostInterface.LAN.IPv4.IP_Address", 41, 0, 4, 0, 0, 0, "C0A8000A" },
};

typedef struct cfgReader { int init, profile; uint8_t mem[PROFILES][2][PAGES][PAGE]; } cfgReader;
typedef struct cfgModule {
    mod_node n;
    int login;
    uint8_t host[2][PAGES][PAGE], loaded[2][PAGES], changed[2][PAGES];
} cfgModule;

/* A call's view of one parameter: the module, both memories, and the parameter's bytes in the copy */
typedef struct ctx { sim_module *m; cfgReader *rd; cfgModule *ms; const param *p; uint8_t *b; int mem; } ctx;

static mod_node *modules;

static void defaults(uint8_t *page, size_t no)
{
    memset(page, 0, PAGE);
    for (size_t i = 0; i < sizeof params / sizeof params[0]; i++)
        if (params[i].page == no)
            sim_hex(params[i].def, page + params[i].byte, params[i].len);
}

static cfgReader *reader(sim_rec *r)
{
    cfgReader *c = sim_reader_state(r, "config", sizeof *c);
    for (size_t i = 0; !c->init && i < PROFILES * 2 * PAGES; i++)
        defaults(c->mem[i / (2 * PAGES)][i / PAGES % 2][i % PAGES], i % PAGES);
    c->init = 1;
    return c;
}

static const param *find(const char *name)
{
    for (size_t i = 0; name && i < sizeof params / sizeof params[0]; i++)
        if (!strcmp(params[i].name, name))
            return &params[i];
    return NULL;
}

static uint32_t value(const param *p, const uint8_t *b)
{
    uint32_t v = 0;
    if (p->bits)
        return (b[0] >> p->bit) & ((1u << p->bits) - 1);
    for (size_t i = 0; i < p->len; i++)
        v = v << 8 | b[i];
    return v;
}

static int isHex(const char *s)
{
    return s && strlen(s) % 2 == 0 && strspn(s, "0123456789ABCDEFabcdef") == strlen(s);
}

int mod_cfg_value(sim_rec *r, const char *name, uint32_t *v)
{
    const param *p = find(name);
    cfgReader *c = reader(r);
    if (p)
        *v = value(p, c->mem[c->profile][0][p->page] + p->byte);
    return p ? SIM_OK : SIM_ERR_CONFIG_PARAMETER;
}

/* The reader's and the module's configuration; -182, or status 19 until the reader's login */
static int begin(int32_t handle, ctx *c)
{
    sim_rec *r = mod_reader(handle, &c->m);
    if (!r)
        return SIM_ERR_READER_HANDLE;
    c->rd = reader(r);
    c->ms = mod_module_state(&modules, handle, sizeof *c->ms, 0);
    return sim_get(r, "password") && !c->ms->login ? SIM_ST_LOGIN_REQUEST : SIM_OK;
}

/* Finds a parameter that the accessor kind fits and its bytes in the copy, reading its page once */
static int para(ctx *c, int32_t handle, const char *name, int persistent, int kind)
{
    int st = begin(handle, c);
    c->p = find(name);
    if (!st && (!c->p || (kind == K_BOOL && c->p->bits != 1) || (kind == K_U8 && !c->p->bits && c->p->len != 1) ||
                (kind == K_U32 && !c->p->bits && c->p->len > 4)))
        st = SIM_ERR_CONFIG_PARAMETER;
    if (st)
        return st;
    c->mem = persistent != 0;
    size_t pg = c->p->page;
    if (!c->ms->loaded[c->mem][pg])
        memcpy(c->ms->host[c->mem][pg], c->rd->mem[c->rd->profile][c->mem][pg], PAGE);
    c->ms->loaded[c->mem][pg] = 1;
    c->b = c->ms->host[c->mem][pg] + c->p->byte;
    return SIM_OK;
}

/* After a set: the page is changed in the copy, or (change) written to the reader too */
static void stored(ctx *c, int change)
{
    size_t pg = c->p->page;
    if (change)
        memcpy(c->rd->mem[c->rd->profile][c->mem][pg], c->ms->host[c->mem][pg], PAGE);
    c->ms->changed[c->mem][pg] = !change;
}

static int32_t getNum(int32_t handle, const char *name, int persistent, int kind, uint32_t *v, const char *what)
{
    sim_lock();
    ctx c;
    int st = para(&c, handle, name, persistent, kind);
    *v = st ? 0 : value(c.p, c.b);
    st = mod_done(c.m, st, what);
    sim_unlock();
    return st;
}

static int32_t setNum(int32_t handle, const char *name, int persistent, int kind, uint32_t v, int change,
                      const char *what)
{
    sim_lock();
    ctx c;
    int st = para(&c, handle, name, persistent, kind);
    uint32_t mask = st ? 0 : c.p->bits ? (1u << c.p->bits) - 1 : c.p->len < 4 ? (1u << 8 * c.p->len) - 1 : ~0u;
    if (!st && v > mask)
        st = SIM_ERR_COMMAND_PARAMETER;
    if (!st && c.p->bits)
        c.b[0] = (uint8_t)((c.b[0] & ~(mask << c.p->bit)) | v << c.p->bit);
    for (size_t i = !st && !c.p->bits ? c.p->len : 0; i-- > 0; v >>= 8)
        c.b[i] = (uint8_t)v;
    if (!st)
        stored(&c, change);
    st = mod_done(c.m, st, what);
    sim_unlock();
    return st;
}

/* Sets a parameter's bytes: as many as it has, or up to that many for a text */
static int32_t setData(int32_t handle, const char *name, int persistent, const uint8_t *d, size_t n, int badHex,
                       int change, const char *what)
{
    sim_lock();
    ctx c;
    int st = para(&c, handle, name, persistent, K_ANY);
    if (!st && badHex)
        st = SIM_ERR_HEX;
    else if (!st && (n > c.p->len || (!c.p->text && n != c.p->len)))
        st = SIM_ERR_COMMAND_PARAMETER;
    if (!st) {
        memset(c.b, 0, c.p->len);
        memcpy(c.b, d, n);
        stored(&c, change);
    }
    st = mod_done(c.m, st, what);
    sim_unlock();
    return st;
}

static int32_t setHex(int32_t handle, const char *name, const char *hex, int persistent, int change, const char *what)
{
    uint8_t d[PAGE];
    size_t n = isHex(hex) && strlen(hex) <= 2 * PAGE ? sim_hex(hex, d, PAGE) : PAGE + 1;
    return setData(handle, name, persistent, d, n, !isHex(hex), change, what);
}

int32_t nortavio_config_getBooleanConfigPara(int32_t h, const char *name, nortavio_bool *data, nortavio_bool persistent)
{
    uint32_t v;
    int st = getNum(h, name, persistent, K_BOOL, &v, "getBooleanConfigPara");
    *data = (nortavio_bool)v;
    return st;
}

int32_t nortavio_config_getUint8ConfigPara(int32_t h, const char *name, uint8_t *data, nortavio_bool persistent)
{
    uint32_t v;
    int st = getNum(h, name, persistent, K_U8, &v, "getUint8ConfigPara");
    *data = (uint8_t)v;
    return st;
}

int32_t nortavio_config_getUint32ConfigPara(int32_t h, const char *name, uint32_t *data, nortavio_bool persistent)
{
    return getNum(h, name, persistent, K_U32, data, "getUint32ConfigPara");
}

int32_t nortavio_config_getByteArrayConfigPara(int32_t h, const char *name, sim_buffer *data, nortavio_bool persistent)
{
    sim_lock();
    ctx c;
    int st = para(&c, h, name, persistent, K_ANY);
    if (!st)
        sim_buf_set(data, c.b, c.p->len);
    st = mod_done(c.m, st, "getByteArrayConfigPara");
    sim_unlock();
    return st;
}

/* A text parameter gives its text, any other its bytes in hex */
int32_t nortavio_config_getStringConfigPara(int32_t h, const char *name, char *val, size_t size, nortavio_bool persistent)
{
    sim_lock();
    ctx c;
    char t[2 * PAGE + 1];
    int st = para(&c, h, name, persistent, K_ANY);
    if (!st && c.p->text)
        snprintf(t, sizeof t, "%.*s", (int)c.p->len, (const char *)c.b);
    else if (!st)
        sim_hexstr(c.b, c.p->len, t, sizeof t);
    if (!st)
        st = sim_text(val, size, t);
    st = mod_done(c.m, st, "getStringConfigPara");
    sim_unlock();
    return st;
}

int32_t nortavio_config_setBooleanConfigPara(int32_t h, const char *name, nortavio_bool data, nortavio_bool persistent)
{
    return setNum(h, name, persistent, K_BOOL, data != 0, 0, "setBooleanConfigPara");
}

int32_t nortavio_config_setUint8ConfigPara(int32_t h, const char *name, uint8_t data, nortavio_bool persistent)
{
    return setNum(h, name, persistent, K_U8, data, 0, "setUint8ConfigPara");
}

int32_t nortavio_config_setUint32ConfigPara(int32_t h, const char *name, uint32_t data, nortavio_bool persistent)
{
    return setNum(h, name, persistent, K_U32, data, 0, "setUint32ConfigPara");
}

int32_t nortavio_config_setByteArrayConfigPara(int32_t h, const char *name, const sim_buffer *data, nortavio_bool persistent)
{
    return setData(h, name, persistent, data->data, data->size, 0, 0, "setByteArrayConfigPara");
}

int32_t nortavio_config_setHexStringConfigPara(int32_t h, const char *name, const char *data, nortavio_bool persistent)
{
    return setHex(h, name, data, persistent, 0, "setHexStringConfigPara");
}

int32_t nortavio_config_changeBooleanConfigPara(int32_t h, const char *name, nortavio_bool data, nortavio_bool persistent)
{
    return setNum(h, name, persistent, K_BOOL, data != 0, 1, "changeBooleanConfigPara");
}

int32_t nortavio_config_changeUint8ConfigPara(int32_t h, const char *name, uint8_t data, nortavio_bool persistent)
{
    return setNum(h, name, persistent, K_U8, data, 1, "changeUint8ConfigPara");
}

int32_t nortavio_config_changeUint32ConfigPara(int32_t h, const char *name, uint32_t data, nortavio_bool persistent)
{
    return setNum(h, name, persistent, K_U32, data, 1, "changeUint32ConfigPara");
}

int32_t nortavio_config_changeByteArrayConfigPara(int32_t h, const char *name, const sim_buffer *data, nortavio_bool persistent)
{
    return setData(h, name, persistent, data->data, data->size, 0, 1, "changeByteArrayConfigPara");
}

int32_t nortavio_config_changeHexStringConfigPara(int32_t h, const char *name, const char *data, nortavio_bool persistent)
{
    return setHex(h, name, data, persistent, 1, "changeHexStringConfigPara");
}

int32_t nortavio_config_hasConfigPara(int32_t h, const char *name, Native_NORTAVIO_ConfigParamInfo *info, nortavio_bool *has)
{
    const param *p = find(name);
    memset(info, 0, sizeof *info);
    *has = p != NULL;
    if (p)
        *info = (Native_NORTAVIO_ConfigParamInfo){ p->page, p->byte, p->len, p->bit, p->bits };
    sim_lock();
    int st = sim_module_get(h) ? SIM_OK : SIM_ERR_READER_HANDLE;
    sim_unlock();
    return st;
}

/* Moves pages (one, or all) of the memories in the mask between the reader and the module's copy */
static int32_t pages(int32_t handle, size_t page, int all, int mems, int op, const char *what)
{
    sim_lock();
    ctx c;
    int st = begin(handle, &c);
    if (!st && !all && page >= PAGES)
        st = SIM_ERR_INDEX;
    for (int k = 0; k < 2 && !st; k++)
        if (op == OP_WRITE && !all && (mems >> k & 1) && !c.ms->loaded[k][page])
            st = SIM_ERR_CONFIG_MEM;
    for (size_t i = 0; i < 2 * PAGES && !st; i++) {
        int k = (int)(i / PAGES);
        size_t pg = i % PAGES;
        uint8_t *dev = c.rd->mem[c.rd->profile][k][pg], *host = c.ms->host[k][pg];
        if (!(mems >> k & 1) || (!all && pg != page))
            continue;
        if (op == OP_READ) {
            memcpy(host, dev, PAGE);
            c.ms->loaded[k][pg] = 1;
            c.ms->changed[k][pg] = 0;
        } else if (op == OP_RESET) {
            defaults(dev, pg);
        } else if (c.ms->loaded[k][pg] && (op == OP_WRITE || c.ms->changed[k][pg])) {
            memcpy(dev, host, PAGE);
            c.ms->changed[k][pg] = 0;
        }
    }
    st = mod_done(c.m, st, what);
    sim_unlock();
    return st;
}

#define MEMS(persistent) ((persistent) ? EEPROM : RAM)

int32_t nortavio_config_readConfigurationPage(int32_t h, size_t page, int32_t persistent)
{
    return pages(h, page, 0, MEMS(persistent), OP_READ, "readConfigurationPage");
}

int32_t nortavio_config_writeConfigurationPage(int32_t h, size_t page, int32_t persistent)
{
    return pages(h, page, 0, MEMS(persistent), OP_WRITE, "writeConfigurationPage");
}

int32_t nortavio_config_resetConfigurationPage(int32_t h, size_t page, int32_t persistent)
{
    return pages(h, page, 0, MEMS(persistent), OP_RESET, "resetConfigurationPage");
}

int32_t nortavio_config_readCompleteConfiguration(int32_t h, int32_t persistent)
{
    return pages(h, 0, 1, MEMS(persistent), OP_READ, "readCompleteConfiguration");
}

int32_t nortavio_config_writeCompleteConfiguration(int32_t h, int32_t persistent)
{
    return pages(h, 0, 1, MEMS(persistent), OP_WRITE, "writeCompleteConfiguration");
}

int32_t nortavio_config_resetCompleteConfiguration(int32_t h, int32_t persistent)
{
    return pages(h, 0, 1, MEMS(persistent), OP_RESET, "resetCompleteConfiguration");
}

/* Writes the pages set since they were read */
int32_t nortavio_config_applyConfiguration(int32_t h, int32_t persistent)
{
    return pages(h, 0, 1, MEMS(persistent), OP_APPLY, "applyConfiguration");
}

/* ReaderResetMode: Ram 0 resets RAM, Persistent 1 RAM and EEPROM */
int32_t nortavio_config_resetCompleteConfigurationWithMode(int32_t h, int32_t mode)
{
    if (mode != 0 && mode != 1) {
        sim_lock();
        int st = mod_done(sim_module_get(h), SIM_ERR_COMMAND_PARAMETER, "resetCompleteConfiguration");
        sim_unlock();
        return st;
    }
    return pages(h, 0, 1, mode ? RAM | EEPROM : RAM, OP_RESET, "resetCompleteConfiguration");
}

int32_t nortavio_config_setConfigurationProfile(int32_t h, int32_t profileId)
{
    sim_lock();
    ctx c;
    int st = begin(h, &c);
    if (!st && (profileId < 0 || profileId >= PROFILES))
        st = SIM_ERR_COMMAND_PARAMETER;
    if (!st)
        c.rd->profile = profileId;
    st = mod_done(c.m, st, "setConfigurationProfile");
    sim_unlock();
    return st;
}

/* Compares the password (hex) with the reader's, 00000000 when its line gives none */
int32_t nortavio_config_readerLoginA0(int32_t h, const char *password)
{
    sim_lock();
    ctx c;
    int st = begin(h, &c);
    if (st == SIM_OK || st == SIM_ST_LOGIN_REQUEST) {
        const char *want = sim_get(sim_module_reader(c.m), "password");
        uint8_t a[32], b[32];
        size_t na = sim_hex(want ? want : "00000000", a, sizeof a);
        st = !isHex(password) ? SIM_ERR_HEX
           : sim_hex(password, b, sizeof b) == na && !memcmp(a, b, na) ? SIM_OK : SIM_ST_LOGIN_ERROR;
        c.ms->login = st == SIM_OK;
    }
    st = mod_done(c.m, st, "readerLoginA0");
    sim_unlock();
    return st;
}

static void putText(FILE *f, const char *tag, const char *s)
{
    fprintf(f, "  <%s>", tag);
    for (; *s; s++)
        fputs(*s == '&' ? "&amp;" : *s == '<' ? "&lt;" : *s == '>' ? "&gt;" : (char[]){ *s, 0 }, f);
    fprintf(f, "</%s>\n", tag);
}

static void getText(const char *line, const char *tag, char *out)
{
    static const char *ent[] = { "&amp;", "&", "&lt;", "<", "&gt;", ">" };
    char start[32];
    snprintf(start, sizeof start, "<%s>", tag);
    const char *s = strstr(line, start);
    size_t n = 0;
    for (s = s ? s + strlen(start) : NULL; s && *s && *s != '<' && n + 1 < NORTAVIO_STRING_LEN; n++) {
        size_t e = 0;
        while (e < 6 && strncmp(s, ent[e], strlen(ent[e])))
            e += 2;
        out[n] = e < 6 ? ent[e + 1][0] : *s;
        s += e < 6 ? strlen(ent[e]) : 1;
    }
    if (s)
        out[n] = 0;
}

/* Writes the custom data and the pages (those loaded, when given) of both memories */
static int save(const char *file, const Native_NORTAVIO_CustomXmlData *cx, uint8_t (*mem)[PAGES][PAGE],
                uint8_t (*loaded)[PAGES])
{
    FILE *f = file ? fopen(file, "w") : NULL;
    char t[2 * PAGE + 1];
    if (!f)
        return SIM_ERR_FILE_WRITE;
    fprintf(f, "<?xml version=\"1.0\" encoding=\"UTF-8\"?>\n<ReaderConfiguration>\n");
    putText(f, "ProgramName", cx->m_programName);
    putText(f, "ProgramVersion", cx->m_programVersion);
    putText(f, "Comment", cx->m_comment);
    for (size_t i = 0; i < 2 * PAGES; i++)
        if (!loaded || loaded[i / PAGES][i % PAGES]) {
            sim_hexstr(mem[i / PAGES][i % PAGES], PAGE, t, sizeof t);
            fprintf(f, "  <Page memory=\"%s\" no=\"%zu\">%s</Page>\n", i < PAGES ? "RAM" : "EEPROM", i % PAGES, t);
        }
    fprintf(f, "</ReaderConfiguration>\n");
    return fclose(f) ? SIM_ERR_FILE_WRITE : SIM_OK;
}

/* Reads a file of save() into mem (pages then loaded and changed in ms, when given) and cx */
static int load(const char *file, Native_NORTAVIO_CustomXmlData *cx, uint8_t (*mem)[PAGES][PAGE], cfgModule *ms)
{
    FILE *f = file ? fopen(file, "r") : NULL;
    uint8_t tmp[2][PAGES][PAGE], got[2][PAGES] = { { 0 } };
    Native_NORTAVIO_CustomXmlData d = { "", "", "" };
    char line[2048], memName[8], hex[40];
    size_t pg;
    int root = 0, bad = 0;
    if (!f)
        return SIM_ERR_FILE_READ;
    while (fgets(line, sizeof line, f)) {
        root |= strstr(line, "<ReaderConfiguration>") != NULL;
        getText(line, "ProgramName", d.m_programName);
        getText(line, "ProgramVersion", d.m_programVersion);
        getText(line, "Comment", d.m_comment);
        if (sscanf(line, " <Page memory=\"%7[A-Z]\" no=\"%zu\">%39[0-9A-Fa-f]", memName, &pg, hex) == 3) {
            int k = !strcmp(memName, "EEPROM");
            bad |= pg >= PAGES || strlen(hex) != 2 * PAGE || (!k && strcmp(memName, "RAM"));
            if (!bad) {
                sim_hex(hex, tmp[k][pg], PAGE);
                got[k][pg] = 1;
            }
        }
    }
    fclose(f);
    if (!root || bad)
        return SIM_ERR_CORRUPTED;
    for (size_t i = 0; i < 2 * PAGES; i++)
        if (got[i / PAGES][i % PAGES]) {
            memcpy(mem[i / PAGES][i % PAGES], tmp[i / PAGES][i % PAGES], PAGE);
            if (ms)
                ms->loaded[i / PAGES][i % PAGES] = ms->changed[i / PAGES][i % PAGES] = 1;
        }
    if (cx)
        *cx = d;
    return SIM_OK;
}

/* The module's copy to or from a file */
static int32_t copyFile(int32_t h, const char *file, Native_NORTAVIO_CustomXmlData *cx, int toFile, const char *what)
{
    sim_lock();
    sim_module *m = sim_module_get(h);
    int st = SIM_ERR_READER_HANDLE;
    if (m) {
        cfgModule *ms = mod_module_state(&modules, h, sizeof *ms, 0);
        st = toFile ? save(file, cx, ms->host, ms->loaded) : load(file, cx, ms->host, ms);
    }
    st = mod_done(m, st, what);
    sim_unlock();
    return st;
}

int32_t nortavio_config_serializeToFile(int32_t h, const char *file, Native_NORTAVIO_CustomXmlData *cx)
{
    return copyFile(h, file, cx, 1, "serializeToFile");
}

int32_t nortavio_config_deserializeFromFile(int32_t h, const char *file, Native_NORTAVIO_CustomXmlData *cx)
{
    return copyFile(h, file, cx, 0, "deserializeFromFile");
}

/* The reader's configuration (active profile) to or from a file */
int32_t nortavio_config_transferReaderCfgToXmlFile(int32_t h, const char *file, Native_NORTAVIO_CustomXmlData *cx)
{
    sim_lock();
    ctx c;
    int st = begin(h, &c);
    if (!st)
        st = save(file, cx, c.rd->mem[c.rd->profile], NULL);
    st = mod_done(c.m, st, "transferReaderCfgToXmlFile");
    sim_unlock();
    return st;
}

int32_t nortavio_config_transferXmlFileToReaderCfg(int32_t h, const char *file)
{
    sim_lock();
    ctx c;
    int st = begin(h, &c);
    if (!st)
        st = load(file, NULL, c.rd->mem[c.rd->profile], NULL);
    st = mod_done(c.m, st, "transferXmlFileToReaderCfg");
    sim_unlock();
    return st;
}
