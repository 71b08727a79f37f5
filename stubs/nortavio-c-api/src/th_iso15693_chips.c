/*
 * Stand-in for the reader vendor's nortavio-c-api (see README.md): the commands of the ISO 15693
 * chips with classes of their own (NXP I-CODE SLI, SLIX, SLIX2, DNA and their -L/-S forms, STM, EM4034,
 * Fujitsu MB89R1xx, Infineon my-d) and the ISO/IEC 29167-10 authentication on the simulated tags:
 * passwords, EAS, privacy, destroy and kill, page and sector protection, signature, EPC, configuration.
 * A chip's state lives beside the tag store, made from the tag's field file line when first needed.
 */
#include "th_tags.h"
#include <stdio.h>
#include <stdlib.h>
#include <string.h>

int32_t nortavio_TagHandler_ThIso15693_readMultipleBlocksWithSecurityStatus(sim_th *th, size_t first, size_t n,
                                                                            size_t *blockSize, sim_buffer *sec,
                                                                            sim_buffer *data);
int32_t nortavio_TagHandler_ThBase_writeMultipleBlocks(sim_th *th, size_t first, size_t n, size_t blockSize,
                                                        sim_buffer *data);

/* Key places: the NXP passwords in PasswordIdentifier bit order, the STM passwords 0-3, the kill code */
enum { PW_READ, PW_WRITE, PW_PRIVACY, PW_DESTROY, PW_EAS, PW_STM, KILL = PW_STM + 4, KEYS };
static const char *keyNames[KEYS] = { "pwd-read", "pwd-write", "pwd-privacy", "pwd-destroy", "pwd-eas",
                                      "pwd-0", "pwd-1", "pwd-2", "pwd-3", "kill" };
/* Block protection by the NXP read and write passwords; STM sectors of 32 blocks; ST's read refusal */
enum { P_READ = 1, P_WRITE = 2, P_LOCK = 4, SECTOR = 32, CONFIG = 256, ISO_READ_PROTECTED = 0x15 };

typedef struct chip {
    struct chip *next;
    sim_tag *t;
    sim_key key[KEYS];
    unsigned shown, keyLocked;      /* key places presented and locked, one bit each */
    int eas, easLocked, easProt, afiProt, privacy, pwd64, killLocked, auth, cfg, eh, resultSt;
    uint8_t easId[2], ppa, ppCond, *prot, *sector, config[CONFIG], keySt[KEYS];
    sim_buffer result;              /* what the last challenge left for readBuffer */
} chip;

static chip *chips;

sim_rec *sim_tag_rec(const sim_tag *t)
{
    for (size_t i = 0; i < sim_nrecs; i++)
        if (sim_recs[i].tag == t)
            return &sim_recs[i];
    return NULL;
}

void sim_key_load(const sim_rec *r, const char *name, size_t def, sim_key *k)
{
    const char *v = r ? sim_get(r, name) : NULL;
    memset(k, 0, sizeof *k);
    k->n = v ? sim_hex(v, k->b, sizeof k->b) : def;
}

int sim_key_eq(const sim_key *k, const sim_buffer *g) { return g && g->size == k->n && !memcmp(g->data, k->b, k->n); }

int sim_tam1(sim_th *th, const sim_rec *r, uint8_t csi, const sim_buffer *msg, sim_buffer *rsp)
{
    uint8_t key[NORTAVIO_KEY_AES_LEN], block[16] = { 0x96, 0xC5 };
    size_t len = 0;
    char name[8];
    sim_key k;
    if (!msg || msg->size < 12)
        return SIM_ERR_COMMAND_PARAMETER;
    snprintf(name, sizeof name, "key%u", msg->data[1]);
    sim_key_load(r, name, 0, &k);
    if (csi != 0 || !k.n || sim_reader_key(sim_module_get(th->reader), SIM_KEY_AES, msg->data[1], key, &len) < 0 ||
        len != k.n || memcmp(key, k.b, len))
        return SIM_ST_AUTH;
    for (int i = 2; i < 6; i++)
        block[i] = (uint8_t)rand();
    memcpy(block + 6, msg->data + 2, 10);
    sim_buf_set(rsp, block, sizeof block);
    return SIM_OK;
}

static chip *find(const sim_tag *t)
{
    for (chip *c = chips; c; c = c->next)
        if (c->t == t)
            return c;
    return NULL;
}

static chip *chipOf(sim_tag *t)
{
    chip *c = find(t);
    if (c)
        return c;
    const sim_rec *r = sim_tag_rec(t);
    c = calloc(1, sizeof *c);
    c->t = t;
    for (int i = 0; i < KEYS; i++)
        sim_key_load(r, keyNames[i], 4, &c->key[i]);
    c->eas = r && sim_get(r, "eas") && atoi(sim_get(r, "eas"));
    c->cfg = r && sim_get(r, "cfg") ? (int)strtol(sim_get(r, "cfg"), NULL, 16) : 0;
    c->eh = c->cfg & 0x04;
    if (r && sim_get(r, "config"))
        sim_hex(sim_get(r, "config"), c->config, CONFIG);
    c->resultSt = SIM_ST_AUTH;
    c->prot = calloc(t->blockCount + 1, 1);
    c->sector = calloc(t->blockCount / SECTOR + 1, 1);
    c->next = chips;
    return chips = c;
}

static int shown(const chip *c, int k) { return c->shown >> k & 1; }
static int easOk(const chip *c) { return c->auth || shown(c, PW_EAS); }   /* EAS/AFI password or AES */

/* A block protection by password k is passed: by that password (both with 64-bit protection) or AES */
static int allowed(const chip *c, int k)
{
    return c->auth || (shown(c, k) && (!c->pwd64 || (shown(c, PW_READ) && shown(c, PW_WRITE))));
}

/* An STM protect status s (bit 0 lock, 1-2 read/write, 3-4 password) refuses a read or a write */
static int stmDenied(const chip *c, int s, int write)
{
    int rw = s >> 1 & 3, pw = s >> 3 & 3, ok = pw && shown(c, PW_STM + pw);
    return s & 1 && ((rw & 1 && !ok) || (write && (rw & 2 || !ok)));
}

int sim_chip_access(sim_th *th, sim_tag *t, size_t first, size_t n, int write)
{
    chip *c = find(t);
    for (size_t b = first; c && b < first + n; b++) {
        int p = c->prot[b], s = c->sector[b / SECTOR];
        if ((p & P_READ && !allowed(c, PW_READ)) || stmDenied(c, s, 0))
            return sim_th_iso(th, write ? SIM_ISO_LOCKED : ISO_READ_PROTECTED, b);
        if (write && ((p & P_WRITE && !allowed(c, PW_WRITE)) || stmDenied(c, s, 1)))
            return sim_th_iso(th, SIM_ISO_LOCKED, b);
    }
    return SIM_OK;
}

int sim_chip_afi(sim_th *th, sim_tag *t)
{
    chip *c = find(t);
    return c && c->afiProt && !easOk(c) ? SIM_ST_AUTH : SIM_OK;
}

/* A command on the tag a handler reaches: op gets its line and chip state and returns the status */
#define OP(name) static int name(sim_th *th, sim_rec *r, chip *c, intptr_t a, intptr_t b, void *p)
typedef int (*op_fn)(sim_th *th, sim_rec *r, chip *c, intptr_t a, intptr_t b, void *p);

static int run(sim_th *th, op_fn op, intptr_t a, intptr_t b, void *p)
{
    int st;
    sim_lock();
    sim_rec *r = sim_th_target(th, &st);
    if (!st)
        st = op(th, r, chipOf(r->tag), a, b, p);
    st = sim_th_done(th, st);
    sim_unlock();
    return st;
}

static int nxpPlace(int32_t id)
{
    for (int k = PW_READ; k <= PW_EAS; k++)
        if (id == 1 << k)
            return k;
    return -1;
}

static int stmPlace(int32_t n, int low) { return n >= low && n <= 3 ? PW_STM + n : -1; }

/* a: key place; p: the password. A tag in privacy mode takes its privacy password alone. */
OP(present)
{
    if (a < 0)
        return SIM_ERR_COMMAND_PARAMETER;
    if (c->privacy && a != PW_PRIVACY)
        return SIM_ST_NO_TAG;
    if (stmDenied(c, c->keySt[a], 0))
        return sim_th_iso(th, ISO_READ_PROTECTED, 0);
    c->shown &= ~(1u << a);
    if (!sim_key_eq(&c->key[a], p))
        return SIM_ST_AUTH;
    c->shown |= 1u << a;
    if (a == PW_PRIVACY)
        c->privacy = 0;
    return SIM_OK;
}

static int setPassword(sim_th *th, int32_t id, sim_buffer *pw)
{
    sim_lock();
    for (chip *c = chips; c; c = c->next)
        if (c->privacy && c->t->uidLen == th->uidLen && !memcmp(c->t->uid, th->uid, th->uidLen))
            c->t->state = SIM_READY;
    int st = run(th, present, nxpPlace(id), 0, pw);
    for (chip *c = chips; c; c = c->next)
        if (c->privacy)
            c->t->state = SIM_GONE;
    sim_unlock();
    return st;
}

OP(writeKey)   /* a: key place (presented first unless it is the kill code); p: the new key */
{
    sim_buffer *k = p;
    if (a < 0 || !k->size || k->size > sizeof c->key[a].b)
        return SIM_ERR_COMMAND_PARAMETER;
    if (a != KILL && !shown(c, a))
        return SIM_ST_AUTH;
    if ((a == KILL ? c->killLocked : (int)(c->keyLocked >> a & 1)) || stmDenied(c, c->keySt[a], 1))
        return sim_th_iso(th, SIM_ISO_LOCKED, 0);
    memcpy(c->key[a].b, k->data, k->size);
    c->key[a].n = k->size;
    return SIM_OK;
}

OP(lockKey)   /* a: key place */
{
    if (a < 0)
        return SIM_ERR_COMMAND_PARAMETER;
    if (a != KILL && !shown(c, a))
        return SIM_ST_AUTH;
    if (a == KILL ? c->killLocked : (int)(c->keyLocked >> a & 1))
        return sim_th_iso(th, SIM_ISO_ALREADY_LOCKED, 0);
    if (a == KILL)
        c->killLocked = 1;
    else
        c->keyLocked |= 1u << a;
    return SIM_OK;
}

OP(lockKeyStatus)   /* STM: locks key place a; b: its read/write and password bits, applied as lockSector's */
{
    if (a < 0)
        return SIM_ERR_COMMAND_PARAMETER;
    if (a != KILL && !shown(c, a))
        return SIM_ST_AUTH;
    if (c->keySt[a] & 1)
        return sim_th_iso(th, SIM_ISO_ALREADY_LOCKED, 0);
    c->keySt[a] = (uint8_t)(b | 1);
    return SIM_OK;
}

OP(easSet)   /* a: 1 set, 0 reset, 2 lock */
{
    if (c->easProt && !easOk(c))
        return SIM_ST_AUTH;
    if (c->easLocked)
        return sim_th_iso(th, a == 2 ? SIM_ISO_ALREADY_LOCKED : SIM_ISO_LOCKED, 0);
    *(a == 2 ? &c->easLocked : &c->eas) = a != 0;
    return SIM_OK;
}

OP(easAlarm) { return c->eas ? SIM_OK : SIM_ST_NO_TAG; }   /* the tag answers only while its EAS is set */

OP(toggleEas)
{
    if (!sim_key_eq(&c->key[PW_EAS], p))
        return SIM_ST_AUTH;
    c->eas = !c->eas;
    return SIM_OK;
}

OP(protectEasAfi)   /* a: 1 the AFI, 0 the EAS */
{
    if (!easOk(c))
        return SIM_ST_AUTH;
    *(a ? &c->afiProt : &c->easProt) = 1;
    return SIM_OK;
}

OP(writeEasId)
{
    sim_buffer *id = p;
    if (id->size != sizeof c->easId)
        return SIM_ERR_COMMAND_PARAMETER;
    if (c->easProt && !easOk(c))
        return SIM_ST_AUTH;
    memcpy(c->easId, id->data, id->size);
    return SIM_OK;
}

OP(randomNumber)
{
    *(size_t *)p = (size_t)(rand() & 0xFFFF);
    return SIM_OK;
}

OP(pickRandomId)   /* the tag answers under a new random UID */
{
    if (!c->auth)
        return SIM_ST_AUTH;
    for (size_t i = 2; i < c->t->uidLen; i++)
        c->t->uid[i] = (uint8_t)rand();
    return SIM_OK;
}

OP(killTag)   /* a: key place of the password needed, -1 none; p: the password */
{
    if (a >= 0 && (a == KILL ? !sim_key_eq(&c->key[KILL], p) : !shown(c, a)))
        return SIM_ST_AUTH;
    if (a == KILL && stmDenied(c, c->keySt[KILL], 0))
        return sim_th_iso(th, ISO_READ_PROTECTED, 0);
    c->t->state = SIM_GONE;
    return SIM_OK;
}

OP(enablePrivacy)
{
    if (!shown(c, PW_PRIVACY))
        return SIM_ST_AUTH;
    c->privacy = 1;
    c->shown = 0;
    c->t->state = SIM_GONE;
    return SIM_OK;
}

OP(passwordProtection)   /* a: 64-bit password protection on or off */
{
    if (!shown(c, PW_READ) || !shown(c, PW_WRITE))
        return SIM_ST_AUTH;
    c->pwd64 = a != 0;
    return SIM_OK;
}

static int flags(int bits) { return (bits & 1 ? P_READ : 0) | (bits & 2 ? P_WRITE : 0); }

/* Sets the protection of blocks [first, end): low below the protection pointer ppa, high from it */
static int protect(sim_th *th, chip *c, size_t first, size_t end, int readBit, size_t ppa, int low, int high)
{
    end = end < c->t->blockCount ? end : c->t->blockCount;
    if (first >= c->t->blockCount || ppa > c->t->blockCount)
        return sim_th_iso(th, SIM_ISO_BLOCK_NOT_AVAILABLE, first);
    if (!allowed(c, PW_WRITE) || (readBit && !allowed(c, PW_READ)))
        return SIM_ST_AUTH;
    for (size_t k = first; k < end; k++)
        if (c->prot[k] & P_LOCK)
            return sim_th_iso(th, SIM_ISO_LOCKED, k);
    for (size_t k = first; k < end; k++)
        c->prot[k] = (uint8_t)(k < ppa ? low : high);
    return SIM_OK;
}

OP(protectPage)   /* I-CODE SLI-S: a: page of 4 blocks; b: ProtectionStatus */
{
    int f = (b & 0x01 ? P_READ : 0) | (b & 0x10 ? P_WRITE : 0);
    return protect(th, c, (size_t)a * 4, (size_t)a * 4 + 4, b & 0x01, 0, f, f);
}

OP(protectPointer)   /* a: protection pointer; b: its conditions, low page bits 0-1 and high page bits 4-5 */
{
    int st = protect(th, c, 0, c->t->blockCount, b & 0x11, (size_t)a, flags((int)b), flags((int)b >> 4));
    if (!st) {
        c->ppa = (uint8_t)a;
        c->ppCond = (uint8_t)b;
    }
    return st;
}

OP(lockPage)   /* a: page; b: 1 for the pages below (0) and from (1) the protection pointer, 0 pages of 4 blocks */
{
    size_t n = c->t->blockCount, first = b ? (a ? c->ppa : 0) : (size_t)a * 4, end = b ? (a ? n : c->ppa) : first + 4;
    if ((b && a > 1) || first >= n)
        return sim_th_iso(th, SIM_ISO_BLOCK_NOT_AVAILABLE, first);
    if (!allowed(c, PW_WRITE))
        return SIM_ST_AUTH;
    end = end < n ? end : n;
    for (size_t k = first; k < end; k++)
        if (c->prot[k] & P_LOCK)
            return sim_th_iso(th, SIM_ISO_ALREADY_LOCKED, k);
    for (size_t k = first; k < end; k++)
        c->prot[k] |= P_LOCK;
    return SIM_OK;
}

OP(protectionStatus)   /* a, b: blocks; one byte each: 1 read, 2 write protected, 4 protection locked */
{
    if ((size_t)a >= c->t->blockCount || (size_t)b > c->t->blockCount - (size_t)a)
        return sim_th_iso(th, SIM_ISO_BLOCK_NOT_AVAILABLE, (size_t)a);
    sim_buf_set(p, c->prot + a, (size_t)b);
    return SIM_OK;
}

OP(nxpInfo)
{
    Native_NORTAVIO_TagHandler_ThIso15693_NXP_SystemInfo *si = p;
    int locked = 0;
    for (size_t k = 0; k < c->t->blockCount; k++)
        locked |= c->prot[k] & P_LOCK;
    memset(si, 0, sizeof *si);
    si->m_protectionPointerAddress = c->ppa;
    si->m_protectionPointerConditions = c->ppCond;
    si->m_lockBits = (uint8_t)((c->t->afiLocked ? 1 : 0) | (c->easLocked ? 2 : 0) | (c->t->dsfidLocked ? 4 : 0) | (locked ? 8 : 0));
    if (sim_get(r, "features"))
        si->m_featureFlagsSize = sim_hex(sim_get(r, "features"), si->m_featureFlags, NORTAVIO_NXP_FEATURE_FLAGS_LEN);
    return SIM_OK;
}

OP(stored)   /* a: 1 the EPC (12 bytes unless given), 0 the signature (32 bytes unless given) */
{
    uint8_t v[64] = { 0 };
    const char *s = sim_get(r, a ? "epc" : "signature");
    sim_buf_set(p, v, s ? sim_hex(s, v, sizeof v) : a ? 12 : 32);
    return SIM_OK;
}

OP(readConfig)   /* a: first block, b: blocks of 4 bytes */
{
    if ((size_t)a >= CONFIG / 4 || (size_t)b > CONFIG / 4 - (size_t)a)
        return sim_th_iso(th, SIM_ISO_BLOCK_NOT_AVAILABLE, (size_t)a);
    sim_buf_set(p, c->config + 4 * a, 4 * (size_t)b);
    return SIM_OK;
}

OP(writeConfig)
{
    sim_buffer *d = p;
    if ((size_t)a >= CONFIG / 4)
        return sim_th_iso(th, SIM_ISO_BLOCK_NOT_AVAILABLE, (size_t)a);
    if (d->size != 4)
        return SIM_ERR_COMMAND_PARAMETER;
    if (!c->auth)
        return SIM_ST_AUTH;
    memcpy(c->config + 4 * a, d->data, 4);
    return SIM_OK;
}

OP(lockSector)   /* a: sector, b: its security status (bit 0 lock, 1-2 read/write, 3-4 password) */
{
    if ((size_t)a >= (c->t->blockCount + SECTOR - 1) / SECTOR)
        return sim_th_iso(th, SIM_ISO_BLOCK_NOT_AVAILABLE, (size_t)a * SECTOR);
    if (c->sector[a] & 1)
        return sim_th_iso(th, SIM_ISO_ALREADY_LOCKED, (size_t)a * SECTOR);
    c->sector[a] = (uint8_t)b;
    return SIM_OK;
}

OP(readCfg)   /* a: 1 the EH status instead of the configuration byte */
{
    *(uint8_t *)p = (uint8_t)(a ? c->eh : c->cfg);
    return SIM_OK;
}

OP(writeCfg)   /* a: configuration bits to write (EH 0-2, DO 3), b: their value */
{
    c->cfg = (c->cfg & ~(int)a) | ((int)b & (int)a);
    if (a == 0x07 && c->eh)
        c->eh = 0x06 | ((int)b >> 2 & 1);   /* WR_EH received; 07h when it set EHCfg2 */
    return SIM_OK;
}

OP(setEh)
{
    c->eh = a ? 0x04 : 0;
    return SIM_OK;
}

OP(setState)   /* the my-d advanced quiet bit keeps the tag out of inventories */
{
    c->t->state = a ? SIM_QUIET : SIM_READY;
    return SIM_OK;
}

OP(answer) { return SIM_OK; }   /* refresh: the simulated fuses keep no volatile copy to reload */

OP(authenticate)   /* a: crypto suite; b: 1 keeps the result for readBuffer; p: message and response */
{
    sim_buffer **io = p, out = { 0 };
    int st = sim_tam1(th, r, (uint8_t)a, io[0], &out);
    if (st >= 0)
        c->auth = !st;
    if (b && st >= 0) {
        c->resultSt = st;
        sim_buf_set(&c->result, out.data, out.size);
        st = SIM_OK;
    } else if (!st)
        sim_buf_set(io[1], out.data, out.size);
    free(out.data);
    return st;
}

OP(readBuffer)
{
    if (!c->resultSt)
        sim_buf_set(p, c->result.data, c->result.size);
    return c->resultSt;
}

typedef Native_NORTAVIO_TagHandler_ThIso15693_NXP_SystemInfo NxpInfo;
#define TH(name) int32_t nortavio_TagHandler_ThIso15693_##name

TH(authenticate)(sim_th *th, uint8_t authMode, uint8_t csi, uint8_t cryptoTime, size_t rspLen, sim_buffer *msg, sim_buffer *rsp)
{
    void *io[2] = { msg, rsp };
    return run(th, authenticate, csi, 0, io);
}
TH(challenge)(sim_th *th, uint8_t authMode, uint8_t csi, uint8_t cryptoTime, size_t rspLen, sim_buffer *msg)
{
    void *io[2] = { msg, NULL };
    return run(th, authenticate, csi, 1, io);
}
TH(readBuffer)(sim_th *th, sim_buffer *data) { return run(th, readBuffer, 0, 0, data); }

TH(NXP_IcodeSLI_setEas)(sim_th *th) { return run(th, easSet, 1, 0, NULL); }
TH(NXP_IcodeSLI_resetEas)(sim_th *th) { return run(th, easSet, 0, 0, NULL); }
TH(NXP_IcodeSLI_lockEas)(sim_th *th) { return run(th, easSet, 2, 0, NULL); }
TH(NXP_IcodeSLI_easAlarm)(sim_th *th) { return run(th, easAlarm, 0, 0, NULL); }

TH(NXP_IcodeSLIX_passwordProtectEas)(sim_th *th) { return run(th, protectEasAfi, 0, 0, NULL); }
TH(NXP_IcodeSLIX_passwordProtectAfi)(sim_th *th) { return run(th, protectEasAfi, 1, 0, NULL); }
TH(NXP_IcodeSLIX_getRandomNumber)(sim_th *th, size_t *n) { return run(th, randomNumber, 0, 0, n); }
TH(NXP_IcodeSLIX_setPassword)(sim_th *th, int32_t id, sim_buffer *pw) { return setPassword(th, id, pw); }
TH(NXP_IcodeSLIX_writePassword)(sim_th *th, int32_t id, sim_buffer *pw) { return run(th, writeKey, nxpPlace(id), 0, pw); }
TH(NXP_IcodeSLIX_lockPassword)(sim_th *th, int32_t id) { return run(th, lockKey, nxpPlace(id), 0, NULL); }
TH(NXP_IcodeSLIX_L_passwordProtectAfi)(sim_th *th) { return run(th, protectEasAfi, 1, 0, NULL); }
TH(NXP_IcodeSLIX_S_passwordProtectAfi)(sim_th *th) { return run(th, protectEasAfi, 1, 0, NULL); }

TH(NXP_IcodeSLI_L_passwordProtectEas)(sim_th *th) { return run(th, protectEasAfi, 0, 0, NULL); }
TH(NXP_IcodeSLI_L_writeEasId)(sim_th *th, sim_buffer *id) { return run(th, writeEasId, 0, 0, id); }
TH(NXP_IcodeSLI_L_getRandomNumber)(sim_th *th, size_t *n) { return run(th, randomNumber, 0, 0, n); }
TH(NXP_IcodeSLI_L_setPassword)(sim_th *th, int32_t id, sim_buffer *pw) { return setPassword(th, id, pw); }
TH(NXP_IcodeSLI_L_writePassword)(sim_th *th, int32_t id, sim_buffer *pw) { return run(th, writeKey, nxpPlace(id), 0, pw); }
TH(NXP_IcodeSLI_L_lockPassword)(sim_th *th, int32_t id) { return run(th, lockKey, nxpPlace(id), 0, NULL); }
TH(NXP_IcodeSLI_L_destroy)(sim_th *th) { return run(th, killTag, PW_DESTROY, 0, NULL); }
TH(NXP_IcodeSLI_L_enablePrivacy)(sim_th *th) { return run(th, enablePrivacy, 0, 0, NULL); }

TH(NXP_IcodeSLI_S_readEpc)(sim_th *th, sim_buffer *epc) { return run(th, stored, 1, 0, epc); }
TH(NXP_IcodeSLI_S_protectPage)(sim_th *th, size_t page, int32_t status)
{
    return run(th, protectPage, (intptr_t)page, status, NULL);
}
TH(NXP_IcodeSLI_S_lockPageProtectionCondition)(sim_th *th, size_t page)
{
    return run(th, lockPage, (intptr_t)page, 0, NULL);
}
TH(NXP_IcodeSLI_S_getMultipleBlockProtectionStatus)(sim_th *th, size_t first, size_t n, sim_buffer *status)
{
    return run(th, protectionStatus, (intptr_t)first, (intptr_t)n, status);
}
TH(NXP_IcodeSLI_S_destroySLI_S)(sim_th *th) { return run(th, killTag, PW_DESTROY, 0, NULL); }
TH(NXP_IcodeSLI_S_passwordProtection)(sim_th *th, int32_t enable) { return run(th, passwordProtection, enable, 0, NULL); }

TH(NXP_IcodeSLIX2_readEpc)(sim_th *th, sim_buffer *epc) { return run(th, stored, 1, 0, epc); }
TH(NXP_IcodeSLIX2_getSystemInformation)(sim_th *th, NxpInfo *si) { return run(th, nxpInfo, 0, 0, si); }
TH(NXP_IcodeSLIX2_protectPage)(sim_th *th, uint8_t ppa, uint8_t status)
{
    return run(th, protectPointer, ppa, status, NULL);
}
TH(NXP_IcodeSLIX2_lockPageProtectionCondition)(sim_th *th, size_t page)
{
    return run(th, lockPage, (intptr_t)page, 1, NULL);
}
TH(NXP_IcodeSLIX2_passwordProtection)(sim_th *th, int32_t enable) { return run(th, passwordProtection, enable, 0, NULL); }
TH(NXP_IcodeSLIX2_readSignature)(sim_th *th, sim_buffer *sig) { return run(th, stored, 0, 0, sig); }

TH(NXP_IcodeDNA_passwordProtectEas)(sim_th *th) { return run(th, protectEasAfi, 0, 0, NULL); }
TH(NXP_IcodeDNA_passwordProtectAfi)(sim_th *th) { return run(th, protectEasAfi, 1, 0, NULL); }
TH(NXP_IcodeDNA_writeEasId)(sim_th *th, sim_buffer *id) { return run(th, writeEasId, 0, 0, id); }
TH(NXP_IcodeDNA_getRandomNumber)(sim_th *th, size_t *n) { return run(th, randomNumber, 0, 0, n); }
TH(NXP_IcodeDNA_getSystemInformation)(sim_th *th, NxpInfo *si) { return run(th, nxpInfo, 0, 0, si); }
TH(NXP_IcodeDNA_protectPage)(sim_th *th, uint8_t ppa, uint8_t status) { return run(th, protectPointer, ppa, status, NULL); }
TH(NXP_IcodeDNA_lockPageProtectionCondition)(sim_th *th, size_t page) { return run(th, lockPage, (intptr_t)page, 1, NULL); }
TH(NXP_IcodeDNA_readSignature)(sim_th *th, sim_buffer *sig) { return run(th, stored, 0, 0, sig); }
TH(NXP_IcodeDNA_readConfig)(sim_th *th, size_t first, size_t n, sim_buffer *data)
{
    return run(th, readConfig, (intptr_t)first, (intptr_t)n, data);
}
TH(NXP_IcodeDNA_writeConfig)(sim_th *th, size_t block, sim_buffer *data)
{
    return run(th, writeConfig, (intptr_t)block, 0, data);
}
TH(NXP_IcodeDNA_pickRandomId)(sim_th *th) { return run(th, pickRandomId, 0, 0, NULL); }

TH(STM_LRI2K_kill)(sim_th *th, sim_buffer *code) { return run(th, killTag, KILL, 0, code); }
TH(STM_LRI2K_writeKill)(sim_th *th, sim_buffer *code) { return run(th, writeKey, KILL, 0, code); }
TH(STM_LRI2K_lockKill)(sim_th *th) { return run(th, lockKey, KILL, 0, NULL); }
TH(STM_LRIS2K_kill)(sim_th *th, sim_buffer *code) { return run(th, killTag, KILL, 0, code); }
TH(STM_LRIS2K_writeKill)(sim_th *th, sim_buffer *code) { return run(th, writeKey, KILL, 0, code); }
TH(STM_LRIS2K_lockKill)(sim_th *th, uint8_t status) { return run(th, lockKeyStatus, KILL, status, NULL); }
TH(STM_LRIS2K_writePassword)(sim_th *th, int32_t n, sim_buffer *pw) { return run(th, writeKey, stmPlace(n, 0), 0, pw); }
TH(STM_LRIS2K_lockPassword)(sim_th *th, int32_t n, uint8_t status)
{
    return run(th, lockKeyStatus, stmPlace(n, 0), status, NULL);
}
TH(STM_LRIS2K_presentPassword)(sim_th *th, int32_t n, sim_buffer *pw) { return run(th, present, stmPlace(n, 0), 0, pw); }
TH(STM_LRIS2K_lockMemoryArea)(sim_th *th, size_t block, uint8_t status)
{
    return run(th, lockSector, (intptr_t)(block / SECTOR), status, NULL);
}
TH(STM_M24LR64R_writeSectorPassword)(sim_th *th, int32_t n, sim_buffer *pw)
{
    return run(th, writeKey, stmPlace(n, 1), 0, pw);
}
TH(STM_M24LR64R_presentSectorPassword)(sim_th *th, int32_t n, sim_buffer *pw)
{
    return run(th, present, stmPlace(n, 1), 0, pw);
}
TH(STM_M24LR64R_lockSectorPassword)(sim_th *th, size_t sector, uint8_t status)
{
    return run(th, lockSector, (intptr_t)sector, status, NULL);
}
TH(STM_M24LRxxER_readCfg)(sim_th *th, uint8_t *data) { return run(th, readCfg, 0, 0, data); }
TH(STM_M24LRxxER_checkEHEn)(sim_th *th, uint8_t *data) { return run(th, readCfg, 1, 0, data); }
TH(STM_M24LRxxER_writeEHCfg)(sim_th *th, uint8_t data) { return run(th, writeCfg, 0x07, data, NULL); }
TH(STM_M24LRxxER_writeDOCfg)(sim_th *th, int32_t rfWip) { return run(th, writeCfg, 0x08, rfWip ? 0x08 : 0, NULL); }
TH(STM_M24LRxxER_setRstEHEn)(sim_th *th, int32_t enabled) { return run(th, setEh, enabled, 0, NULL); }

TH(EM_EM4034_login)(sim_th *th, sim_buffer *pw) { return run(th, present, PW_EAS, 0, pw); }
TH(EM_EM4034_toggleEas)(sim_th *th, sim_buffer *pw) { return run(th, toggleEas, 0, 0, pw); }

TH(Fujitsu_MB89R1xx_eas)(sim_th *th) { return run(th, easAlarm, 0, 0, NULL); }
TH(Fujitsu_MB89R1xx_writeEas)(sim_th *th, int32_t set) { return run(th, easSet, set != 0, 0, NULL); }
TH(Fujitsu_MB89R1xx_refresh)(sim_th *th) { return run(th, answer, 0, 0, NULL); }
TH(Fujitsu_MB89R1xx_kill)(sim_th *th) { return run(th, killTag, -1, 0, NULL); }

TH(Infineon_read)(sim_th *th, size_t first, size_t n, size_t *blockSize, sim_buffer *sec, sim_buffer *data)
{
    return nortavio_TagHandler_ThIso15693_readMultipleBlocksWithSecurityStatus(th, first, n, blockSize, sec, data);
}
TH(Infineon_write)(sim_th *th, size_t first, size_t n, size_t blockSize, sim_buffer *data)
{
    return nortavio_TagHandler_ThBase_writeMultipleBlocks(th, first, n, blockSize, data);
}
/* The call carries no byte to write, so the simulation cannot carry it out */
TH(Infineon_writeByte)(sim_th *th, size_t first, size_t n)
{
    sim_lock();
    int st = sim_th_done(th, SIM_ERR_NOT_SUPPORTED);
    sim_unlock();
    return st;
}
TH(Infineon_Myd_setAdvancedQuietBit)(sim_th *th, int32_t enabled) { return run(th, setState, enabled, 0, NULL); }
