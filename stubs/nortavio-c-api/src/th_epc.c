/*
 * Stand-in for the reader vendor's nortavio-c-api (see README.md): EPC Class 1 Gen 2 tags
 * (ThEpcClass1Gen2) on the simulated readers: the reserved, EPC, TID and user banks in 16-bit words,
 * the access and kill passwords, Lock with its mask and action bits, block permalock, kill and
 * recommissioning, Select, Untraceable and the ISO/IEC 29167-10 authentication. A tag's banks are made
 * from its field file line when first needed; its identifier (IDD) stays the EPC of that line.
 */
#include "th_tags.h"
#include <stdlib.h>
#include <string.h>

int32_t nortavio_EpcC1G2_MaskDesignerId_toString(int32_t mdId, char *buf, size_t size);

enum { RESERVED, EPCBANK, TID, USER, BANKS, EPC_TR = 132 };
enum { E_OTHER = 0x00, E_NOT_SUPPORTED = 0x01, E_OVERRUN = 0x03, E_LOCKED = 0x04 };   /* Gen2 tag error codes */
enum { L_PERMA = 1, L_LOCK = 2 };            /* lock bits of the kill, access, EPC, TID and user fields */
enum { H_USER = 1, H_TID_SOME = 2, H_TID = 4, H_EPC = 8 };   /* untraceable: what the open state no longer sees */
enum { XPC_U = 0x0008 };                     /* the U bit (21Ch) of XPC_W1 */

typedef struct epc {
    struct epc *next;
    sim_tag *t;
    uint8_t *bank[BANKS], lock[5], *perma;   /* perma: one flag per user word */
    size_t len[BANKS];
    int noPermalock, resultSt;
    unsigned hide, u;                        /* u: XPC_U when Untraceable set it */
    sim_buffer result;                       /* what the last challenge left for readBuffer */
} epc;

static epc *tags;

/* StoredCRC (word 0) over the PC and the EPC words it counts */
static void storedCrc(epc *e)
{
    uint8_t *m = e->bank[EPCBANK];
    uint16_t crc = 0xFFFF;
    for (size_t i = 2; i < 4 + 2 * (size_t)(m[2] >> 3) && i < e->len[EPCBANK]; i++) {
        crc ^= (uint16_t)(m[i] << 8);
        for (int k = 0; k < 8; k++)
            crc = crc & 0x8000 ? (uint16_t)(crc << 1 ^ 0x1021) : (uint16_t)(crc << 1);
    }
    m[0] = (uint8_t)(~crc >> 8);
    m[1] = (uint8_t)~crc;
}

static void setBank(epc *e, int b, const uint8_t *data, size_t n)
{
    e->bank[b] = calloc(n + 1, 1);
    memcpy(e->bank[b], data, n);
    e->len[b] = n;
}

static epc *epcOf(sim_tag *t)
{
    for (epc *e = tags; e; e = e->next)
        if (e->t == t)
            return e;
    const sim_rec *r = sim_tag_rec(t);
    epc *e = calloc(1, sizeof *e);
    uint8_t v[512] = { 0 };
    sim_key kill, access;
    size_t words = (t->uidLen + 1) / 2;
    e->t = t;
    sim_key_load(r, "kill", 4, &kill);
    sim_key_load(r, "access", 4, &access);
    memcpy(v, kill.b, 4);
    memcpy(v + 4, access.b, 4);
    setBank(e, RESERVED, v, 8);
    memset(v, 0, sizeof v);
    v[2] = (uint8_t)(words << 3);
    memcpy(v + 4, t->uid, t->uidLen);
    setBank(e, EPCBANK, v, 4 + 2 * words);
    setBank(e, TID, v, r && sim_get(r, "tid") ? sim_hex(sim_get(r, "tid"), v, sizeof v) : 0);
    setBank(e, USER, v, r && sim_get(r, "user") ? sim_hex(sim_get(r, "user"), v, sizeof v) & ~(size_t)1 : 0);
    e->perma = calloc(e->len[USER] / 2 + 1, 1);
    e->resultSt = SIM_ST_AUTH;
    storedCrc(e);
    e->next = tags;
    return tags = e;
}

/* 1 in the secured state (the access password given, or none held), 0 open, -1 a wrong password */
static int secured(const epc *e, const sim_buffer *pw)
{
    static const uint8_t zero[4];
    if (pw && pw->size)
        return pw->size == 4 && !memcmp(pw->data, e->bank[RESERVED] + 4, 4) ? 1 : -1;
    return !memcmp(e->bank[RESERVED] + 4, zero, 4);
}

static int hidden(const epc *e, int bank, size_t end)
{
    return (bank == USER && e->hide & H_USER) || (bank == TID && (e->hide & H_TID || (e->hide & H_TID_SOME && end > 2))) ||
           (bank == EPCBANK && e->hide & H_EPC && end > 2);
}

/* OK when words [first, first + n) of bank may be read or written in this state */
static int reach(sim_th *th, const epc *e, int bank, size_t first, size_t n, int write, int sec)
{
    if (bank < 0 || bank >= BANKS)
        return SIM_ERR_COMMAND_PARAMETER;
    if (first + n > e->len[bank] / 2 || (!sec && hidden(e, bank, first + n)))
        return sim_th_iso(th, E_OVERRUN, first);
    for (size_t w = first; w < first + n; w++) {
        int l = e->lock[bank == RESERVED ? w >= 2 : bank + 1];
        if (((bank == RESERVED || write) && l & L_LOCK && (l & L_PERMA || !sec)) || (write && bank == USER && e->perma[w]))
            return sim_th_iso(th, E_LOCKED, w);
    }
    return SIM_OK;
}

/* A command on the tag a handler reaches, with the access password pw (NULL: none given) */
#define OP(name) static int name(sim_th *th, epc *e, int sec, int bank, size_t a, size_t b, void *p)
typedef int (*op_fn)(sim_th *th, epc *e, int sec, int bank, size_t a, size_t b, void *p);

static int run(sim_th *th, const sim_buffer *pw, op_fn op, int bank, size_t a, size_t b, void *p)
{
    int st;
    sim_lock();
    sim_rec *r = sim_th_target(th, &st);
    epc *e = st ? NULL : epcOf(r->tag);
    int sec = e ? secured(e, pw) : 0;
    if (!st)
        st = sec < 0 ? SIM_ST_AUTH : op(th, e, sec, bank, a, b, p);
    st = sim_th_done(th, st);
    sim_unlock();
    return st;
}

OP(readWords)   /* a: first word, b: words (0: to the end of the bank) */
{
    if (!b && bank >= 0 && bank < BANKS && a <= e->len[bank] / 2)
        b = e->len[bank] / 2 - a;
    int st = reach(th, e, bank, a, b, 0, sec);
    if (!st)
        sim_buf_set(p, e->bank[bank] + 2 * a, 2 * b);
    return st;
}

OP(writeWords)
{
    sim_buffer *d = p;
    int st = d->size < 2 * b ? SIM_ERR_COMMAND_PARAMETER : reach(th, e, bank, a, b, 1, sec);
    if (!st) {
        memcpy(e->bank[bank] + 2 * a, d->data, 2 * b);
        if (bank == EPCBANK)
            storedCrc(e);
    }
    return st;
}

OP(writeEpc)   /* the EPC and the length in its PC */
{
    sim_buffer *d = p;
    int st = !d->size || d->size % 2 ? SIM_ERR_COMMAND_PARAMETER : reach(th, e, EPCBANK, 1, 1 + d->size / 2, 1, sec);
    if (!st) {
        uint8_t *m = e->bank[EPCBANK];
        m[2] = (uint8_t)((m[2] & 0x07) | d->size / 2 << 3);
        memcpy(m + 4, d->data, d->size);
        storedCrc(e);
    }
    return st;
}

OP(lock)   /* p: LockParam of kill, access, EPC, TID, user: mask bits 4-5, action bits 0-1 */
{
    const int32_t *lp = p;
    uint8_t next[5];
    if (!sec)
        return SIM_ST_AUTH;
    for (int f = 0; f < 5; f++) {
        int mask = lp[f] >> 4 & 3;
        next[f] = (uint8_t)((e->lock[f] & ~mask) | (lp[f] & mask));
        if (e->lock[f] & L_PERMA && next[f] != e->lock[f])
            return sim_th_iso(th, E_LOCKED, 0);
    }
    memcpy(e->lock, next, sizeof next);
    return SIM_OK;
}

OP(killTag)   /* a: recommissioning bits (LSB, 2SB, 3SB), none for a kill; p: the kill password */
{
    static const uint8_t zero[4];
    sim_buffer *pw = p;
    if (!memcmp(e->bank[RESERVED], zero, 4))
        return sim_th_iso(th, E_OTHER, 0);   /* a zero kill password kills nothing */
    if (!pw || pw->size != 4 || memcmp(pw->data, e->bank[RESERVED], 4))
        return SIM_ST_AUTH;
    if (!a)
        e->t->state = SIM_GONE;
    if (a & 1) {
        e->noPermalock = 1;
        memset(e->perma, 0, e->len[USER] / 2);
    }
    if (a & 2)
        e->len[USER] = 0;
    if (a & 4)
        memset(e->lock + 2, 0, 3);
    return SIM_OK;
}

OP(permalock)   /* a: block pointer, b: range (16 one-word blocks each); p: their mask; bank | 0x100 sets */
{
    sim_buffer *mask = p;
    size_t words = e->len[USER] / 2, first = 16 * a;
    int set = bank >> 8;
    if ((bank & 0xFF) != USER || e->noPermalock)
        return sim_th_iso(th, E_NOT_SUPPORTED, first);
    if (!sec)
        return SIM_ST_AUTH;
    if (set && mask->size < 2 * b)
        return SIM_ERR_COMMAND_PARAMETER;
    if (!set)
        sim_buf_set(mask, NULL, 0);
    for (size_t i = 0; i < 2 * b; i++) {
        uint8_t v = 0;
        for (size_t k = 0, w = first + 8 * i; k < 8; k++, w++)
            if (set && mask->data[i] >> (7 - k) & 1 && w >= words)
                return sim_th_iso(th, E_OVERRUN, w);
            else if (!set && w < words && e->perma[w])
                v |= (uint8_t)(0x80 >> k);
        if (!set)
            sim_buf_append(mask, &v, 1);
    }
    for (size_t i = 0; set && i < 16 * b; i++)
        if (mask->data[i / 8] >> (7 - i % 8) & 1)
            e->perma[first + i] = 1;
    return SIM_OK;
}

OP(untraceable)   /* a: what the open state no longer sees (H_*); b: the U bit */
{
    if (!sec)
        return SIM_ST_AUTH;
    e->hide = (unsigned)a;
    if (e->len[EPCBANK] >= 0x44)
        e->bank[EPCBANK][0x43] &= (uint8_t)~XPC_U;
    e->u = b ? XPC_U : 0;
    return SIM_OK;
}

OP(authenticate)   /* a: crypto suite; b: 1 keeps the result for readBuffer; p: message and response */
{
    sim_buffer **io = p, out = { 0 };
    int st = sim_tam1(th, sim_tag_rec(e->t), (uint8_t)a, io[0], &out);
    if (b && st >= 0) {
        e->resultSt = st;
        sim_buf_set(&e->result, out.data, out.size);
        st = SIM_OK;
    } else if (!st)
        sim_buf_set(io[1], out.data, out.size);
    free(out.data);
    return st;
}

OP(readBuffer)   /* a: first bit, b: bits of the last challenge's result */
{
    if (e->resultSt)
        return e->resultSt;
    if (a + b > 8 * e->result.size)
        return sim_th_iso(th, E_OVERRUN, a);
    sim_buf_set(p, NULL, 0);
    for (size_t i = 0; i < b; i += 8) {
        uint8_t v = 0;
        for (size_t k = 0; k < 8 && i + k < b; k++)
            v |= (uint8_t)((e->result.data[(a + i + k) / 8] >> (7 - (a + i + k) % 8) & 1) << (7 - k));
        sim_buf_append(p, &v, 1);
    }
    return SIM_OK;
}

/* The tag of an addressed handler, for what a reader keeps from the inventory (PC, EPC, TID) */
static epc *known(sim_th *th)
{
    sim_tag *t = th->uidLen ? sim_find_tag(th->uid, th->uidLen) : NULL;
    return t ? epcOf(t) : NULL;
}

enum { Q_PC, Q_XI, Q_XPC, Q_MDID, Q_TMN, Q_EPC_TID };

static int query(sim_th *th, int what, int *v)
{
    sim_lock();
    epc *e = known(th);
    if (e) {
        const uint8_t *m = e->bank[EPCBANK], *tid = e->bank[TID];
        int pc = m[2] << 8 | m[3], xpc = (e->len[EPCBANK] >= 0x44 ? m[0x42] << 8 | m[0x43] : 0) | (int)e->u;
        size_t n = e->len[TID];   /* the IDD holds EPC and TID when it ends with the TID */
        *v = what == Q_PC ? pc : what == Q_XI ? (pc >> 9 & 1) | (e->u != 0) : what == Q_XPC ? xpc
           : what == Q_EPC_TID ? n && th->uidLen > n && !memcmp(th->uid + th->uidLen - n, tid, n)
           : e->len[TID] < 4 ? 0 : what == Q_MDID ? (tid[1] << 4 | tid[2] >> 4) & 0x1FF : (tid[2] & 0x0F) << 8 | tid[3];
    }
    sim_unlock();
    return e ? SIM_OK : SIM_ERR_NO_DATA;
}

static int hex(sim_th *th, int tid, char *buf, size_t size)
{
    char s[2 * 512 + 1] = "";
    sim_lock();
    epc *e = known(th);
    if (e) {
        size_t n = e->len[EPCBANK] / 2 - 2, pcWords = e->bank[EPCBANK][2] >> 3;
        sim_hexstr(tid ? e->bank[TID] : e->bank[EPCBANK] + 4, tid ? e->len[TID] : 2 * (pcWords < n ? pcWords : n), s, sizeof s);
    }
    sim_unlock();
    return e ? sim_text(buf, size, s) : SIM_ERR_NO_DATA;
}

#define TH(name) int32_t nortavio_TagHandler_ThEpcClass1Gen2_##name

TH(protocolControl)(sim_th *th, uint16_t *pc)
{
    int v = 0, st = query(th, Q_PC, &v);
    *pc = (uint16_t)v;
    return st;
}
TH(isExtendedProtocolControlW1)(sim_th *th, int32_t *yes) { return query(th, Q_XI, yes); }
TH(extendedProtocolControlW1)(sim_th *th, uint16_t *xpc)
{
    int v = 0, st = query(th, Q_XPC, &v);
    *xpc = (uint16_t)v;
    return st;
}
TH(isEpcAndTid)(sim_th *th, int32_t *yes) { return query(th, Q_EPC_TID, yes); }
TH(epcToHexString)(sim_th *th, char *buf, size_t size) { return hex(th, 0, buf, size); }
TH(tidToHexString)(sim_th *th, char *buf, size_t size) { return hex(th, 1, buf, size); }
TH(tagModelNumber)(sim_th *th)
{
    int v = 0, st = query(th, Q_TMN, &v);
    return st ? st : v;
}
TH(maskDesignerID)(sim_th *th)
{
    int v = 0, st = query(th, Q_MDID, &v);
    return st ? st : v;
}
TH(maskDesignerName)(sim_th *th, char *buf, size_t size)
{
    int v = 0, st = query(th, Q_MDID, &v);
    return st ? st : nortavio_EpcC1G2_MaskDesignerId_toString(v, buf, size);
}

TH(readCompleteBank)(sim_th *th, int32_t bank, sim_buffer *data, sim_buffer *pw)
{
    return run(th, pw, readWords, bank, 0, 0, data);
}
TH(readMultipleBlocks)(sim_th *th, int32_t bank, size_t first, size_t n, sim_buffer *data, sim_buffer *pw)
{
    return run(th, pw, readWords, bank, first, n, data);
}
TH(writeMultipleBlocks)(sim_th *th, int32_t bank, size_t first, size_t n, sim_buffer *data, sim_buffer *pw)
{
    return run(th, pw, writeWords, bank, first, n, data);
}
TH(writeEPC)(sim_th *th, sim_buffer *newEpc, sim_buffer *pw) { return run(th, pw, writeEpc, EPCBANK, 0, 0, newEpc); }
TH(lock)(sim_th *th, int32_t kill, int32_t access, int32_t epcField, int32_t tid, int32_t user, sim_buffer *pw)
{
    int32_t lp[5] = { kill, access, epcField, tid, user };
    return run(th, pw, lock, 0, 0, 0, lp);
}
TH(kill)(sim_th *th, int32_t lsb, int32_t sb2, int32_t sb3, sim_buffer *pw)
{
    return run(th, NULL, killTag, 0, (lsb ? 1 : 0) | (sb2 ? 2 : 0) | (sb3 ? 4 : 0), 0, pw);
}
TH(blockPermalock)(sim_th *th, int32_t bank, size_t ptr, size_t range, sim_buffer *mask, sim_buffer *pw)
{
    return run(th, pw, permalock, bank | 0x100, ptr, range, mask);
}
TH(readPermalockStatus)(sim_th *th, int32_t bank, size_t ptr, size_t range, sim_buffer *mask, sim_buffer *pw)
{
    return run(th, pw, permalock, bank, ptr, range, mask);
}
TH(untraceable)(sim_th *th, uint8_t uFlag, uint16_t hide, uint8_t range, sim_buffer *pw)
{
    return run(th, pw, untraceable, 0, hide, uFlag, NULL);
}
TH(authenticate)(sim_th *th, uint8_t authMode, uint8_t csi, uint8_t cryptoTime, sim_buffer *msg, sim_buffer *rsp, sim_buffer *pw)
{
    void *io[2] = { msg, rsp };
    return run(th, pw, authenticate, 0, csi, 0, io);
}
TH(challenge)(sim_th *th, uint8_t authMode, uint8_t csi, uint8_t cryptoTime, sim_buffer *msg)
{
    void *io[2] = { msg, NULL };
    return run(th, NULL, authenticate, 0, csi, 1, io);
}
TH(readBuffer)(sim_th *th, size_t first, size_t bits, sim_buffer *data, sim_buffer *pw)
{
    return run(th, pw, readBuffer, 0, first, bits, data);
}

/* Select: each EPC tag of the reader's field that matches the mask, and each other one, does what the
 * action says to its flag: assert (answers inventories), deassert (quiet) or negate */
static int matches(const epc *e, int bank, size_t ptr, size_t len, const sim_buffer *mask)
{
    if (ptr + len > 8 * e->len[bank])
        return 0;
    for (size_t i = 0; i < len; i++)
        if ((e->bank[bank][(ptr + i) / 8] >> (7 - (ptr + i) % 8) & 1) != (mask->data[i / 8] >> (7 - i % 8) & 1))
            return 0;
    return 1;
}

TH(select)(sim_th *th, uint8_t target, uint8_t action, int32_t bank, size_t ptr, size_t len, sim_buffer *mask)
{
    static const uint8_t onMatch[8] = { 1, 1, 0, 3, 2, 2, 0, 0 }, onOther[8] = { 2, 0, 2, 0, 1, 0, 1, 3 };
    sim_lock();
    sim_sync();
    sim_rec *reader = sim_module_reader(sim_module_get(th->reader));
    int st = !reader ? SIM_ERR_READER_HANDLE
           : target > 4 || action > 7 || bank < EPCBANK || bank >= BANKS || 8 * mask->size < len ? SIM_ERR_COMMAND_PARAMETER : SIM_OK;
    for (size_t i = 0; !st && i < sim_nrecs; i++) {
        sim_tag *t = sim_recs[i].tag;
        if (sim_recs[i].owner != reader - sim_recs || !t || t->trType != EPC_TR || t->state == SIM_GONE)
            continue;
        int op = matches(epcOf(t), bank, ptr, len, mask) ? onMatch[action] : onOther[action];
        if (op)
            t->state = op == 1 || (op == 3 && t->state == SIM_QUIET) ? SIM_READY : SIM_QUIET;
    }
    st = sim_th_done(th, st);
    sim_unlock();
    return st;
}
