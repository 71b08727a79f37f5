/*
 * Stand-in for the reader vendor's nortavio-c-api (see README.md): tag handlers (ThBase) of
 * a simulated reader. A handler reaches its tag in the reader's field (addressed or selected) or
 * the one tag that answers (non-addressed), and reads and writes the tag store's blocks.
 */
#include "nortavio_sim.h"
#include <stdlib.h>
#include <string.h>

void nortavio_destroyTagHandler(void *th) { free(th); }

sim_rec *sim_th_target(sim_th *th, int *status)
{
    sim_rec *reader, *hit = NULL;
    int n = 0;
    sim_sync();
    th->lastIsoError = 0;
    th->errorBlock = 0;
    reader = sim_module_reader(sim_module_get(th->reader));
    *status = reader ? SIM_ST_NO_TAG : SIM_ERR_READER_HANDLE;
    for (size_t i = 0; reader && i < sim_nrecs; i++) {
        sim_rec *r = &sim_recs[i];
        if (r->owner != reader - sim_recs || !r->tag || r->tag->state == SIM_GONE || (hit && hit->tag == r->tag))
            continue;
        if (th->mode == SIM_TH_NON_ADDRESSED ? (r->tag->state != SIM_QUIET && sim_type_tr(r->tag->thType) == th->trType)
                                             : (r->tag->uidLen == th->uidLen && !memcmp(r->tag->uid, th->uid, th->uidLen) &&
                                                (th->mode != SIM_TH_SELECTED || r->tag->state == SIM_SELECTED))) {
            hit = r;
            n++;
        }
    }
    if (n > 1)
        *status = SIM_ST_TAG_COLLISION;
    else if (n == 1)
        *status = SIM_OK;
    return n == 1 ? hit : NULL;
}

int sim_th_done(sim_th *th, int status) { return sim_module_status(sim_module_get(th->reader), status); }

int sim_th_iso(sim_th *th, int isoError, size_t block)
{
    th->lastIsoError = isoError;
    th->errorBlock = block;
    return SIM_ST_ISO_ERROR;
}

int32_t nortavio_TagHander_ThBase_idd(sim_th *th, sim_buffer *data)
{
    sim_buf_set(data, th->uid, th->uidLen);
    return SIM_OK;
}

int32_t nortavio_TagHander_ThBase_rssiValues(sim_th *th, Native_NORTAVIO_RssiItem *items, size_t *count)
{
    int st;
    sim_lock();
    sim_rec *r = sim_th_target(th, &st);
    if (r && r->hasRssi && *count < 1)
        st = SIM_ERR_BUFFER_LENGTH;
    if (!st && (*count = r->hasRssi)) {
        items[0].m_antennaNo = (uint8_t)r->antenna;
        items[0].m_rssi = r->rssi;
    }
    st = sim_th_done(th, st);
    sim_unlock();
    return st;
}

int32_t nortavio_TagHandler_ThBase_tagHandlerType(sim_th *th, uint32_t *type)
{
    *type = th->type;
    return SIM_OK;
}

int32_t nortavio_TagHandler_ThBase_transponderType(sim_th *th) { return th->trType; }

int32_t nortavio_TagHandler_ThBase_transponderName(sim_th *th, char *buf, size_t size)
{
    return sim_text(buf, size, sim_transponder_name(th->trType));
}

int32_t nortavio_TagHandler_ThBase_iddToHexString(sim_th *th, char *buf, size_t size)
{
    char t[2 * sizeof th->uid + 1];
    sim_hexstr(th->uid, th->uidLen, t, sizeof t);
    return sim_text(buf, size, t);
}

int32_t nortavio_TagHandler_ThBase_isNonAddressed(sim_th *th, int32_t *yes)
{
    *yes = th->mode == SIM_TH_NON_ADDRESSED;
    return SIM_OK;
}

int32_t nortavio_TagHandler_ThBase_isAddressed(sim_th *th, int32_t *yes)
{
    *yes = th->mode == SIM_TH_ADDRESSED;
    return SIM_OK;
}

int32_t nortavio_TagHandler_ThBase_isSelected(sim_th *th, int32_t *yes)
{
    *yes = th->mode == SIM_TH_SELECTED;
    return SIM_OK;
}

int32_t nortavio_TagHandler_ThBase_lastIsoError(sim_th *th) { return th->lastIsoError; }

int32_t nortavio_TagHandler_ThBase_errorDBAddress(sim_th *th, size_t *block)
{
    *block = th->errorBlock;
    return SIM_OK;
}

int32_t nortavio_TagHandler_ThBase_readMultipleBlocks(sim_th *th, size_t first, size_t n, size_t *blockSize,
                                                       sim_buffer *data)
{
    int st;
    sim_lock();
    sim_rec *r = sim_th_target(th, &st);
    *blockSize = r ? r->tag->blockSize : 0;
    if (r && (first >= r->tag->blockCount || n > r->tag->blockCount - first))
        st = sim_th_iso(th, SIM_ISO_BLOCK_NOT_AVAILABLE, first);
    if (!st)
        st = sim_chip_access(th, r->tag, first, n, 0);
    if (!st)
        sim_buf_set(data, r->tag->data + first * r->tag->blockSize, n * r->tag->blockSize);
    if (!st)
        st = sim_iso14443_read(r, first, n, data);
    st = sim_th_done(th, st);
    sim_unlock();
    return st;
}

int32_t nortavio_TagHandler_ThBase_writeMultipleBlocks(sim_th *th, size_t first, size_t n, size_t blockSize,
                                                        sim_buffer *data)
{
    int st;
    sim_lock();
    sim_rec *r = sim_th_target(th, &st);
    sim_tag *t = r ? r->tag : NULL;
    if (t && (blockSize != t->blockSize || data->size < n * blockSize))
        st = SIM_ERR_COMMAND_PARAMETER;
    else if (t && (first >= t->blockCount || n > t->blockCount - first))
        st = sim_th_iso(th, SIM_ISO_BLOCK_NOT_AVAILABLE, first);
    for (size_t b = first; !st && b < first + n; b++)
        if (t->locked[b])
            st = sim_th_iso(th, SIM_ISO_LOCKED, b);
    if (!st)
        st = sim_chip_access(th, t, first, n, 1);
    const uint8_t *bytes = data->data;
    if (!st)
        st = sim_iso14443_write(r, first, n, &bytes);
    if (!st)
        memcpy(t->data + first * blockSize, bytes, n * blockSize);
    st = sim_th_done(th, st);
    sim_unlock();
    return st;
}
