/*
 * Stand-in for the reader vendor's nortavio-c-api (see README.md): the simulated ISO 14443 chips.
 * Keeps each tag's chip state, applies the chips' memory rules to every block read and write
 * (ThBase's included): MIFARE Classic / Plus sector authentication and access bits, Ultralight and
 * my-d move lock bits, OTP, Ultralight C protection and the my-d move password, the ASK CTx codes.
 * Also ThIso14443 (manufacturerName) and ThIso14443_3 (getProtocolInfo, halt).
 */
#include "th_iso14443.h"
#include <stdlib.h>
#include <string.h>

static c14 *states;

static int classic(const sim_tag *t) { return t->thType == 43 || t->thType == 45 || t->thType == 46 || (t->thType >= 52 && t->thType <= 54); }
static int ulc(const sim_tag *t) { return t->thType == 44 && t->blockSize == 4 && t->blockCount >= 48; }
static int sectorOf(size_t b) { return b < 128 ? (int)(b / 4) : 32 + (int)((b - 128) / 16); }
static size_t trailerOf(int s) { return s < 32 ? (size_t)s * 4 + 3 : 128 + (size_t)(s - 32) * 16 + 15; }
int c14_sectors(const sim_tag *t) { return t->blockCount <= 128 ? (int)(t->blockCount / 4) : 32 + (int)((t->blockCount - 128) / 16); }

/* Access condition C1C2C3 of block b from its sector trailer */
static int cond(const sim_tag *t, size_t b)
{
    const uint8_t *tr = t->data + trailerOf(sectorOf(b)) * 16;
    int g = b < 128 ? (int)(b % 4) : (b - 128) % 16 == 15 ? 3 : (int)((b - 128) % 16 / 5);
    return ((tr[7] >> (4 + g)) & 1) << 2 | ((tr[8] >> g) & 1) << 1 | ((tr[8] >> (4 + g)) & 1);
}

/* Keys (A 1, B 2) allowed to read, write, increment, decrement/transfer/restore a data block, and to
 * write key A, read and write the access bits, read and write key B in the trailer, by condition */
static const uint8_t dataPerm[8][4] = { {3,3,3,3}, {3,0,0,3}, {3,0,0,0}, {2,2,0,0}, {3,2,0,0}, {2,0,0,0}, {3,2,2,3}, {0,0,0,0} };
enum { T_WKEYA, T_RACC, T_WACC, T_RKEYB, T_WKEYB };
static const uint8_t trailerPerm[8][5] = { {1,1,0,1,1}, {1,1,1,1,1}, {0,1,0,1,0}, {2,3,2,0,2}, {2,3,0,0,2},
                                           {0,3,2,0,0}, {0,3,0,0,0}, {0,3,0,0,0} };

/* 1 if the session key may do field f of the trailer tb (a readable key B serves no access) */
static int trPerm(const c14 *c, size_t tb, int f)
{
    int ct = cond(c->tag, tb);
    return !(c->key && trailerPerm[ct][T_RKEYB]) && (trailerPerm[ct][f] & (c->key ? 2 : 1));
}

int c14_perm(c14 *c, size_t b, int what)
{
    const sim_tag *t = c->tag;
    int s = sectorOf(b);
    size_t tb = trailerOf(s);
    if (tb >= t->blockCount || t->blockSize != 16)
        return SIM_ST_TAG_ADDR;
    if (c->auth != s + 1)
        return SIM_ST_TAG_AUTH;
    if (b == tb || (b == 0 && what != P_READ))
        return what == P_READ || (b == tb && what == P_WRITE) ? SIM_OK : SIM_ST_TAG_WRITE;
    if ((c->key && trailerPerm[cond(t, tb)][T_RKEYB]) || !(dataPerm[cond(t, b)][what] & (c->key ? 2 : 1)))
        return what == P_READ ? SIM_ST_TAG_READ : SIM_ST_TAG_WRITE;
    return SIM_OK;
}

/* Chip rules of a read of blocks first.. (in range): status, and out (as stored) masked */
static int readRule(c14 *c, size_t first, size_t n, uint8_t *out)
{
    sim_tag *t = c->tag;
    for (size_t b = first; b < first + n; b++) {
        uint8_t *o = out + (b - first) * t->blockSize;
        if (classic(t)) {
            int st = c14_perm(c, b, P_READ);
            if (st)
                return st;
            if (b == trailerOf(sectorOf(b))) {
                memset(o, 0, 6);
                if (!trPerm(c, b, T_RACC))
                    memset(o + 6, 0, 4);
                if (!trPerm(c, b, T_RKEYB))
                    memset(o + 10, 0, 6);
            }
        } else if (ulc(t)) {
            if (b >= t->data[0x2A * 4] && !(t->data[0x2B * 4] & 1) && !c->keyAuth)
                return SIM_ST_TAG_AUTH;
            if (b >= 0x2C && b < 0x30)
                memset(o, 0, 4);
        }
    }
    return SIM_OK;
}

/* Chip rules of a write: status, and in *bytes what the chip stores (lock and OTP bits only add up) */
static int writeRule(c14 *c, size_t first, size_t n, const uint8_t **bytes)
{
    static uint8_t *merged;
    sim_tag *t = c->tag;
    size_t bs = t->blockSize;
    int ul = t->thType == 44 || t->thType == 42;
    if (ul) {
        merged = realloc(merged, n * bs + 1);
        memcpy(merged, *bytes, n * bs);
        *bytes = merged;
    }
    for (size_t b = first; b < first + n; b++) {
        const uint8_t *nw = *bytes + (b - first) * bs, *old = t->data + b * bs;
        if (classic(t)) {
            int st = c14_perm(c, b, P_WRITE);
            static const int off[3] = { 0, 6, 10 }, len[3] = { 6, 4, 6 }, field[3] = { T_WKEYA, T_WACC, T_WKEYB };
            for (int k = 0; !st && b == trailerOf(sectorOf(b)) && k < 3; k++)
                if (memcmp(nw + off[k], old + off[k], len[k]) && !trPerm(c, b, field[k]))
                    st = SIM_ST_TAG_WRITE;
            if (st)
                return st;
        } else if (ul && bs == 4) {
            uint8_t *m = merged + (b - first) * 4;
            if (t->blockCount < 3)
                return SIM_ST_TAG_ADDR;   /* no lock page */
            if (b < 2 || (b >= 3 && b < 16 && ((t->data[10] | t->data[11] << 8) >> b) & 1))
                return SIM_ST_TAG_WRITE;
            if ((ulc(t) && b >= t->data[0x2A * 4] && !c->keyAuth) || (t->thType == 42 && c->hasPwd && !c->access))
                return SIM_ST_TAG_AUTH;
            for (int i = 0; (b == 2 || b == 3) && i < 4; i++)
                m[i] = b == 2 && i < 2 ? old[i] : m[i] | old[i];
        } else if (t->thType == 47 && b * bs < 4) {
            return SIM_ST_TAG_WRITE;
        }
    }
    return SIM_OK;
}

/* The chip state of r's tag, made on first use from the tag line */
static c14 *state(sim_rec *r)
{
    c14 *c;
    const char *v;
    for (c = states; c; c = c->next)
        if (c->tag == r->tag)
            return c;
    c = calloc(1, sizeof *c);
    c->tag = r->tag;
    c->next = states;
    states = c;
    memset(c->aes, 0xFF, sizeof c->aes);
    if ((v = sim_get(r, "aeskey")))
        sim_hex(v, c->aes, sizeof c->aes);
    c->atsLen = sim_hex(sim_get(r, "ats") ? sim_get(r, "ats") : "0578807002", c->ats, sizeof c->ats);
    if ((v = sim_get(r, "version")))
        c->versionLen = sim_hex(v, c->version, sizeof c->version);
    if ((v = sim_get(r, "password")))
        c->hasPwd = sim_hex(v, c->pwd, sizeof c->pwd) == sizeof c->pwd;
    c->counter = (unsigned)strtoul(sim_get(r, "counter") ? sim_get(r, "counter") : "0", NULL, 0);
    c->fileId = (int)strtol(sim_get(r, "fileid") ? sim_get(r, "fileid") : "0001", NULL, 16);
    sim_tag *t = r->tag;
    if (ulc(t) && !t->data[0x2A * 4])
        t->data[0x2A * 4] = 0x30;
    for (int s = 0; classic(t) && t->blockSize == 16 && s < c14_sectors(t); s++) {
        uint8_t *tr = t->data + trailerOf(s) * 16, blank[16] = { 0 };
        if (memcmp(tr, blank, 16))
            continue;
        memset(tr, 0xFF, 16);
        memcpy(tr + 6, "\xFF\x07\x80\x69", 4);
        if ((v = sim_get(r, "keya")))
            sim_hex(v, tr, 6);
        if ((v = sim_get(r, "keyb")))
            sim_hex(v, tr + 10, 6);
    }
    return c;
}

static int chip(const sim_tag *t) { return t->thType >= 20 && t->thType < 60; }

int sim_iso14443_read(sim_rec *r, size_t first, size_t n, sim_buffer *data)
{
    if (!chip(r->tag))
        return SIM_OK;
    int st = r->tag->state == SIM_QUIET ? SIM_ST_NO_TAG : readRule(state(r), first, n, data->data);
    if (st)
        data->size = 0;
    return st;
}

int sim_iso14443_write(sim_rec *r, size_t first, size_t n, const uint8_t **bytes)
{
    if (!chip(r->tag))
        return SIM_OK;
    return r->tag->state == SIM_QUIET ? SIM_ST_NO_TAG : writeRule(state(r), first, n, bytes);
}

c14 *c14_begin(sim_th *th, int *st)
{
    sim_lock();
    sim_rec *r = sim_th_target(th, st);
    if (r && r->tag->state == SIM_QUIET)
        *st = SIM_ST_NO_TAG;
    return *st ? NULL : state(r);
}

int c14_end(sim_th *th, c14 *c, int st)
{
    if (c)
        c->errSource = st == SIM_ST_TAG_AUTH ? MFP_AUTH : st == SIM_ST_TAG_ADDR ? MFP_BLOCK
                     : st == SIM_ERR_COMMAND_PARAMETER ? MFP_LENGTH : st ? MFP_NOT_ALLOWED : 0;
    st = sim_th_done(th, st);
    sim_unlock();
    return st;
}

int c14_read(c14 *c, size_t first, size_t n, sim_buffer *out)
{
    sim_tag *t = c->tag;
    if (first > t->blockCount || n > t->blockCount - first)
        return SIM_ST_TAG_ADDR;
    sim_buf_set(out, t->data + first * t->blockSize, n * t->blockSize);
    int st = readRule(c, first, n, out->data);
    if (st)
        out->size = 0;
    return st;
}

int c14_readCommand(sim_th *th, size_t first, size_t n, sim_buffer *out)
{
    int st;
    c14 *c = c14_begin(th, &st);
    if (c)
        st = c14_read(c, first, n, out);
    return c14_end(th, c, st);
}

int c14_write(c14 *c, size_t first, size_t n, const uint8_t *data)
{
    sim_tag *t = c->tag;
    if (first > t->blockCount || n > t->blockCount - first)
        return SIM_ST_TAG_ADDR;
    int st = writeRule(c, first, n, &data);
    if (!st)
        memcpy(t->data + first * t->blockSize, data, n * t->blockSize);
    return st;
}

size_t c14_readerKey(sim_th *th, int kind, int index, uint8_t *key)
{
    size_t len = 0;
    return sim_reader_key(sim_module_get(th->reader), kind, index, key, &len) < 0 ? 0 : len;
}

static int isValue(const uint8_t *b)
{
    for (int i = 0; i < 4; i++)
        if (b[i] != b[8 + i] || b[i] != (uint8_t)~b[4 + i])
            return 0;
    return b[12] == b[14] && b[13] == b[15] && b[12] == (uint8_t)~b[13];
}

int c14_value(c14 *c, int op, size_t src, uint32_t value)
{
    if (src >= c->tag->blockCount)
        return SIM_ST_TAG_ADDR;
    int st = c14_perm(c, src, op == 0xC1 ? P_INC : P_DEC);
    const uint8_t *b = c->tag->data + src * 16;
    if (!st && !isValue(b))
        st = SIM_ST_TAG_DATA;
    if (st)
        return st;
    uint32_t v = b[0] | b[1] << 8 | b[2] << 16 | (uint32_t)b[3] << 24;
    c->reg = op == 0xC1 ? v + value : op == 0xC0 ? v - value : v;
    c->regAddr = b[12];
    c->hasReg = 1;
    return SIM_OK;
}

int c14_transfer(c14 *c, size_t dst)
{
    uint8_t b[16];
    int st = dst >= c->tag->blockCount ? SIM_ST_TAG_ADDR : c14_perm(c, dst, P_DEC);
    if (!st && !c->hasReg)
        st = SIM_ST_TAG_DATA;
    if (st)
        return st;
    for (int i = 0; i < 4; i++) {
        b[i] = b[8 + i] = (uint8_t)(c->reg >> (8 * i));
        b[4 + i] = (uint8_t)~b[i];
    }
    b[12] = b[14] = c->regAddr;
    b[13] = b[15] = (uint8_t)~c->regAddr;
    memcpy(c->tag->data + dst * 16, b, 16);
    return SIM_OK;
}

void c14_ats(const c14 *c, Native_NORTAVIO_TagHandler_ThIso14443_4_Iso14443_4_TransponderInfo *i)
{
    const uint8_t *a = c->ats;
    size_t p = 2;
    uint8_t t0 = c->atsLen > 1 ? a[1] : 0x02, ta = 0, tb = 0x40, tc = 0x02;
    if ((t0 & 0x10) && p < c->atsLen)
        ta = a[p++];
    if ((t0 & 0x20) && p < c->atsLen)
        tb = a[p++];
    if ((t0 & 0x40) && p < c->atsLen)
        tc = a[p++];
    i->m_fsci = t0 & 0x0F;
    i->m_fwi = tb >> 4;
    i->m_dsi = (ta >> 4) & 7;
    i->m_dri = ta & 7;
    i->m_nadSupport = tc & 1;
    i->m_cidSupport = (tc >> 1) & 1;
}

void c14_halt(c14 *c)
{
    c->tag->state = SIM_QUIET;
    c->auth = c->aesKey = c->hasReg = c->access = c->keyAuth = c->efSelected = 0;
}

/* The maker's code is the first UID byte of a 7 or 10 byte UID, the second of an ST UID (D0 ..) */
int32_t nortavio_TagHandler_ThIso14443_manufacturerName(sim_th *th, char *buf, size_t size)
{
    int st;
    c14 *c = c14_begin(th, &st);
    if (c) {
        const sim_tag *t = c->tag;
        unsigned code = t->uidLen == 8 && t->uid[0] == 0xD0 ? t->uid[1] : t->uidLen >= 7 ? t->uid[0] : 0;
        st = sim_text(buf, size, sim_mfr_name(code));
    }
    return c14_end(th, c, st);
}

int32_t nortavio_TagHandler_ThIso14443_3_getProtocolInfo(sim_th *th, uint8_t *maxFrameSize, uint8_t *protocolType)
{
    int st;
    c14 *c = c14_begin(th, &st);
    if (c) {
        Native_NORTAVIO_TagHandler_ThIso14443_4_Iso14443_4_TransponderInfo i;
        int iso4 = c->tag->thType >= 50 || c->tag->trType == 5;
        c14_ats(c, &i);
        *maxFrameSize = iso4 ? i.m_fsci : 0;
        *protocolType = (uint8_t)iso4;
    }
    return c14_end(th, c, st);
}

int32_t nortavio_TagHandler_ThIso14443_3_halt(sim_th *th)
{
    int st;
    c14 *c = c14_begin(th, &st);
    if (c)
        c14_halt(c);
    return c14_end(th, c, st);
}
