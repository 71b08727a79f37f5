/*
 * Stand-in for the reader vendor's nortavio-c-api (see README.md): the MIFARE DESFire card of a
 * simulated ISO 14443-A tag (handler type 51), kept per tag: PICC master key, applications with
 * key settings and keys, and files (standard and backup data, value, linear and cyclic record)
 * with access rights (key number, 0xE free, 0xF never). Backup, value and record files change on
 * commitTransaction; selecting or authenticating drops what is not committed. Authentication
 * compares keys (from the reader's key memory or its SAM); a file's communication mode (0 plain,
 * 1 MACed, 3 enciphered) is used when a key opens it, plain when it is free, and the caller's
 * fileCommSettings must match it. A card error answers ReaderStatus.IsoError14443 with the
 * DESFire status as the handler's last ISO error (lastErrorCode; lastErrorSource 1).
 */
#include "nortavio_sim.h"
#include <stdio.h>
#include <stdlib.h>
#include <string.h>

enum { DF_OUT_OF_EEPROM = 0x0E, DF_INTEGRITY = 0x1E, DF_NO_SUCH_KEY = 0x40, DF_PERMISSION = 0x9D,
       DF_PARAMETER = 0x9E, DF_APP_NOT_FOUND = 0xA0, DF_AUTH = 0xAE, DF_BOUNDARY = 0xBE, DF_COUNT = 0xCE,
       DF_DUPLICATE = 0xDE, DF_FILE_NOT_FOUND = 0xF0 };
enum { ST_CRYPTO = 25, ST_SAM_NO = 49, ST_ISO14443 = 150 };    /* ReaderStatus */
enum { STD, BACKUP, VALUE, LINEAR, CYCLIC };                   /* DESFire file types */
enum { R = 1, W = 2, RW = 4 };
enum { MEMORY = 4096, MAX_APPS = 28 };

typedef struct df_file {
    int used, type, lcEnabled, hasPend, pendClear, pendCredit;
    uint16_t isoId;
    uint8_t comm, rd, wr, rw, chg;
    size_t size, maxRec, nRec;       /* data files: size; record files: record size */
    uint8_t *data, *pend;            /* committed bytes; backup working copy or pending record */
    int32_t lower, upper, value, pendValue;
    int64_t lcLimit, pendDebit;
} df_file;

typedef struct df_app {
    uint32_t aid;
    uint8_t ks1, ks2, nKeys, ver[14], key[14][24];
    uint16_t isoId;
    char name[17];
    df_file file[32];
} df_app;

typedef struct df_card {
    struct df_card *next;
    sim_tag *tag;
    df_app picc, *app[MAX_APPS], *sel;
    size_t napp;
    int auth, formatDisabled, randomUid;   /* auth: key number authenticated in sel, -1 none */
    uint8_t defKey[24], defVer;
} df_card;

static df_card *cards;
static struct { sim_th *th; df_card *c; sim_rec *reader; } cur;

static df_card *card(sim_rec *r)
{
    df_card *c = cards;
    while (c && c->tag != r->tag)
        c = c->next;
    if (c)
        return c;
    c = calloc(1, sizeof *c);
    c->tag = r->tag;
    c->picc.ks1 = 0x0F;
    c->picc.ks2 = c->picc.nKeys = 1;
    if (sim_get(r, "picckey"))
        sim_hex(sim_get(r, "picckey"), c->picc.key[0], 24);
    c->sel = &c->picc;
    c->auth = -1;
    c->next = cards;
    return cards = c;
}

static int df_begin(sim_th *th)
{
    int st;
    sim_lock();
    sim_rec *r = sim_th_target(th, &st);
    cur.th = th;
    cur.c = r ? card(r) : NULL;
    cur.reader = r ? &sim_recs[r->owner] : NULL;
    return st;
}

/* Records the status; resp (if any) gets the card's status byte when the card answered */
static int df_end(int st, sim_buffer *resp)
{
    uint8_t code = (uint8_t)cur.th->lastIsoError;
    if (resp)
        sim_buf_set(resp, &code, !st || code);
    st = sim_th_done(cur.th, st);
    sim_unlock();
    return st;
}

static int df_err(int code)
{
    cur.th->lastIsoError = code;
    return ST_ISO14443;
}

int32_t nortavio_TagHandler_ThIso14443_4_NXP_MifareDesfire_lastErrorCode(sim_th *th) { return th->lastIsoError; }
int32_t nortavio_TagHandler_ThIso14443_4_NXP_MifareDesfire_lastErrorSource(sim_th *th) { return th->lastIsoError ? 1 : 0; }

static size_t le(uint8_t *p, uint64_t v, int n)
{
    for (int i = 0; i < n; i++)
        p[i] = (uint8_t)(v >> 8 * i);
    return n;
}

static df_app *findApp(uint32_t aid)
{
    for (size_t i = 0; i < cur.c->napp; i++)
        if (cur.c->app[i]->aid == aid)
            return cur.c->app[i];
    return aid ? NULL : &cur.c->picc;
}

static size_t fileMem(const df_file *f)
{
    size_t n = f->type == VALUE ? 4 : f->type >= LINEAR ? f->size * f->maxRec : f->size * (f->type == BACKUP ? 2 : 1);
    return (n + 31) / 32 * 32;
}

static size_t freeMem(void)
{
    size_t used = 0;
    for (size_t i = 0; i < cur.c->napp; i++)
        for (int k = 0; k < 32; k++)
            used += cur.c->app[i]->file[k].used ? fileMem(&cur.c->app[i]->file[k]) : 0;
    return used < MEMORY ? MEMORY - used : 0;
}

static void dropFile(df_file *f)
{
    free(f->data);
    free(f->pend);
    memset(f, 0, sizeof *f);
}

static void dropApp(df_app *a)
{
    for (int k = 0; k < 32; k++)
        dropFile(&a->file[k]);
    free(a);
}

/* Commits or drops what the selected application's files hold back */
static int df_finish(int commit)
{
    for (df_file *f = cur.c->sel->file; f < cur.c->sel->file + 32; f++) {
        if (!f->used)
            continue;
        if (f->type == BACKUP)
            memcpy(commit ? f->data : f->pend, commit ? f->pend : f->data, f->size);
        else if (f->type == VALUE && commit) {
            f->value = f->pendValue;
            if (f->pendDebit || f->pendCredit)
                f->lcLimit = f->pendDebit;
        } else if (f->type >= LINEAR && commit) {
            size_t cap = f->type == CYCLIC ? f->maxRec - 1 : f->maxRec;
            if (f->pendClear)
                f->nRec = 0;
            if (f->hasPend && f->nRec == cap)
                memmove(f->data, f->data + f->size, --f->nRec * f->size);
            if (f->hasPend)
                memcpy(f->data + f->nRec++ * f->size, f->pend, f->size);
        }
        f->pendValue = f->value;
        f->pendDebit = f->pendCredit = f->hasPend = f->pendClear = 0;
    }
    return 0;
}

/* A command that the key settings bit frees, else the master key opens */
static int master(int bit) { return (cur.c->sel->ks1 & bit) || cur.c->auth == 0 ? 0 : df_err(DF_AUTH); }

static int atPicc(void) { return cur.c->sel == &cur.c->picc; }

static int df_select(uint32_t aid)
{
    df_app *a = findApp(aid);
    df_finish(0);
    cur.c->auth = -1;
    if (!a)
        return df_err(DF_APP_NOT_FOUND);
    cur.c->sel = a;
    return 0;
}

/* Authenticates with key no of the selected application; mode: KeyMifareDesfire.AuthenticationMode */
static int authKey(int no, int mode, const uint8_t *key)
{
    df_app *a = cur.c->sel;
    int crypto = a->ks2 >> 6;
    df_finish(0);
    cur.c->auth = -1;
    if (no >= a->nKeys)
        return df_err(DF_NO_SUCH_KEY);
    if ((a->aid && (crypto ? mode != 3 + crypto : mode > 3)) || memcmp(a->key[no], key, 24))
        return df_err(DF_AUTH);
    cur.c->auth = no;
    return 0;
}

/* Key index of the reader's key memory */
static int readerKey(int index, uint8_t *key, int *mode)
{
    uint8_t k[32] = { 0 };
    size_t len = 0;
    *mode = sim_reader_key(sim_module_get(cur.th->reader), SIM_KEY_ISO14443, index, k, &len);
    memset(key, 0, 24);
    memcpy(key, k, len < 24 ? len : 24);
    return *mode < 0 ? ST_CRYPTO : 0;
}

static int df_readerAuth(int index, int no)
{
    uint8_t key[24];
    int mode, st = readerKey(index, key, &mode);
    return st ? st : authKey(no, mode, key);
}

/* Software crypto: selects aid and authenticates with key no (again when force) first */
static int df_soft(uint32_t aid, int index, int no, int force)
{
    int st = cur.c->sel->aid != aid ? df_select(aid) : 0;
    return st || (!force && cur.c->auth == no) ? st : df_readerAuth(index, no);
}

/* The SAM in slot (samkey=<slot>:<key no>:<version>:<hex> words of the reader line); key: the entry
 * no/ver, or NULL to ask only whether the slot holds a SAM */
static int samKey(int slot, int no, int ver, uint8_t *key)
{
    int found = 0;
    for (size_t i = 0; cur.reader && i < cur.reader->nkv; i++) {
        const char *v = cur.reader->kv[i].val;
        int s, n, kv, at = 0;
        if (strcmp(cur.reader->kv[i].key, "samkey") || sscanf(v, "%d:%d:%d:%n", &s, &n, &kv, &at) != 3 || !at || s != slot)
            continue;
        found = 1;
        if (key && n == no && kv == ver) {
            memset(key, 0, 24);
            sim_hex(v + at, key, 24);
            return 0;
        }
    }
    return !found ? ST_SAM_NO : key ? ST_CRYPTO : 0;
}

static int df_sam(int slot) { return samKey(slot, -1, -1, NULL); }

static int df_samAuth(int slot, int mode, int no, int samNo, int samVer)
{
    uint8_t key[24];
    int st = samKey(slot, samNo, samVer, key);
    return st ? st : authKey(no, mode, key);
}

static int df_changeKey(int target, int ver, const uint8_t *oldKey, size_t oldLen, const uint8_t *newKey, size_t newLen)
{
    df_card *c = cur.c;
    df_app *a = c->sel;
    int k = target & 0x3F, ck = a->ks1 >> 4;   /* bits 7-6: key type at PICC level */
    uint8_t old[24] = { 0 };
    if (!newLen || newLen > 24 || oldLen > 24)
        return SIM_ERR_COMMAND_PARAMETER;
    if (c->auth < 0)
        return df_err(DF_AUTH);
    if (k >= a->nKeys)
        return df_err(DF_NO_SUCH_KEY);
    if (k == 0 ? !(a->ks1 & 1) : ck == 0xF)
        return df_err(DF_PERMISSION);
    if (c->auth != (k == 0 || ck == 0xE ? k : ck))
        return df_err(DF_AUTH);
    if (oldLen)
        memcpy(old, oldKey, oldLen);
    if (c->auth != k && memcmp(old, a->key[k], 24))
        return df_err(DF_INTEGRITY);
    memset(a->key[k], 0, 24);
    memcpy(a->key[k], newKey, newLen);
    a->ver[k] = (uint8_t)ver;
    if (c->auth == k)
        c->auth = -1;
    return 0;
}

/* SAM: the card key (cfg bits 3-0) becomes SAM key newNo/newVer; curNo/curVer hold its old value */
static int df_samChangeKey(int slot, int cfg, int curNo, int curVer, int newNo, int newVer)
{
    uint8_t old[24], key[24];
    int st = samKey(slot, curNo, curVer, old);
    if (!st)
        st = samKey(slot, newNo, newVer, key);
    return st ? st : df_changeKey(cfg & 0x0F, newVer, old, 24, key, 24);
}

static int df_changeKeySettings(uint8_t ks)
{
    if (cur.c->auth != 0)
        return df_err(DF_AUTH);
    if (!(cur.c->sel->ks1 & 8))
        return df_err(DF_PERMISSION);
    cur.c->sel->ks1 = ks;
    return 0;
}

static int df_getKeySettings(sim_buffer *out)
{
    df_app *a = cur.c->sel;
    uint8_t b[2] = { a->ks1, (uint8_t)((a->ks2 & 0xC0) | a->nKeys) };
    int st = master(2);
    if (!st)
        sim_buf_set(out, b, 2);
    return st;
}

static int df_getKeyVersion(int no, sim_buffer *out)
{
    if (no >= cur.c->sel->nKeys)
        return df_err(DF_NO_SUCH_KEY);
    sim_buf_set(out, &cur.c->sel->ver[no], 1);
    return 0;
}

static int df_createApp(uint32_t aid, uint8_t ks1, uint8_t ks2, uint16_t isoId, const char *name)
{
    df_card *c = cur.c;
    int st, n = ks2 & 0x0F;
    if (!atPicc())
        return df_err(DF_PERMISSION);
    if ((st = master(4)))
        return st;
    if (!aid || aid > 0xFFFFFF || !n || n > 14 || (ks2 >> 6) == 3 || (name && strlen(name) > 16))
        return df_err(DF_PARAMETER);
    if (findApp(aid))
        return df_err(DF_DUPLICATE);
    if (c->napp == MAX_APPS)
        return df_err(DF_COUNT);
    df_app *a = c->app[c->napp++] = calloc(1, sizeof *a);
    a->aid = aid;
    a->ks1 = ks1;
    a->ks2 = ks2;
    a->nKeys = (uint8_t)n;
    a->isoId = isoId;
    snprintf(a->name, sizeof a->name, "%s", name ? name : "");
    for (int k = 0; k < n; k++) {
        memcpy(a->key[k], c->defKey, 24);
        a->ver[k] = c->defVer;
    }
    return 0;
}

static int df_deleteApp(uint32_t aid)
{
    df_card *c = cur.c;
    df_app *a = aid ? findApp(aid) : NULL;
    if (!a)
        return df_err(DF_APP_NOT_FOUND);
    if (c->auth != 0 || (!atPicc() && c->sel != a))
        return df_err(DF_AUTH);
    if (c->sel == a) {
        c->sel = &c->picc;
        c->auth = -1;
    }
    size_t i = 0;
    while (c->app[i] != a)
        i++;
    memmove(c->app + i, c->app + i + 1, (--c->napp - i) * sizeof *c->app);
    dropApp(a);
    return 0;
}

/* Application ids (3 bytes each) or, with names, AID, ISO file id (2), name length and name per named one */
static int df_listApps(int names, sim_buffer *out)
{
    int st = !atPicc() ? df_err(DF_PERMISSION) : master(2);
    sim_buf_set(out, NULL, 0);
    for (size_t i = 0; !st && i < cur.c->napp; i++) {
        df_app *a = cur.c->app[i];
        uint8_t b[6 + 16];
        size_t n = le(b, a->aid, 3), len = strlen(a->name);
        if (names && !len)
            continue;
        if (names) {
            n += le(b + n, a->isoId, 2);
            b[n++] = (uint8_t)len;
            memcpy(b + n, a->name, len);
            n += len;
        }
        sim_buf_append(out, b, n);
    }
    return st;
}

static int df_freeMemory(sim_buffer *out)
{
    uint8_t b[3];
    sim_buf_set(out, b, le(b, freeMem(), 3));
    return 0;
}

static int df_format(void)
{
    if (!atPicc())
        return df_err(DF_PERMISSION);
    if (cur.c->auth != 0)
        return df_err(DF_AUTH);
    if (cur.c->formatDisabled)
        return df_err(DF_PERMISSION);
    while (cur.c->napp)
        dropApp(cur.c->app[--cur.c->napp]);
    return 0;
}

/* Option 0: bit 0 disables formatPicc, bit 1 hides the UID (both for good); option 1: default key
 * (24 bytes) and version of new applications */
static int df_setConfiguration(const sim_buffer *req)
{
    const uint8_t *d = req->data;
    if (!atPicc())
        return df_err(DF_PERMISSION);
    if (cur.c->auth != 0)
        return df_err(DF_AUTH);
    if (req->size >= 2 && d[0] == 0) {
        cur.c->formatDisabled |= d[1] & 1;
        cur.c->randomUid |= d[1] >> 1 & 1;
    } else if (req->size >= 26 && d[0] == 1) {
        memcpy(cur.c->defKey, d + 1, 24);
        cur.c->defVer = d[25];
    } else
        return df_err(DF_PARAMETER);
    return 0;
}

static int df_getVersion(sim_buffer *out)
{
    uint8_t v[28] = { 0x04, 0x01, 0x01, 0x01, 0x00, 0x18, 0x05, 0x04, 0x01, 0x01, 0x01, 0x04, 0x18, 0x05 };
    sim_tag *t = cur.c->tag;
    if (!cur.c->randomUid)
        memcpy(v + 14, t->uid, t->uidLen < 7 ? t->uidLen : 7);
    v[26] = 0x01;
    v[27] = 0x20;
    sim_buf_set(out, v, sizeof v);
    return 0;
}

static int df_getCardUid(sim_buffer *out)
{
    if (cur.c->auth < 0)
        return df_err(DF_AUTH);
    sim_buf_set(out, cur.c->tag->uid, cur.c->tag->uidLen);
    return 0;
}

static int badSettings(uint8_t comm, uint8_t rw, uint8_t chg, uint8_t rd, uint8_t wr)
{
    return (comm != 0 && comm != 1 && comm != 3) || (rw | chg | rd | wr) > 15;
}

static int df_createFile(int type, int no, uint16_t isoId, uint8_t comm, uint8_t rw, uint8_t chg, uint8_t rd, uint8_t wr,
                  size_t size, size_t maxRec, int32_t lower, int32_t upper, int32_t value, uint8_t lc)
{
    df_app *a = cur.c->sel;
    int st;
    if (atPicc())
        return df_err(DF_PERMISSION);
    if ((st = master(4)))
        return st;
    if (no > 31 || badSettings(comm, rw, chg, rd, wr) || (type != VALUE && (!size || size > 0xFFFFFF)) ||
        (type >= LINEAR && (maxRec < (type == CYCLIC ? 2u : 1u) || maxRec > 0xFFFFFF)) ||
        (type == VALUE && (lower > upper || value < lower || value > upper)))
        return df_err(DF_PARAMETER);
    for (int k = 0; k < 32; k++)
        if (k == no ? a->file[k].used : isoId && a->file[k].used && a->file[k].isoId == isoId)
            return df_err(DF_DUPLICATE);
    df_file f = { .used = 1, .type = type, .lcEnabled = lc & 1, .isoId = isoId, .comm = comm, .rd = rd, .wr = wr,
                  .rw = rw, .chg = chg, .size = size, .maxRec = maxRec, .lower = lower, .upper = upper,
                  .value = value, .pendValue = value };
    if (fileMem(&f) > freeMem())
        return df_err(DF_OUT_OF_EEPROM);
    if (type != VALUE)
        f.data = calloc(type >= LINEAR ? size * maxRec : size, 1);
    if (type == BACKUP || type >= LINEAR)
        f.pend = calloc(size, 1);
    a->file[no] = f;
    return 0;
}

static df_file *file(int no, int first, int last, int *st)
{
    df_file *f = no < 32 ? &cur.c->sel->file[no] : NULL;
    *st = !f || !f->used ? df_err(DF_FILE_NOT_FOUND) : f->type < first || f->type > last ? df_err(DF_PARAMETER) : 0;
    return *st ? NULL : f;
}

static int df_deleteFile(int no)
{
    int st = atPicc() ? df_err(DF_PERMISSION) : master(4);
    df_file *f = st ? NULL : file(no, STD, CYCLIC, &st);
    if (f)
        dropFile(f);
    return st;
}

/* File numbers (1 byte each) or ISO file ids (2 bytes each) of the selected application */
static int df_listFiles(int iso, sim_buffer *out)
{
    int st = master(2);
    sim_buf_set(out, NULL, 0);
    for (int k = 0; !st && k < 32; k++) {
        df_file *f = &cur.c->sel->file[k];
        uint8_t b[2];
        if (f->used && (!iso || f->isoId))
            sim_buf_append(out, b, iso ? le(b, f->isoId, 2) : le(b, k, 1));
    }
    return st;
}

static int df_getFileSettings(int no, sim_buffer *out)
{
    int st = master(2);
    df_file *f = st ? NULL : file(no, STD, CYCLIC, &st);
    if (!f)
        return st;
    uint8_t b[17] = { (uint8_t)f->type, f->comm, (uint8_t)(f->rw << 4 | f->chg), (uint8_t)(f->rd << 4 | f->wr) };
    size_t n = 4;
    if (f->type == VALUE) {
        n += le(b + n, (uint32_t)f->lower, 4);
        n += le(b + n, (uint32_t)f->upper, 4);
        n += le(b + n, (uint64_t)f->lcLimit, 4);
        b[n++] = (uint8_t)f->lcEnabled;
    } else {
        n += le(b + n, f->size, 3);
        if (f->type >= LINEAR) {
            n += le(b + n, f->maxRec, 3);
            n += le(b + n, f->nRec, 3);
        }
    }
    sim_buf_set(out, b, n);
    return 0;
}

static int df_changeFileSettings(int no, uint8_t comm, uint8_t rw, uint8_t chg, uint8_t rd, uint8_t wr)
{
    int st;
    df_file *f = file(no, STD, CYCLIC, &st);
    if (!f)
        return st;
    if (f->chg == 0xF)
        return df_err(DF_PERMISSION);
    if (f->chg != 0xE && f->chg != cur.c->auth)
        return df_err(DF_AUTH);
    if (badSettings(comm, rw, chg, rd, wr))
        return df_err(DF_PARAMETER);
    f->comm = comm;
    f->rw = rw;
    f->chg = chg;
    f->rd = rd;
    f->wr = wr;
    return 0;
}

/* Lets the session use f by one of the rights in which; comm must be the mode the card then uses */
static df_file *use(int no, int first, int last, int which, uint8_t comm, int *st)
{
    df_file *f = file(no, first, last, st);
    const uint8_t r[3] = { f ? f->rd : 0, f ? f->wr : 0, f ? f->rw : 0 };
    int freeAccess = 0, key = 0, any = 0;
    for (int i = 0; f && i < 3; i++)
        if (which & (1 << i)) {
            freeAccess |= r[i] == 0xE;
            any |= r[i] < 14;
            key |= r[i] == cur.c->auth;
        }
    if (f && !freeAccess && !key)
        *st = df_err(any ? DF_AUTH : DF_PERMISSION);
    else if (f && comm != (key ? f->comm : 0))
        *st = df_err(DF_INTEGRITY);
    return *st ? NULL : f;
}

static int df_readData(int no, uint8_t comm, size_t off, size_t len, sim_buffer *out)
{
    int st;
    df_file *f = use(no, STD, BACKUP, R | RW, comm, &st);
    if (f && (off > f->size || (len ? len > f->size - off : off == f->size)))
        st = df_err(DF_BOUNDARY);
    if (!st)
        sim_buf_set(out, f->data + off, len ? len : f->size - off);
    return st;
}

static int df_writeData(int no, uint8_t comm, size_t off, const sim_buffer *in)
{
    int st;
    df_file *f = use(no, STD, BACKUP, W | RW, comm, &st);
    if (f && (off > f->size || in->size > f->size - off))
        st = df_err(DF_BOUNDARY);
    if (!st && in->size)
        memcpy((f->type == BACKUP ? f->pend : f->data) + off, in->data, in->size);
    return st;
}

static int df_getValue(int no, uint8_t comm, uint32_t *value)
{
    int st;
    df_file *f = use(no, VALUE, VALUE, R | W | RW, comm, &st);
    if (f)
        *value = (uint32_t)f->value;
    return st;
}

/* op 0 credit, 1 debit, 2 limited credit */
static int df_value(int op, int no, uint8_t comm, uint32_t amount)
{
    static const int need[] = { RW, R | W | RW, W | RW };
    int st;
    df_file *f = use(no, VALUE, VALUE, need[op], comm, &st);
    if (!f)
        return st;
    if (amount > INT32_MAX)
        return df_err(DF_PARAMETER);
    if (op == 2 && !f->lcEnabled)
        return df_err(DF_PERMISSION);
    int64_t v = (int64_t)f->pendValue + (op == 1 ? -(int64_t)amount : (int64_t)amount);
    if (v < f->lower || v > f->upper || (op == 2 && amount > f->lcLimit))
        return df_err(DF_BOUNDARY);
    f->pendValue = (int32_t)v;
    if (op == 1)
        f->pendDebit += amount;
    else
        f->pendCredit = 1;
    return 0;
}

static int df_writeRecord(int no, uint8_t comm, size_t off, const sim_buffer *in)
{
    int st;
    df_file *f = use(no, LINEAR, CYCLIC, W | RW, comm, &st);
    if (f && (off > f->size || in->size > f->size - off ||
              (!f->hasPend && f->type == LINEAR && !f->pendClear && f->nRec == f->maxRec)))
        st = df_err(DF_BOUNDARY);
    if (st)
        return st;
    if (!f->hasPend)
        memset(f->pend, 0, f->size);
    f->hasPend = 1;
    if (in->size)
        memcpy(f->pend + off, in->data, in->size);
    return 0;
}

/* Records counted back from the newest (offset 0); count 0: all up to there; oldest first */
static int df_readRecords(int no, uint8_t comm, size_t off, size_t count, size_t recSize, sim_buffer *out)
{
    int st;
    df_file *f = use(no, LINEAR, CYCLIC, R | RW, comm, &st);
    if (!f)
        return st;
    if (recSize != f->size)
        return SIM_ERR_COMMAND_PARAMETER;
    if (off >= f->nRec || count > f->nRec - off)
        return df_err(DF_BOUNDARY);
    if (!count)
        count = f->nRec - off;
    sim_buf_set(out, f->data + (f->nRec - off - count) * f->size, count * f->size);
    return 0;
}

static int df_clearRecords(int no, uint8_t comm)
{
    int st;
    df_file *f = use(no, LINEAR, CYCLIC, RW, comm, &st);
    if (f) {
        f->pendClear = 1;
        f->hasPend = 0;
    }
    return st;
}

/* The reader's SAM timeout (ms), kept per reader */
static int df_samTimeout(sim_th *th, int set, int ms)
{
    sim_lock();
    sim_rec *r = sim_module_reader(sim_module_get(th->reader));
    int *t = r ? sim_reader_state(r, "desfire-sam", sizeof(int)) : NULL;
    if (t && set)
        *t = ms;
    ms = t ? *t : SIM_ERR_READER_HANDLE;
    sim_unlock();
    return ms;
}

/* The entry points of the three command sets: the software crypto set selects and authenticates
 * with a reader key before its data commands, the flexible set works on the card's session as it
 * is (its flag bytes pick command framings that the simulated card does not tell apart), and the
 * SAM set does so too, with the keys of the reader's SAM in samSlotNo (SAM modes, key compilation
 * and diversification input are not simulated). */
#define SOFT(f) nortavio_TagHandler_ThIso14443_4_NXP_MifareDesfire_SoftCrypto_##f
#define FLEX(f) nortavio_TagHandler_ThIso14443_4_NXP_MifareDesfire_FlexSoftCrypto_##f
#define SAM(f) nortavio_TagHandler_ThIso14443_4_NXP_MifareDesfire_SamCrypto_##f
#define RUN(pre, call, resp) { int st = df_begin(th); if (!st) st = (pre); if (!st) st = (call); return df_end(st, resp); }
#define NEWFILE(type, iso, size, maxRec) df_createFile(type, fileNo, iso, comm, rw, chg, rd, wr, size, maxRec, 0, 0, 0, 0)
#define NEWVALUE df_createFile(VALUE, fileNo, 0, comm, rw, chg, rd, wr, 0, 0, lower, upper, value, lc)
typedef uint8_t u8;
typedef sim_buffer buf;

int32_t SOFT(authenticate)(sim_th *th, uint32_t aid, u8 rki, u8 no) RUN(df_soft(aid, rki, no, 1), 0, NULL)
int32_t SOFT(changeKeySettings)(sim_th *th, uint32_t aid, u8 rki, u8 ks) RUN(df_soft(aid, rki, 0, 0), df_changeKeySettings(ks), NULL)
int32_t SOFT(getKeySettings)(sim_th *th, buf *out) RUN(0, df_getKeySettings(out), NULL)
int32_t SOFT(changeKey)(sim_th *th, uint32_t aid, u8 rki, u8 no, u8 target, u8 ver, buf *oldKey, buf *newKey)
    RUN(df_soft(aid, rki, no, 0), df_changeKey(target, ver, oldKey->data, oldKey->size, newKey->data, newKey->size), NULL)
int32_t SOFT(getKeyVersion)(sim_th *th, u8 no, buf *out) RUN(0, df_getKeyVersion(no, out), NULL)
int32_t SOFT(createApplication)(sim_th *th, uint32_t aid, u8 ks1, u8 ks2, uint16_t iso, const char *name, buf *resp)
    RUN(0, df_createApp(aid, ks1, ks2, iso, name), resp)
int32_t SOFT(deleteApplication)(sim_th *th, uint32_t aid, buf *resp) RUN(0, df_deleteApp(aid), resp)
int32_t SOFT(getApplicationIds)(sim_th *th, buf *out) RUN(0, df_listApps(0, out), NULL)
int32_t SOFT(freeMemory)(sim_th *th, buf *out) RUN(0, df_freeMemory(out), NULL)
int32_t SOFT(getDfNames)(sim_th *th, buf *out) RUN(0, df_listApps(1, out), NULL)
int32_t SOFT(selectApplication)(sim_th *th, uint32_t aid, buf *resp) RUN(0, df_select(aid), resp)
int32_t SOFT(formatPicc)(sim_th *th, buf *resp) RUN(0, df_format(), resp)
int32_t SOFT(getVersion)(sim_th *th, buf *out) RUN(0, df_getVersion(out), NULL)
int32_t SOFT(getCardUid)(sim_th *th, buf *out) RUN(0, df_getCardUid(out), NULL)
int32_t SOFT(setConfiguration)(sim_th *th, buf *req, buf *resp) RUN(0, df_setConfiguration(req), resp)
int32_t SOFT(changeFileSettings)(sim_th *th, uint32_t aid, u8 rki, u8 no, u8 fileNo, u8 comm, u8 rw, u8 chg, u8 rd, u8 wr)
    RUN(df_soft(aid, rki, no, 0), df_changeFileSettings(fileNo, comm, rw, chg, rd, wr), NULL)
int32_t SOFT(getFileIds)(sim_th *th, buf *out) RUN(0, df_listFiles(0, out), NULL)
int32_t SOFT(getFileSettings)(sim_th *th, u8 fileNo, buf *out) RUN(0, df_getFileSettings(fileNo, out), NULL)
int32_t SOFT(createStdDataFile)(sim_th *th, u8 fileNo, int32_t withIso, uint16_t iso, u8 comm, u8 rw, u8 chg, u8 rd, u8 wr, size_t size, buf *resp)
    RUN(0, NEWFILE(STD, withIso ? iso : 0, size, 0), resp)
int32_t SOFT(createBackupDataFile)(sim_th *th, u8 fileNo, int32_t withIso, uint16_t iso, u8 comm, u8 rw, u8 chg, u8 rd, u8 wr, size_t size, buf *resp)
    RUN(0, NEWFILE(BACKUP, withIso ? iso : 0, size, 0), resp)
int32_t SOFT(createValueFile)(sim_th *th, u8 fileNo, u8 comm, u8 rw, u8 chg, u8 rd, u8 wr, int32_t lower, int32_t upper, int32_t value, u8 lc, buf *resp)
    RUN(0, NEWVALUE, resp)
int32_t SOFT(createLinearRecordFile)(sim_th *th, u8 fileNo, int32_t withIso, uint16_t iso, u8 comm, u8 rw, u8 chg, u8 rd, u8 wr, size_t size, size_t maxRec, buf *resp)
    RUN(0, NEWFILE(LINEAR, withIso ? iso : 0, size, maxRec), resp)
int32_t SOFT(createCyclicRecordFile)(sim_th *th, u8 fileNo, int32_t withIso, uint16_t iso, u8 comm, u8 rw, u8 chg, u8 rd, u8 wr, size_t size, size_t maxRec, buf *resp)
    RUN(0, NEWFILE(CYCLIC, withIso ? iso : 0, size, maxRec), resp)
int32_t SOFT(deleteFile)(sim_th *th, u8 fileNo, buf *resp) RUN(0, df_deleteFile(fileNo), resp)
int32_t SOFT(getIsoFileIds)(sim_th *th, buf *out) RUN(0, df_listFiles(1, out), NULL)
int32_t SOFT(readStandardData)(sim_th *th, uint32_t aid, u8 rki, u8 no, u8 fileNo, u8 comm, size_t off, size_t len, buf *out)
    RUN(df_soft(aid, rki, no, 0), df_readData(fileNo, comm, off, len, out), NULL)
int32_t SOFT(writeStandardData)(sim_th *th, uint32_t aid, u8 rki, u8 no, u8 fileNo, u8 comm, size_t off, buf *in)
    RUN(df_soft(aid, rki, no, 0), df_writeData(fileNo, comm, off, in), NULL)
int32_t SOFT(getValue)(sim_th *th, uint32_t aid, u8 rki, u8 no, u8 fileNo, u8 comm, uint32_t *value)
    RUN(df_soft(aid, rki, no, 0), df_getValue(fileNo, comm, value), NULL)
int32_t SOFT(credit)(sim_th *th, uint32_t aid, u8 rki, u8 no, u8 fileNo, u8 comm, uint32_t v) RUN(df_soft(aid, rki, no, 0), df_value(0, fileNo, comm, v), NULL)
int32_t SOFT(debit)(sim_th *th, uint32_t aid, u8 rki, u8 no, u8 fileNo, u8 comm, uint32_t v) RUN(df_soft(aid, rki, no, 0), df_value(1, fileNo, comm, v), NULL)
int32_t SOFT(limitedCredit)(sim_th *th, uint32_t aid, u8 rki, u8 no, u8 fileNo, u8 comm, uint32_t v) RUN(df_soft(aid, rki, no, 0), df_value(2, fileNo, comm, v), NULL)
int32_t SOFT(writeRecord)(sim_th *th, uint32_t aid, u8 rki, u8 no, u8 fileNo, u8 comm, size_t off, buf *in)
    RUN(df_soft(aid, rki, no, 0), df_writeRecord(fileNo, comm, off, in), NULL)
int32_t SOFT(readRecords)(sim_th *th, uint32_t aid, u8 rki, u8 no, u8 fileNo, u8 comm, size_t off, size_t n, size_t size, buf *out)
    RUN(df_soft(aid, rki, no, 0), df_readRecords(fileNo, comm, off, n, size, out), NULL)
int32_t SOFT(clearRecordFile)(sim_th *th, uint32_t aid, u8 rki, u8 no, u8 fileNo, u8 comm) RUN(df_soft(aid, rki, no, 0), df_clearRecords(fileNo, comm), NULL)
int32_t SOFT(commitTransaction)(sim_th *th, buf *resp) RUN(0, df_finish(1), resp)
int32_t SOFT(abortTransaction)(sim_th *th, buf *resp) RUN(0, df_finish(0), resp)

int32_t FLEX(authenticate)(sim_th *th, u8 rki, u8 no) RUN(0, df_readerAuth(rki, no), NULL)
int32_t FLEX(changeKeySettings)(sim_th *th, u8 ks) RUN(0, df_changeKeySettings(ks), NULL)
int32_t FLEX(getKeySettings)(sim_th *th, buf *out) RUN(0, df_getKeySettings(out), NULL)
int32_t FLEX(changeKey)(sim_th *th, u8 target, u8 ver, buf *oldKey, buf *newKey)
    RUN(0, df_changeKey(target, ver, oldKey->data, oldKey->size, newKey->data, newKey->size), NULL)
int32_t FLEX(getKeyVersion)(sim_th *th, u8 no, buf *out) RUN(0, df_getKeyVersion(no, out), NULL)
int32_t FLEX(createApplication)(sim_th *th, u8 flags, uint32_t aid, u8 ks1, u8 ks2, uint16_t iso, const char *name)
    RUN(0, df_createApp(aid, ks1, ks2, iso, name), NULL)
int32_t FLEX(deleteApplication)(sim_th *th, u8 flags, uint32_t aid) RUN(0, df_deleteApp(aid), NULL)
int32_t FLEX(getApplicationIds)(sim_th *th, u8 flags, buf *out) RUN(0, df_listApps(0, out), NULL)
int32_t FLEX(freeMemory)(sim_th *th, u8 flags, buf *out) RUN(0, df_freeMemory(out), NULL)
int32_t FLEX(getDfNames)(sim_th *th, u8 flags, buf *out) RUN(0, df_listApps(1, out), NULL)
int32_t FLEX(selectApplication)(sim_th *th, u8 flags, uint32_t aid) RUN(0, df_select(aid), NULL)
int32_t FLEX(formatPicc)(sim_th *th, u8 flags) RUN(0, df_format(), NULL)
int32_t FLEX(getVersion)(sim_th *th, u8 flags, buf *out) RUN(0, df_getVersion(out), NULL)
int32_t FLEX(getCardUid)(sim_th *th, u8 flags, buf *out) RUN(0, df_getCardUid(out), NULL)
int32_t FLEX(setConfiguration)(sim_th *th, u8 flags, buf *req) RUN(0, df_setConfiguration(req), NULL)
int32_t FLEX(changeFileSettings)(sim_th *th, u8 flags, u8 fileNo, u8 comm, u8 rw, u8 chg, u8 rd, u8 wr)
    RUN(0, df_changeFileSettings(fileNo, comm, rw, chg, rd, wr), NULL)
int32_t FLEX(getFileIds)(sim_th *th, u8 flags, buf *out) RUN(0, df_listFiles(0, out), NULL)
int32_t FLEX(getFileSettings)(sim_th *th, u8 flags, u8 fileNo, buf *out) RUN(0, df_getFileSettings(fileNo, out), NULL)
int32_t FLEX(createStdDataFile)(sim_th *th, u8 flags, u8 fileNo, uint16_t iso, u8 comm, u8 rw, u8 chg, u8 rd, u8 wr, size_t size)
    RUN(0, NEWFILE(STD, iso, size, 0), NULL)
int32_t FLEX(createBackupDataFile)(sim_th *th, u8 flags, u8 fileNo, uint16_t iso, u8 comm, u8 rw, u8 chg, u8 rd, u8 wr, size_t size)
    RUN(0, NEWFILE(BACKUP, iso, size, 0), NULL)
int32_t FLEX(createValueFile)(sim_th *th, u8 flags, u8 fileNo, u8 comm, u8 rw, u8 chg, u8 rd, u8 wr, int32_t lower, int32_t upper, int32_t value, u8 lc)
    RUN(0, NEWVALUE, NULL)
int32_t FLEX(createLinearRecordFile)(sim_th *th, u8 flags, u8 fileNo, uint16_t iso, u8 comm, u8 rw, u8 chg, u8 rd, u8 wr, size_t size, size_t maxRec)
    RUN(0, NEWFILE(LINEAR, iso, size, maxRec), NULL)
int32_t FLEX(createCyclicRecordFile)(sim_th *th, u8 flags, u8 fileNo, uint16_t iso, u8 comm, u8 rw, u8 chg, u8 rd, u8 wr, size_t size, size_t maxRec)
    RUN(0, NEWFILE(CYCLIC, iso, size, maxRec), NULL)
int32_t FLEX(deleteFile)(sim_th *th, u8 flags, u8 fileNo) RUN(0, df_deleteFile(fileNo), NULL)
int32_t FLEX(getIsoFileIds)(sim_th *th, u8 flags, buf *out) RUN(0, df_listFiles(1, out), NULL)
int32_t FLEX(readStandardData)(sim_th *th, u8 flags, u8 fileNo, u8 comm, size_t off, size_t len, buf *out) RUN(0, df_readData(fileNo, comm, off, len, out), NULL)
int32_t FLEX(writeStandardData)(sim_th *th, u8 flags, u8 fileNo, u8 comm, size_t off, buf *in) RUN(0, df_writeData(fileNo, comm, off, in), NULL)
int32_t FLEX(getValue)(sim_th *th, u8 flags, u8 fileNo, u8 comm, uint32_t *value) RUN(0, df_getValue(fileNo, comm, value), NULL)
int32_t FLEX(credit)(sim_th *th, u8 flags, u8 fileNo, u8 comm, uint32_t v) RUN(0, df_value(0, fileNo, comm, v), NULL)
int32_t FLEX(debit)(sim_th *th, u8 flags, u8 fileNo, u8 comm, uint32_t v) RUN(0, df_value(1, fileNo, comm, v), NULL)
int32_t FLEX(limitedCredit)(sim_th *th, u8 flags, u8 fileNo, u8 comm, uint32_t v) RUN(0, df_value(2, fileNo, comm, v), NULL)
int32_t FLEX(writeRecord)(sim_th *th, u8 flags, u8 fileNo, u8 comm, size_t off, buf *in) RUN(0, df_writeRecord(fileNo, comm, off, in), NULL)
int32_t FLEX(readRecords)(sim_th *th, u8 flags, u8 fileNo, u8 comm, size_t off, size_t n, size_t size, buf *out)
    RUN(0, df_readRecords(fileNo, comm, off, n, size, out), NULL)
int32_t FLEX(clearRecordFile)(sim_th *th, u8 flags, u8 fileNo, u8 comm) RUN(0, df_clearRecords(fileNo, comm), NULL)
int32_t FLEX(commitTransaction)(sim_th *th, u8 flags) RUN(0, df_finish(1), NULL)
int32_t FLEX(abortTransaction)(sim_th *th, u8 flags) RUN(0, df_finish(0), NULL)

void SAM(setTimeout)(sim_th *th, int32_t ms) { df_samTimeout(th, 1, ms); }
int32_t SAM(timeout)(sim_th *th) { return df_samTimeout(th, 0, 0); }
int32_t SAM(authenticate)(sim_th *th, u8 slot, u8 mode, u8 no, u8 samMode, u8 samNo, u8 samVer, buf *divInput)
    RUN(0, df_samAuth(slot, mode, no, samNo, samVer), NULL)
int32_t SAM(changeKeySettings)(sim_th *th, u8 slot, u8 ks) RUN(df_sam(slot), df_changeKeySettings(ks), NULL)
int32_t SAM(getKeySettings)(sim_th *th, u8 slot, buf *out) RUN(df_sam(slot), df_getKeySettings(out), NULL)
int32_t SAM(changeKey)(sim_th *th, u8 slot, u8 method, u8 cfg, u8 curNo, u8 curVer, u8 newNo, u8 newVer, buf *divInput)
    RUN(0, df_samChangeKey(slot, cfg, curNo, curVer, newNo, newVer), NULL)
int32_t SAM(getKeyVersion)(sim_th *th, u8 slot, u8 no, buf *out) RUN(df_sam(slot), df_getKeyVersion(no, out), NULL)
int32_t SAM(createApplication)(sim_th *th, u8 slot, u8 flags, uint32_t aid, u8 ks1, u8 ks2, uint16_t iso, const char *name)
    RUN(df_sam(slot), df_createApp(aid, ks1, ks2, iso, name), NULL)
int32_t SAM(deleteApplication)(sim_th *th, u8 slot, u8 flags, uint32_t aid) RUN(df_sam(slot), df_deleteApp(aid), NULL)
int32_t SAM(getApplicationIds)(sim_th *th, u8 slot, u8 flags, buf *out) RUN(df_sam(slot), df_listApps(0, out), NULL)
int32_t SAM(freeMemory)(sim_th *th, u8 slot, u8 flags, buf *out) RUN(df_sam(slot), df_freeMemory(out), NULL)
int32_t SAM(getDfNames)(sim_th *th, u8 slot, u8 flags, buf *out) RUN(df_sam(slot), df_listApps(1, out), NULL)
int32_t SAM(selectApplication)(sim_th *th, u8 slot, u8 flags, uint32_t aid) RUN(df_sam(slot), df_select(aid), NULL)
int32_t SAM(formatPicc)(sim_th *th, u8 slot, u8 flags) RUN(df_sam(slot), df_format(), NULL)
int32_t SAM(getVersion)(sim_th *th, u8 slot, u8 flags, buf *out) RUN(df_sam(slot), df_getVersion(out), NULL)
int32_t SAM(getCardUid)(sim_th *th, u8 slot, u8 flags, buf *out) RUN(df_sam(slot), df_getCardUid(out), NULL)
int32_t SAM(setConfiguration)(sim_th *th, u8 slot, u8 flags, buf *req) RUN(df_sam(slot), df_setConfiguration(req), NULL)
int32_t SAM(changeFileSettings)(sim_th *th, u8 slot, u8 flags, u8 fileNo, u8 comm, u8 rw, u8 chg, u8 rd, u8 wr)
    RUN(df_sam(slot), df_changeFileSettings(fileNo, comm, rw, chg, rd, wr), NULL)
int32_t SAM(getFileIds)(sim_th *th, u8 slot, u8 flags, buf *out) RUN(df_sam(slot), df_listFiles(0, out), NULL)
int32_t SAM(getFileSettings)(sim_th *th, u8 slot, u8 flags, u8 fileNo, buf *out) RUN(df_sam(slot), df_getFileSettings(fileNo, out), NULL)
int32_t SAM(createStdDataFile)(sim_th *th, u8 slot, u8 flags, u8 fileNo, uint16_t iso, u8 comm, u8 rw, u8 chg, u8 rd, u8 wr, size_t size)
    RUN(df_sam(slot), NEWFILE(STD, iso, size, 0), NULL)
int32_t SAM(createBackupDataFile)(sim_th *th, u8 slot, u8 flags, u8 fileNo, uint16_t iso, u8 comm, u8 rw, u8 chg, u8 rd, u8 wr, size_t size)
    RUN(df_sam(slot), NEWFILE(BACKUP, iso, size, 0), NULL)
int32_t SAM(createValueFile)(sim_th *th, u8 slot, u8 flags, u8 fileNo, u8 comm, u8 rw, u8 chg, u8 rd, u8 wr, int32_t lower, int32_t upper, int32_t value, u8 lc)
    RUN(df_sam(slot), NEWVALUE, NULL)
int32_t SAM(createLinearRecordFile)(sim_th *th, u8 slot, u8 flags, u8 fileNo, uint16_t iso, u8 comm, u8 rw, u8 chg, u8 rd, u8 wr, size_t size, size_t maxRec)
    RUN(df_sam(slot), NEWFILE(LINEAR, iso, size, maxRec), NULL)
int32_t SAM(createCyclicRecordFile)(sim_th *th, u8 slot, u8 flags, u8 fileNo, uint16_t iso, u8 comm, u8 rw, u8 chg, u8 rd, u8 wr, size_t size, size_t maxRec)
    RUN(df_sam(slot), NEWFILE(CYCLIC, iso, size, maxRec), NULL)
int32_t SAM(deleteFile)(sim_th *th, u8 slot, u8 flags, u8 fileNo) RUN(df_sam(slot), df_deleteFile(fileNo), NULL)
int32_t SAM(getIsoFileIds)(sim_th *th, u8 slot, u8 flags, buf *out) RUN(df_sam(slot), df_listFiles(1, out), NULL)
int32_t SAM(readStandardData)(sim_th *th, u8 slot, u8 flags, u8 fileNo, u8 comm, size_t off, size_t len, buf *out)
    RUN(df_sam(slot), df_readData(fileNo, comm, off, len, out), NULL)
int32_t SAM(writeStandardData)(sim_th *th, u8 slot, u8 flags, u8 fileNo, u8 comm, size_t off, buf *in)
    RUN(df_sam(slot), df_writeData(fileNo, comm, off, in), NULL)
int32_t SAM(getValue)(sim_th *th, u8 slot, u8 flags, u8 fileNo, u8 comm, uint32_t *value) RUN(df_sam(slot), df_getValue(fileNo, comm, value), NULL)
int32_t SAM(credit)(sim_th *th, u8 slot, u8 flags, u8 fileNo, u8 comm, uint32_t v) RUN(df_sam(slot), df_value(0, fileNo, comm, v), NULL)
int32_t SAM(debit)(sim_th *th, u8 slot, u8 flags, u8 fileNo, u8 comm, uint32_t v) RUN(df_sam(slot), df_value(1, fileNo, comm, v), NULL)
int32_t SAM(limitedCredit)(sim_th *th, u8 slot, u8 flags, u8 fileNo, u8 comm, uint32_t v) RUN(df_sam(slot), df_value(2, fileNo, comm, v), NULL)
int32_t SAM(writeRecord)(sim_th *th, u8 slot, u8 flags, u8 fileNo, u8 comm, size_t off, buf *in) RUN(df_sam(slot), df_writeRecord(fileNo, comm, off, in), NULL)
int32_t SAM(readRecords)(sim_th *th, u8 slot, u8 flags, u8 fileNo, u8 comm, size_t off, size_t n, size_t size, buf *out)
    RUN(df_sam(slot), df_readRecords(fileNo, comm, off, n, size, out), NULL)
int32_t SAM(clearRecordFile)(sim_th *th, u8 slot, u8 flags, u8 fileNo, u8 comm) RUN(df_sam(slot), df_clearRecords(fileNo, comm), NULL)
int32_t SAM(commitTransaction)(sim_th *th, u8 slot, u8 flags) RUN(df_sam(slot), df_finish(1), NULL)
int32_t SAM(abortTransaction)(sim_th *th, u8 slot, u8 flags) RUN(df_sam(slot), df_finish(0), NULL)
