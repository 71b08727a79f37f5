/*
 * Stand-in for the reader vendor's nortavio-c-api (see README.md): buffered read mode (Brm). The
 * simulated reader records a data set in its buffer for each tag that enters its field (first
 * seen by a call that looks at the field): the tag, the data blocks its configuration selects,
 * its time, antenna and RSSI, its inputs, MAC, scanner or device id and the tag's direction, as far
 * as the field file gives them. readReaderBuffer moves data sets into the ReaderModule's queue,
 * clearReaderBuffer and triggerNotification (the acknowledgement) delete the ones read. While
 * notification runs, the reader sends its new data sets itself, once the ones before are
 * acknowledged, or acknowledged at once with setSendAcknowlegdeToBrmEvent_0x22.
 */
#include "modules.h"
#include <stdio.h>
#include <stdlib.h>
#include <string.h>

enum { CAPACITY = 500, USE_QUEUE = 2 };

typedef struct dataSet { Native_NORTAVIO_BrmItem item; sim_item src; int read; } dataSet;

typedef struct brmReader {
    sim_tag **seen;
    size_t nseen, first, nsets;
    dataSet *sets;
} brmReader;

typedef struct brmModule {
    mod_node n;
    int ack;
} brmModule;

static mod_node *modules;

static brmModule *state(int handle)
{
    return mod_module_state(&modules, handle, sizeof(brmModule), sizeof(Native_NORTAVIO_BrmItem));
}

static sim_queue *queueOf(int handle) { return sim_module_get(handle) ? &state(handle)->n.q : NULL; }

static void record(brmReader *b, sim_rec *r, const sim_item *it)
{
    b->sets = realloc(b->sets, (b->nsets + 1) * sizeof *b->sets);
    dataSet *d = memset(&b->sets[b->nsets++], 0, sizeof *d);
    Native_NORTAVIO_BrmItem *bi = &d->item;
    sim_tag *t = it->tag;
    uint32_t first = 0, count = 0;
    int has;
    d->src = *it;
    bi->m_tag.m_tagHandlerType = t->thType;
    bi->m_tag.m_transponderType = t->trType;
    bi->m_tag.m_iddSize = t->uidLen;
    memcpy(bi->m_tag.m_idd, t->uid, t->uidLen);
    if (it->hasRssi) {
        bi->m_tag.m_rssiValuesSize = 1;
        bi->m_tag.m_rssiValues[0] = (Native_NORTAVIO_RssiItem){ (uint8_t)it->antenna, it->rssi };
        bi->m_antennas.m_rssiMax = bi->m_antennas.m_rssiAvg = it->rssi;
    }
    mod_cfg_value(r, "OperatingMode.BufferedReadMode.DataBlocks.FirstBlock", &first);
    mod_cfg_value(r, "OperatingMode.BufferedReadMode.DataBlocks.NoOfBlocks", &count);
    if (first >= t->blockCount || !t->blockSize)
        count = 0;
    if (count > t->blockCount - first)
        count = (uint32_t)(t->blockCount - first);
    if (count > NORTAVIO_BLOCKS_LEN / t->blockSize)
        count = (uint32_t)(NORTAVIO_BLOCKS_LEN / t->blockSize);
    if (count) {
        bi->m_dataBlocks.m_blockSize = t->blockSize;
        bi->m_dataBlocks.m_blockCount = count;
        bi->m_dataBlocks.m_blocksSize = count * t->blockSize;
        memcpy(bi->m_dataBlocks.m_blocks, t->data + first * t->blockSize, count * t->blockSize);
    }
    mod_clock_now(r, &bi->m_dateTime);
    bi->m_antennas.m_antennas = it->antenna >= 1 && it->antenna <= 32 ? 1u << (it->antenna - 1) : 0;
    bi->m_input.m_input = mod_inputs(r, &has);
    bi->m_input.m_state = has ? 0 : -1;
    if (sim_get(r, "mac"))
        sim_hex(sim_get(r, "mac"), bi->m_mac.m_macAddress, NORTAVIO_MAC_LEN);
    bi->m_scannerId.m_type = sim_get(r, "scannerid") ? 0 : 1;
    if (sim_get(r, "scannerid"))
        snprintf(bi->m_scannerId.m_scannerId, NORTAVIO_STRING_LEN, "%s", sim_get(r, "scannerid"));
    else
        snprintf(bi->m_scannerId.m_scannerId, NORTAVIO_STRING_LEN, "%08X",
                 r->conn == SIM_CONN_USB ? r->usbId : (uint32_t)strtoul(r->serial, NULL, 16));
    bi->m_direction.m_direction = -1;
    for (size_t i = 0; i < sim_nrecs; i++)
        if (sim_recs[i].owner == r - sim_recs && sim_recs[i].tag == t && sim_get(&sim_recs[i], "direction"))
            bi->m_direction.m_direction = atoi(sim_get(&sim_recs[i], "direction"));
}

/* The reader's buffer after recording the tags that entered its field since its last look */
static brmReader *update(sim_rec *r)
{
    brmReader *b = sim_reader_state(r, "brm", sizeof *b);
    sim_item *it;
    size_t n = sim_field_items(r, &it);
    for (size_t i = 0; i < n; i++) {
        size_t k = 0;
        while (k < b->nseen && b->seen[k] != it[i].tag)
            k++;
        if (k == b->nseen && b->nsets < CAPACITY)
            record(b, r, &it[i]);
    }
    b->seen = realloc(b->seen, (n + 1) * sizeof *b->seen);
    for (size_t i = 0; i < n; i++)
        b->seen[i] = it[i].tag;
    b->nseen = n;
    free(it);
    return b;
}

/* Moves up to max unread data sets (0: all) into the Brm queue, or the Hm queue; the number moved */
static size_t transfer(brmReader *b, sim_module *m, size_t max, int hmQueue)
{
    brmModule *s = state(m->handle);
    size_t k = 0;
    for (size_t i = 0; i < b->nsets && (!max || k < max); i++) {
        if (b->sets[i].read)
            continue;
        if (!(hmQueue ? sim_queue_push(&m->queue, &b->sets[i].src) : sim_queue_push(&s->n.q, &b->sets[i].item)))
            break;
        b->sets[i].read = 1;
        k++;
    }
    return k;
}

static void deleteRead(brmReader *b)
{
    size_t k = 0;
    for (size_t i = 0; i < b->nsets; i++)
        if (!b->sets[i].read)
            b->sets[k++] = b->sets[i];
    b->first = (b->first + b->nsets - k) % CAPACITY;
    b->nsets = k;
}

void mod_brm_poll(sim_module *m, sim_rec *r)
{
    brmReader *b = update(r);
    for (size_t i = 0; i < b->nsets; i++)
        if (b->sets[i].read)
            return;   /* the reader waits for the acknowledgement */
    size_t k = transfer(b, m, 0, m->usageMode == USE_QUEUE);
    if (k) {
        mod_async_event(m->handle, m->usageMode == USE_QUEUE ? EV_TAG : EV_BRM, (int)k);
        if (state(m->handle)->ack)
            deleteRead(b);
    }
}

int32_t nortavio_brm_readReaderBuffer(int32_t handle, size_t dataSets)
{
    sim_lock();
    sim_module *m;
    sim_rec *r = mod_reader(handle, &m);
    int st = r ? (transfer(update(r), m, dataSets, 0) ? SIM_OK : SIM_ST_NO_DATA) : SIM_ERR_READER_HANDLE;
    st = mod_done(m, st, "readReaderBuffer");
    sim_unlock();
    return st;
}

int32_t nortavio_brm_readReaderBufferInfo(int32_t handle, Native_NORTAVIO_BufferInfo *info)
{
    sim_lock();
    sim_module *m;
    sim_rec *r = mod_reader(handle, &m);
    if (r) {
        brmReader *b = update(r);
        *info = (Native_NORTAVIO_BufferInfo){ CAPACITY, b->first, b->nsets };
    }
    int st = mod_done(m, r ? SIM_OK : SIM_ERR_READER_HANDLE, "readReaderBufferInfo");
    sim_unlock();
    return st;
}

static int32_t clear(int32_t handle, int all, const char *what)
{
    sim_lock();
    sim_module *m;
    sim_rec *r = mod_reader(handle, &m);
    brmReader *b = r ? update(r) : NULL;
    if (b && all)
        b->nsets = b->first = 0;
    else if (b)
        deleteRead(b);
    int st = mod_done(m, r ? SIM_OK : SIM_ERR_READER_HANDLE, what);
    sim_unlock();
    return st;
}

int32_t nortavio_brm_clearReaderBuffer(int32_t handle) { return clear(handle, 0, "clearReaderBuffer"); }
int32_t nortavio_brm_triggerNotification(int32_t handle) { return clear(handle, 0, "triggerNotification"); }
int32_t nortavio_brm_initializeReaderBuffer(int32_t handle) { return clear(handle, 1, "initializeReaderBuffer"); }

void nortavio_brm_setSendAcknowlegdeToBrmEvent_0x22(int32_t handle, int32_t yes)
{
    sim_lock();
    if (sim_module_get(handle))
        state(handle)->ack = yes != 0;
    sim_unlock();
}

int32_t nortavio_brm_popItem(int32_t h, Native_NORTAVIO_BrmItem *item) { return sim_queue_pop(queueOf, h, item); }
int32_t nortavio_brm_queueItemCount(int32_t h, size_t *count) { return sim_queue_call(queueOf, h, SIM_Q_COUNT, count); }
int32_t nortavio_brm_queueMaxItemCount(int32_t h, size_t *max) { return sim_queue_call(queueOf, h, SIM_Q_MAX, max); }
int32_t nortavio_brm_setQueueMaxItemCount(int32_t h, size_t max) { return sim_queue_call(queueOf, h, SIM_Q_SET_MAX, &max); }
int32_t nortavio_brm_clearQueue(int32_t h) { return sim_queue_call(queueOf, h, SIM_Q_CLEAR, NULL); }

void nortavio_BrmItem_SectorDataBlocks_clear(Native_NORTAVIO_BrmItem_SectorDataBlocks *s) { memset(s, 0, sizeof *s); }
void nortavio_BrmItem_SectorAntennas_clear(Native_NORTAVIO_BrmItem_SectorAntennas *s) { memset(s, 0, sizeof *s); }

void nortavio_BrmItem_SectorInput_clear(Native_NORTAVIO_BrmItem_SectorInput *s)
{
    s->m_input = 0;
    s->m_state = -1;
}

void nortavio_BrmItem_SectorScannerId_clear(Native_NORTAVIO_BrmItem_SectorScannerId *s)
{
    s->m_type = -1;
    s->m_scannerId[0] = 0;
}
