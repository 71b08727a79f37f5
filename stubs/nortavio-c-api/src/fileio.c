/*
 * Stand-in for the reader vendor's nortavio-c-api (see README.md): the files a simulated reader
 * holds, by file id (FileId.cs). A reader line's file-<id, hex>=<data, hex> keys give its first
 * files, taken the first time its files are asked for; then they stay in memory, written and
 * deleted through FileIO, and are copied to and from local files.
 */
#include "nortavio_sim.h"
#include <ctype.h>
#include <stdio.h>
#include <stdlib.h>
#include <string.h>

int32_t nortavio_ReaderType_toString(uint32_t type, char *buf, size_t size);

enum { FILE_READ = -130, FILE_WRITE = -131, FILE_DELETE = -132, FILE_ID = -133 };   /* ErrorCode.File* */

static const struct { uint32_t id; const char *name; } ids[] = {
    { 0x0000, "Invalid" }, { 0x0001, "ConfigMetaData" }, { 0x0002, "ConfigMetaDataError" },
    { 0x0003, "ConfigData" }, { 0x0004, "ConfigDataError" }, { 0x0005, "ConfigActionOnEpc" },
    { 0x0006, "DiagnosticLogging" }, { 0x00FF, "ProfileList" }, { 0x0101, "WlanClientCert" },
    { 0x0102, "WlanPrivKey" }, { 0x0103, "WlanPubKey" }, { 0x0104, "WlanCaCert" },
    { 0x0200, "TlsSrvPrivKey" }, { 0x0201, "TlsSrvCertChain" }, { 0x0202, "TlsCliCaCertChain" },
    { 0x0203, "TlsCertInfo" }, { 0x0204, "TlsCliPrivKey" }, { 0x0205, "TlsCliCertChain" },
    { 0x0210, "TlsPsk" }, { 0x0211, "TlsPsk2" },
};

/* The name of a file id, NULL when there is none */
static const char *idName(uint32_t id)
{
    for (size_t i = 0; i < sizeof ids / sizeof ids[0]; i++)
        if (ids[i].id == id)
            return ids[i].name;
    return NULL;
}

typedef struct file { struct file *next; uint32_t id; sim_buffer data; } file;
typedef struct { int init; file *list; } files;

static sim_module *mod;
static sim_rec *rdr;
static files *fs;

static file **find(uint32_t id)
{
    file **f = &fs->list;
    while (*f && (*f)->id != id)
        f = &(*f)->next;
    return f;
}

static void put(uint32_t id, const void *data, size_t n)
{
    file **f = find(id);
    if (!*f)
        *f = calloc(1, sizeof **f);
    (*f)->id = id;
    sim_buf_set(&(*f)->data, data, n);
}

/* Locks and finds the module's reader and its files: -182 without a reader, -133 for an id that is
 * not a file's */
static int begin(int32_t handle, uint32_t id)
{
    sim_lock();
    sim_sync();
    mod = sim_module_get(handle);
    rdr = sim_module_reader(mod);
    if (!rdr)
        return SIM_ERR_READER_HANDLE;
    fs = sim_reader_state(rdr, "files", sizeof *fs);
    for (size_t i = 0; !fs->init && i < rdr->nkv; i++) {
        const char *k = rdr->kv[i].key, *v = rdr->kv[i].val;
        uint32_t fid = strncmp(k, "file-", 5) ? 0 : (uint32_t)strtoul(k + 5, NULL, 16);
        if (fid && idName(fid)) {
            uint8_t *b = malloc(strlen(v) / 2 + 1);
            put(fid, b, sim_hex(v, b, strlen(v) / 2));
            free(b);
        }
    }
    fs->init = 1;
    return id && idName(id) ? SIM_OK : FILE_ID;
}

static int end(int st)
{
    st = sim_module_status(mod, st);
    sim_unlock();
    return st;
}

int32_t nortavio_fileIO_readFileToByteArray(int32_t handle, uint32_t id, void *data)
{
    int st = begin(handle, id);
    file *f = st ? NULL : *find(id);
    if (!st && !f)
        st = FILE_READ;
    if (!st)
        sim_buf_set(data, f->data.data, f->data.size);
    return end(st);
}

int32_t nortavio_fileIO_writeFileFromByteArray(int32_t handle, uint32_t id, void *data)
{
    int st = begin(handle, id);
    if (!st)
        put(id, ((sim_buffer *)data)->data, ((sim_buffer *)data)->size);
    return end(st);
}

int32_t nortavio_fileIO_deleteFile(int32_t handle, uint32_t id)
{
    int st = begin(handle, id);
    file **f = st ? NULL : find(id), *gone = f ? *f : NULL;
    if (!st && !gone)
        st = FILE_DELETE;
    if (!st) {
        *f = gone->next;
        free(gone->data.data);
        free(gone);
    }
    return end(st);
}

/* <reader type>_<device id, 8 hex digits>_<file id name>.dat, with a '_' for each run of other
 * characters than letters, digits and '-' */
int32_t nortavio_FileId_defaultLocalFilename(uint32_t id, const char *readerType, uint32_t deviceId, char *buf,
                                             size_t size)
{
    char t[512], *o = t;
    if (!idName(id))
        return FILE_ID;
    for (const char *s = readerType ? readerType : ""; *s && o < t + 256; s++)
        if (isalnum((unsigned char)*s) || *s == '-')
            *o++ = *s;
        else if (o > t && o[-1] != '_')
            *o++ = '_';
    if (o > t && o[-1] == '_')
        o--;
    snprintf(o, sizeof t - (size_t)(o - t), "_%08X_%s.dat", deviceId, idName(id));
    return sim_text(buf, size, t);
}

int32_t nortavio_FileId_toString(uint32_t id, char *buf, size_t size)
{
    return idName(id) ? sim_text(buf, size, idName(id)) : FILE_ID;
}

int32_t nortavio_fileIO_readFileToLocalFile(int32_t handle, uint32_t id, const char *dir, char *name, size_t size)
{
    int st = begin(handle, id);
    file *f = st ? NULL : *find(id);
    char type[128], local[256], path[4096];
    FILE *out = NULL;
    if (!st && !f)
        st = FILE_READ;
    if (!st) {
        nortavio_ReaderType_toString(rdr->type, type, sizeof type);
        nortavio_FileId_defaultLocalFilename(id, type, rdr->conn == SIM_CONN_USB ? rdr->usbId :
                                             (uint32_t)strtoul(rdr->serial, NULL, 16), local, sizeof local);
        snprintf(path, sizeof path, "%s/%s", dir && dir[0] ? dir : ".", local);
        out = fopen(path, "wb");
        st = out && fwrite(f->data.data, 1, f->data.size, out) == f->data.size ? SIM_OK : FILE_WRITE;
    }
    if (out && fclose(out))
        st = FILE_WRITE;
    if (!st)
        st = sim_text(name, size, path);
    return end(st);
}

int32_t nortavio_fileIO_writeFileFromLocalFile(int32_t handle, uint32_t id, const char *name)
{
    int st = begin(handle, id);
    FILE *in = st || !name ? NULL : fopen(name, "rb");
    if (!st && !in)
        st = FILE_READ;
    if (!st) {
        sim_buffer b = { 0 };
        char chunk[4096];
        size_t n;
        while ((n = fread(chunk, 1, sizeof chunk, in)) > 0)
            sim_buf_append(&b, chunk, n);
        st = ferror(in) ? FILE_READ : SIM_OK;
        if (!st)
            put(id, b.data, b.size);
        free(b.data);
    }
    if (in)
        fclose(in);
    return end(st);
}
