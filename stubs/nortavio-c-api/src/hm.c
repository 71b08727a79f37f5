/*
 * Stand-in for the reader vendor's nortavio-c-api (see README.md): host mode (Hm) of a
 * simulated reader. An inventory takes the tags of the reader's field from the field file into the
 * item table (and, in queue mode, into the queue); tag handlers are made from its items.
 */
#include "modules.h"
#include <stdlib.h>
#include <string.h>

enum { MODE_TR_LIST = 0x08, MODE_ANTENNA = 0x10, MODE_MORE = 0x80, USE_TABLE = 1, USE_QUEUE = 2 };

size_t sim_field_items(sim_rec *reader, sim_item **out)
{
    size_t n = 0;
    *out = malloc((sim_nrecs + 1) * sizeof **out);
    for (size_t i = 0; i < sim_nrecs; i++) {
        sim_rec *r = &sim_recs[i];
        if (r->owner == reader - sim_recs && r->tag && r->tag->state != SIM_QUIET && r->tag->state != SIM_GONE)
            (*out)[n++] = (sim_item){ r->tag, r->antenna, r->rssi, r->hasRssi };
    }
    return n;
}

static void fillItem(Native_NORTAVIO_TagItem *ti, const sim_item *it)
{
    memset(ti, 0, sizeof *ti);
    ti->m_tagHandlerType = it->tag->thType;
    ti->m_transponderType = it->tag->trType;
    ti->m_iddSize = it->tag->uidLen;
    memcpy(ti->m_idd, it->tag->uid, it->tag->uidLen);
    if (it->hasRssi) {
        ti->m_rssiValuesSize = 1;
        ti->m_rssiValues[0].m_antennaNo = (uint8_t)it->antenna;
        ti->m_rssiValues[0].m_rssi = it->rssi;
    }
}

static int inTable(const sim_item *v, size_t n, const sim_tag *t)
{
    for (size_t i = 0; i < n; i++)
        if (v[i].tag == t)
            return 1;
    return 0;
}

static int wanted(const Native_NORTAVIO_InventoryParam *p, const sim_item *it)
{
    if ((p->m_mode & MODE_ANTENNA) && (it->antenna < 1 || it->antenna > 8 || !(p->m_antennas & (1u << (it->antenna - 1)))))
        return 0;
    if (p->m_mode & MODE_TR_LIST) {
        for (size_t i = 0; i < p->m_trListSize && i < NORTAVIO_TR_LIST_LEN; i++)
            if (p->m_trList[i] == it->tag->trType)
                return 1;
        return 0;
    }
    return 1;
}

int32_t nortavio_hm_inventory(int32_t handle, int32_t all, const Native_NORTAVIO_InventoryParam *p)
{
    sim_lock();
    sim_module *m;
    sim_rec *r = mod_reader(handle, &m);
    int st = SIM_ERR_READER_HANDLE;
    if (r) {
        sim_item *found, *tab;
        size_t n = sim_field_items(r, &found), nt = 0, added = 0;
        tab = malloc((m->ntable + n + 1) * sizeof *tab);
        if (p->m_mode & MODE_MORE) {
            memcpy(tab, m->table, m->ntable * sizeof *tab);
            nt = m->ntable;
        }
        for (size_t i = 0; i < n; i++) {
            if (!wanted(p, &found[i]) || inTable(tab, nt, found[i].tag) ||
                ((!all || (p->m_mode & MODE_MORE)) && inTable(m->table, m->ntable, found[i].tag)))
                continue;
            tab[nt++] = found[i];
            added++;
            if (m->usageMode == USE_QUEUE)
                sim_queue_push(&m->queue, &found[i]);
        }
        free(found);
        free(m->table);
        m->table = tab;
        m->ntable = nt;
        st = added ? SIM_OK : SIM_ST_NO_TAG;
    }
    st = sim_module_status(m, st);
    sim_unlock();
    return st;
}

int32_t nortavio_hm_itemCount(int32_t handle, size_t *count)
{
    sim_lock();
    sim_module *m = sim_module_get(handle);
    *count = m ? m->ntable : 0;
    sim_unlock();
    return m ? SIM_OK : SIM_ERR_READER_HANDLE;
}

int32_t nortavio_hm_tagItem(int32_t handle, size_t index, Native_NORTAVIO_TagItem *ti)
{
    sim_lock();
    sim_module *m = sim_module_get(handle);
    int st = !m ? SIM_ERR_READER_HANDLE : index >= m->ntable ? SIM_ERR_INDEX : SIM_OK;
    if (!st)
        fillItem(ti, &m->table[index]);
    sim_module_status(m, st);
    sim_unlock();
    return st;
}

int32_t nortavio_hm_getTagHandlerType(int32_t handle, size_t index, uint32_t *type)
{
    sim_lock();
    sim_module *m = sim_module_get(handle);
    int st = !m ? SIM_ERR_READER_HANDLE : index >= m->ntable ? SIM_ERR_INDEX : SIM_OK;
    *type = st ? 0 : m->table[index].tag->thType;
    sim_module_status(m, st);
    sim_unlock();
    return st;
}

int32_t nortavio_hm_setUsageMode(int32_t handle, int32_t mode)
{
    sim_lock();
    sim_module *m = sim_module_get(handle);
    int st = !m ? SIM_ERR_READER_HANDLE : (mode != USE_TABLE && mode != USE_QUEUE) ? SIM_ERR_COMMAND_PARAMETER : SIM_OK;
    if (!st)
        m->usageMode = mode;
    sim_module_status(m, st);
    sim_unlock();
    return st;
}

static sim_queue *queueOf(int handle)
{
    sim_module *m = sim_module_get(handle);
    return m ? &m->queue : NULL;
}

int32_t nortavio_hm_popItem(int32_t handle, Native_NORTAVIO_TagItem *ti)
{
    sim_item it;
    sim_lock();
    int st = sim_queue_pop(queueOf, handle, &it);
    if (st == 1)
        fillItem(ti, &it);
    sim_unlock();
    return st;
}

int32_t nortavio_hm_queueItemCount(int32_t h, size_t *count) { return sim_queue_call(queueOf, h, SIM_Q_COUNT, count); }
int32_t nortavio_hm_queueMaxItemCount(int32_t h, size_t *max) { return sim_queue_call(queueOf, h, SIM_Q_MAX, max); }
int32_t nortavio_hm_setQueueMaxItemCount(int32_t h, size_t max) { return sim_queue_call(queueOf, h, SIM_Q_SET_MAX, &max); }
int32_t nortavio_hm_clearQueue(int32_t h) { return sim_queue_call(queueOf, h, SIM_Q_CLEAR, NULL); }

static sim_th *newTh(int handle, int mode, uint32_t type, const sim_tag *t)
{
    sim_th *th = calloc(1, sizeof *th);
    th->reader = handle;
    th->mode = mode;
    th->type = type;
    th->trType = t ? t->trType : sim_type_tr(type);
    if (t) {
        memcpy(th->uid, t->uid, t->uidLen);
        th->uidLen = t->uidLen;
    }
    return th;
}

/* The stored tag of an item and the handler type to use for it; NULL when none is simulated */
static sim_tag *itemTag(const Native_NORTAVIO_TagItem *ti, uint32_t *type)
{
    sim_tag *t = ti->m_iddSize <= NORTAVIO_IDD_LEN ? sim_find_tag(ti->m_idd, ti->m_iddSize) : NULL;
    *type = ti->m_tagHandlerType ? ti->m_tagHandlerType : t ? t->thType : 0;
    return t && sim_type_tr(*type) >= 0 ? t : NULL;
}

int32_t nortavio_hm_createTagHandler(int32_t handle, const Native_NORTAVIO_TagItem *ti, void **out)
{
    sim_lock();
    sim_module *m = sim_module_get(handle);
    uint32_t type;
    sim_tag *t = itemTag(ti, &type);
    int st = !m ? SIM_ERR_READER_HANDLE : !t ? SIM_ERR_CREATE_TH : SIM_OK;
    *out = st ? NULL : newTh(handle, SIM_TH_ADDRESSED, type, t);
    sim_module_status(m, st);
    sim_unlock();
    return st;
}

int32_t nortavio_hm_select(int32_t handle, const Native_NORTAVIO_TagItem *ti, int32_t tagDriver, void **out)
{
    (void)tagDriver;
    sim_lock();
    sim_module *m;
    sim_rec *r = mod_reader(handle, &m);
    uint32_t type;
    sim_tag *t = itemTag(ti, &type);
    int st = !r ? SIM_ERR_READER_HANDLE : !t ? SIM_ERR_CREATE_TH : SIM_ST_NO_TAG;
    for (size_t i = 0; t && r && i < sim_nrecs; i++)
        if (sim_recs[i].owner == r - sim_recs && sim_recs[i].tag == t && t->state != SIM_GONE)
            st = SIM_OK;
    *out = NULL;
    if (!st) {
        for (size_t i = 0; i < sim_nrecs; i++)
            if (sim_recs[i].owner == r - sim_recs && sim_recs[i].tag && sim_recs[i].tag->state == SIM_SELECTED)
                sim_recs[i].tag->state = SIM_READY;
        t->state = SIM_SELECTED;
        *out = newTh(handle, SIM_TH_SELECTED, type, t);
    }
    st = sim_module_status(m, st);
    sim_unlock();
    return st;
}

int32_t nortavio_hm_createNonAddressedTagHandler(int32_t handle, uint32_t type, void **out)
{
    sim_lock();
    sim_module *m = sim_module_get(handle);
    int st = !m ? SIM_ERR_READER_HANDLE : sim_type_tr(type) < 0 ? SIM_ERR_CREATE_TH : SIM_OK;
    *out = st ? NULL : newTh(handle, SIM_TH_NON_ADDRESSED, type, NULL);
    sim_module_status(m, st);
    sim_unlock();
    return st;
}

int32_t nortavio_TagItem_iddToHexString(const Native_NORTAVIO_TagItem *ti, char *buf, size_t size)
{
    char t[2 * NORTAVIO_IDD_LEN + 1];
    sim_hexstr(ti->m_idd, ti->m_iddSize <= NORTAVIO_IDD_LEN ? ti->m_iddSize : 0, t, sizeof t);
    return sim_text(buf, size, t);
}

int32_t nortavio_TagItem_rssiValues(const Native_NORTAVIO_TagItem *ti, Native_NORTAVIO_RssiItem *items, size_t *count)
{
    size_t n = ti->m_rssiValuesSize < NORTAVIO_RSSI_LEN ? ti->m_rssiValuesSize : NORTAVIO_RSSI_LEN;
    if (n > *count)
        return SIM_ERR_BUFFER_LENGTH;
    memcpy(items, ti->m_rssiValues, n * sizeof *items);
    *count = n;
    return SIM_OK;
}
