/*
 * Stand-in for the reader vendor's nortavio-c-api (see README.md): ISO 15693 commands of the
 * tag handlers (ThIso15693) on the simulated tags: system information, blocks with their security
 * status, AFI, DSFID, block locks and the quiet, selected and ready states, the manufacturer name and
 * the basic commands given as raw requests (transparentCommand).
 */
#include "th_tags.h"
#include <stdlib.h>
#include <string.h>

typedef Native_NORTAVIO_TagHandler_ThIso15693_SystemInfo SystemInfo;

int32_t nortavio_TagHandler_ThIso15693_getSystemInformation(sim_th *th, SystemInfo *si, int32_t isExtended)
{
    int st;
    (void)isExtended;
    sim_lock();
    sim_rec *r = sim_th_target(th, &st);
    if (!st) {
        sim_tag *t = r->tag;
        memset(si, 0, sizeof *si);
        si->m_infoFlags = 0x07;   /* DSFID, AFI and memory size */
        si->m_dsfId = t->dsfid;
        si->m_afi = t->afi;
        si->m_blockSize = t->blockSize;
        si->m_blockCount = t->blockCount;
        si->m_iddSize = t->uidLen;
        memcpy(si->m_idd, t->uid, t->uidLen);
    }
    st = sim_th_done(th, st);
    sim_unlock();
    return st;
}

/* Security status of blocks: one byte per block, 1 when the block is locked */
static int security(sim_th *th, size_t first, size_t n, size_t *blockSize, sim_buffer *sec, sim_buffer *data)
{
    int st;
    sim_lock();
    sim_rec *r = sim_th_target(th, &st);
    sim_tag *t = r ? r->tag : NULL;
    if (blockSize)
        *blockSize = t ? t->blockSize : 0;
    if (t && (first >= t->blockCount || n > t->blockCount - first))
        st = sim_th_iso(th, SIM_ISO_BLOCK_NOT_AVAILABLE, first);
    if (!st && data)
        st = sim_chip_access(th, t, first, n, 0);
    if (!st) {
        sim_buf_set(sec, t->locked + first, n);
        if (data)
            sim_buf_set(data, t->data + first * t->blockSize, n * t->blockSize);
    }
    st = sim_th_done(th, st);
    sim_unlock();
    return st;
}

int32_t nortavio_TagHandler_ThIso15693_readMultipleBlocksWithSecurityStatus(sim_th *th, size_t first, size_t n,
                                                                            size_t *blockSize, sim_buffer *sec,
                                                                            sim_buffer *data)
{
    return security(th, first, n, blockSize, sec, data);
}

int32_t nortavio_TagHandler_ThIso15693_getMultipleBlockSecurityStatus(sim_th *th, size_t first, size_t n, sim_buffer *sec)
{
    return security(th, first, n, NULL, sec, NULL);
}

int32_t nortavio_TagHandler_ThIso15693_lockMultipleBlocks(sim_th *th, size_t first, size_t n)
{
    int st;
    sim_lock();
    sim_rec *r = sim_th_target(th, &st);
    sim_tag *t = r ? r->tag : NULL;
    if (t && (first >= t->blockCount || n > t->blockCount - first))
        st = sim_th_iso(th, SIM_ISO_BLOCK_NOT_AVAILABLE, first);
    for (size_t b = first; !st && b < first + n; b++)
        if (t->locked[b])
            st = sim_th_iso(th, SIM_ISO_ALREADY_LOCKED, b);
    if (!st)
        st = sim_chip_access(th, t, first, n, 1);
    if (!st)
        memset(t->locked + first, 1, n);
    st = sim_th_done(th, st);
    sim_unlock();
    return st;
}

/* Writes or locks the AFI (afi) or the DSFID (!afi); value < 0 locks */
static int idByte(sim_th *th, int afi, int value)
{
    int st;
    sim_lock();
    sim_rec *r = sim_th_target(th, &st);
    if (!st) {
        sim_tag *t = r->tag;
        int *locked = afi ? &t->afiLocked : &t->dsfidLocked;
        if (afi && sim_chip_afi(th, t))
            st = sim_chip_afi(th, t);
        else if (*locked)
            st = sim_th_iso(th, value < 0 ? SIM_ISO_ALREADY_LOCKED : SIM_ISO_LOCKED, 0);
        else if (value < 0)
            *locked = 1;
        else
            *(afi ? &t->afi : &t->dsfid) = (uint8_t)value;
    }
    st = sim_th_done(th, st);
    sim_unlock();
    return st;
}

int32_t nortavio_TagHandler_ThIso15693_writeAFI(sim_th *th, uint8_t afi) { return idByte(th, 1, afi); }
int32_t nortavio_TagHandler_ThIso15693_lockAFI(sim_th *th) { return idByte(th, 1, -1); }
int32_t nortavio_TagHandler_ThIso15693_writeDsfId(sim_th *th, uint8_t dsfid) { return idByte(th, 0, dsfid); }
int32_t nortavio_TagHandler_ThIso15693_lockDsfId(sim_th *th) { return idByte(th, 0, -1); }

static int setState(sim_th *th, int state)
{
    int st;
    sim_lock();
    sim_rec *r = sim_th_target(th, &st);
    if (!st)
        r->tag->state = state;
    st = sim_th_done(th, st);
    sim_unlock();
    return st;
}

int32_t nortavio_TagHandler_ThIso15693_stayQuiet(sim_th *th) { return setState(th, SIM_QUIET); }
int32_t nortavio_TagHandler_ThIso15693_resetToReady(sim_th *th) { return setState(th, SIM_READY); }

int32_t nortavio_TagHandler_ThIso15693_manufacturerName(sim_th *th, char *buf, size_t size)
{
    /* the UID's second byte is its IC manufacturer code (ISO/IEC 7816-6) */
    sim_lock();
    int st = sim_th_done(th, th->uidLen > 1 ? sim_text(buf, size, sim_mfr_name(th->uid[1])) : SIM_ERR_NO_DATA);
    sim_unlock();
    return st;
}

/* The simulated tags answer at once, so every response timeout is met */
void nortavio_TagHandler_ThIso15693_setTransparentResponseTimeout(sim_th *th, size_t usec) {}

int32_t nortavio_TagHandler_ThBase_writeMultipleBlocks(sim_th *th, size_t first, size_t n, size_t blockSize,
                                                        sim_buffer *data);

/* A basic ISO 15693 command as a raw request (flags, command code, UID when addressed, parameters; no
 * CRC), carried out by the functions above; the raw response holds flags, then data or an error code.
 * Other command codes fail with ISO error 01 (not supported). */
int32_t nortavio_TagHandler_ThIso15693_transparentCommand(sim_th *th, uint8_t mode, size_t rspBitLen, size_t cmdRspDelay,
                                                          size_t eofPulseDelay, size_t multiGrids, sim_buffer *req,
                                                          sim_buffer *rsp)
{
    const uint8_t *q = req->data, *a = q + 2;
    size_t n = req->size, left = n > 2 ? n - 2 : 0, bs = 0, cnt;
    sim_th h = *th;
    sim_buffer out = { 0 }, sec = { 0 };
    SystemInfo si;
    int st = SIM_ERR_COMMAND_PARAMETER;
    if (n >= 10 && q[0] & 0x20) {
        h.uidLen = 8;
        for (int i = 0; i < 8; i++)
            h.uid[i] = q[9 - i];
        a += 8;
        left -= 8;
    }
    h.mode = q && q[0] & 0x20 ? SIM_TH_ADDRESSED : q && q[0] & 0x10 ? SIM_TH_SELECTED : SIM_TH_NON_ADDRESSED;
    switch (n < 2 || (q[0] & 0x20 && n < 10) ? -1 : q[1]) {
    case -1:
        break;
    case 0x02: st = nortavio_TagHandler_ThIso15693_stayQuiet(&h); break;
    case 0x26: st = nortavio_TagHandler_ThIso15693_resetToReady(&h); break;
    case 0x27: st = left ? nortavio_TagHandler_ThIso15693_writeAFI(&h, a[0]) : st; break;
    case 0x28: st = nortavio_TagHandler_ThIso15693_lockAFI(&h); break;
    case 0x29: st = left ? nortavio_TagHandler_ThIso15693_writeDsfId(&h, a[0]) : st; break;
    case 0x2A: st = nortavio_TagHandler_ThIso15693_lockDsfId(&h); break;
    case 0x22: st = left ? nortavio_TagHandler_ThIso15693_lockMultipleBlocks(&h, a[0], 1) : st; break;
    case 0x2C: st = left > 1 ? nortavio_TagHandler_ThIso15693_getMultipleBlockSecurityStatus(&h, a[0], a[1] + 1u, &out) : st; break;
    case 0x20:
    case 0x23:
        cnt = q[1] == 0x20 ? 1 : left > 1 ? a[1] + 1u : 0;
        if (!left || !cnt || (st = nortavio_TagHandler_ThIso15693_readMultipleBlocksWithSecurityStatus(&h, a[0], cnt, &bs, &sec, &out)))
            break;
        if (q[0] & 0x40) {   /* option flag: each block's security status before it */
            sim_buffer data = out;
            out = (sim_buffer){ 0 };
            for (size_t i = 0; i < cnt; i++) {
                sim_buf_append(&out, sec.data + i, 1);
                sim_buf_append(&out, data.data + i * bs, bs);
            }
            free(data.data);
        }
        break;
    case 0x21:
    case 0x24:
        cnt = q[1] == 0x21 ? 1 : left > 1 ? a[1] + 1u : 0;
        if (cnt && left > (q[1] == 0x21 ? 1u : 2u) && (left - (q[1] == 0x21 ? 1u : 2u)) % cnt == 0) {
            size_t len = left - (q[1] == 0x21 ? 1u : 2u);
            sim_buffer data = { (uint8_t *)a + (left - len), len, len };
            st = nortavio_TagHandler_ThBase_writeMultipleBlocks(&h, a[0], cnt, len / cnt, &data);
        }
        break;
    case 0x2B:
        if (!(st = nortavio_TagHandler_ThIso15693_getSystemInformation(&h, &si, 0))) {
            uint8_t v[12] = { si.m_infoFlags };
            for (size_t i = 0; i < 8 && i < si.m_iddSize; i++)
                v[1 + i] = si.m_idd[si.m_iddSize - 1 - i];
            v[9] = si.m_dsfId;
            v[10] = si.m_afi;
            sim_buf_set(&out, v, 11);
            v[0] = (uint8_t)(si.m_blockCount - 1);
            v[1] = (uint8_t)((si.m_blockSize - 1) & 0x1F);
            sim_buf_append(&out, v, 2);
        }
        break;
    default:
        sim_lock();
        sim_th_target(&h, &st);
        st = sim_th_done(&h, st ? st : sim_th_iso(&h, SIM_ISO_NOT_SUPPORTED, 0));
        sim_unlock();
    }
    sim_lock();
    th->lastIsoError = h.lastIsoError;
    th->errorBlock = h.errorBlock;
    if (st == SIM_ERR_COMMAND_PARAMETER)
        sim_th_done(th, st);
    sim_unlock();
    uint8_t head[2] = { st ? 0x01 : 0x00, (uint8_t)h.lastIsoError };
    sim_buf_set(rsp, head, !st ? 1 : st == SIM_ST_ISO_ERROR ? 2 : 0);
    if (!st)
        sim_buf_append(rsp, out.data, out.size);
    free(out.data);
    free(sec.data);
    return st;
}
