/*
 * Stand-in for the reader vendor's nortavio-c-api (see README.md): ISO 15693 commands of the
 * tag handlers (ThIso15693) on the simulated tags: system information, blocks with their security
 * status, AFI, DSFID, block locks and the quiet, selected and ready states.
 */
#include "nortavio_sim.h"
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
        if (*locked)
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
