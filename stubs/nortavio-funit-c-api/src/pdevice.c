/*
 * Stand-in for the reader vendor's nortavio-funit-c-api (see README.md): the peripheral devices
 * (pdevices) on the reader's bus, from the field file ("pdevice <kind> ..." under the reader line).
 * A people counter counts the people its detectors saw: what the field file's "counts" adds since
 * it was last looked at is added to the counters and queued as an event.
 */
#include "nortavio_funit_sim.h"
#include <stdio.h>
#include <stdlib.h>
#include <string.h>
#include <time.h>

enum { COUNTER = 1, LED = 3 };
static const struct { const char *name, *text; int type, swType; } kinds[] = {
    { "people-counter", "HF people counter", COUNTER, 13 },
    { "led", "LED module", LED, 14 },
};

static int kindOf(const char *name)
{
    for (size_t i = 0; i < sizeof kinds / sizeof kinds[0]; i++)
        if (!strcmp(kinds[i].name, name))
            return (int)i;
    return -1;
}

static void addrOf(const sim_rec *l, Native_NORTAVIO_FunctionUnit_PdeviceAddress *a)
{
    int rs232 = sim_get(l, "port") && !strcmp(sim_get(l, "port"), "rs232");
    a->m_portType = rs232 ? 1 : 2;
    a->m_busAddress = rs232 ? -1 : (int)fu_num(l, "bus", 1);
}

static int sameAddr(const Native_NORTAVIO_FunctionUnit_PdeviceAddress *a, const Native_NORTAVIO_FunctionUnit_PdeviceAddress *b)
{
    return a->m_portType == b->m_portType && (a->m_portType != 2 || a->m_busAddress == b->m_busAddress);
}

static void addrText(const Native_NORTAVIO_FunctionUnit_PdeviceAddress *a, char *out, size_t size)
{
    if (a->m_portType == 2)
        snprintf(out, size, "RS485 bus address %d", a->m_busAddress);
    else
        snprintf(out, size, "%s", a->m_portType == 1 ? "RS232" : "No port");
}

static sim_rec *deviceLine(sim_rec *r, const Native_NORTAVIO_FunctionUnit_PdeviceAddress *a)
{
    Native_NORTAVIO_FunctionUnit_PdeviceAddress b;
    for (size_t i = 0; i < sim_nrecs; i++)
        if (sim_recs[i].owner == r - sim_recs && !strcmp(sim_recs[i].kind, "pdevice") &&
            (addrOf(&sim_recs[i], &b), sameAddr(a, &b)))
            return &sim_recs[i];
    return NULL;
}

static double nowMs(void)
{
    struct timespec ts;
    clock_gettime(CLOCK_REALTIME, &ts);
    return ts.tv_sec * 1000.0 + ts.tv_nsec / 1e6;
}

/* Takes what the detectors counted since last time into the counters, as an event */
static void count(fu_module *m, fu_pdev *d, fu_hw *h, sim_rec *l)
{
    unsigned f[4] = { 0, 0, 0, 0 };
    fu_nums(l, "counts", f, 4);
    if (!memcmp(f, h->seen, sizeof f))
        return;
    for (int i = 0; i < 4; i++) {
        h->count[i] += f[i] - h->seen[i];
        h->seen[i] = f[i];
    }
    if (!m->queueMax)
        return;
    if (m->nqueue >= m->queueMax)
        memmove(m->queue, m->queue + 1, --m->nqueue * sizeof *m->queue);
    m->queue = realloc(m->queue, (m->nqueue + 1) * sizeof *m->queue);
    Native_NORTAVIO_FunctionUnit_PeopleCounterEventItem *e = &m->queue[m->nqueue++];
    time_t t = time(NULL);
    struct tm tm;
    localtime_r(&t, &tm);
    e->m_address = d->addr;
    e->m_dateTime = (Native_NORTAVIO_DateTime){ tm.tm_year + 1900, tm.tm_mon + 1, tm.tm_mday, tm.tm_hour, tm.tm_min,
                                                tm.tm_sec, (int)((long long)nowMs() % 1000) };
    e->m_detector1Counter1 = h->count[0];
    e->m_detector1Counter2 = h->count[1];
    e->m_detector2Counter1 = h->count[2];
    e->m_detector2Counter2 = h->count[3];
}

/* Talks to device d: its state when it answers, else NULL with the call's status in *st */
static fu_hw *reach(fu_module *m, fu_pdev *d, int *st, sim_rec **line)
{
    sim_module *rm;
    sim_rec *r = fu_reader(m, &rm), *l = r ? deviceLine(r, &d->addr) : NULL;
    char path[64];
    int created;
    if (!r) {
        *st = SIM_ERR_READER_HANDLE;
        return NULL;
    }
    if (!l || kindOf(l->sub) < 0) {
        *st = fu_unit(m, FU_UNIT_NO_ANSWER);
        return NULL;
    }
    if (kindOf(l->sub) != d->kind) {
        *st = FU_UNEXPECTED_UNIT_TYPE;
        return NULL;
    }
    addrText(&d->addr, path, sizeof path);
    fu_hw *h = fu_hw_get(rm, path, l->sub, &created);
    if (created) {
        fu_nums(l, "counts", h->count, 4);
        memcpy(h->seen, h->count, sizeof h->seen);
        h->intError = (int)fu_num(l, "error", 0);
    }
    if (kinds[d->kind].type == COUNTER)
        count(m, d, h, l);
    if (line)
        *line = l;
    *st = SIM_OK;
    return h;
}

static fu_pdev *pdev(fu_module *m, void *p)
{
    for (size_t i = 0; m && p && i < m->npdevs; i++)
        if (m->pdevs[i] == p)
            return p;
    return NULL;
}

/* Starts a call on a device of the given type that must answer */
static fu_hw *begin(int32_t h, void *e, int type, fu_module **m, fu_pdev **d, int *st, sim_rec **line)
{
    sim_lock();
    *m = fu_get(h);
    *d = pdev(*m, e);
    *st = !*m ? SIM_ERR_READER_HANDLE : !*d ? SIM_ERR_POINTER : kinds[(*d)->kind].type != type ? FU_UNEXPECTED_UNIT_TYPE : SIM_OK;
    return *st ? NULL : reach(*m, *d, st, line);
}

static int end(fu_module *m, int st)
{
    fu_status(m, st);
    sim_unlock();
    return st;
}

void fu_pdev_clear(fu_module *m)
{
    for (size_t i = 0; i < m->npdevs; i++)
        free(m->pdevs[i]);
    free(m->pdevs);
    m->pdevs = NULL;
    m->npdevs = m->cursor = 0;
}

int32_t nortavio_FunctionUnit_pdevice_createAllDevices(int32_t h)
{
    sim_lock();
    fu_module *m = fu_get(h);
    sim_module *rm;
    sim_rec *r = m ? fu_reader(m, &rm) : NULL;
    int st = r ? SIM_OK : SIM_ERR_READER_HANDLE, dummy;
    if (r) {
        fu_pdev_clear(m);
        for (size_t i = 0; i < sim_nrecs; i++) {
            sim_rec *l = &sim_recs[i];
            fu_pdev d = { kindOf(l->sub) };
            if (l->owner != r - sim_recs || strcmp(l->kind, "pdevice") || d.kind < 0)
                continue;
            addrOf(l, &d.addr);
            size_t k = 0;
            while (k < m->npdevs && !sameAddr(&m->pdevs[k]->addr, &d.addr))
                k++;
            if (k < m->npdevs)
                continue;
            m->pdevs = realloc(m->pdevs, (m->npdevs + 1) * sizeof *m->pdevs);
            m->pdevs[m->npdevs] = malloc(sizeof d);
            *m->pdevs[m->npdevs++] = d;
            reach(m, &d, &dummy, NULL);
        }
    }
    return end(m, st);
}

int32_t nortavio_FunctionUnit_pdevice_removeAllDevices(int32_t h)
{
    sim_lock();
    fu_module *m = fu_get(h);
    if (m)
        fu_pdev_clear(m);
    return end(m, m ? SIM_OK : SIM_ERR_READER_HANDLE);
}

static void *endPtr(fu_module *m, void *p)
{
    end(m, m ? SIM_OK : SIM_ERR_READER_HANDLE);
    return p;
}

void *nortavio_FunctionUnit_pdevice_deviceByAddress(int32_t h, const Native_NORTAVIO_FunctionUnit_PdeviceAddress *a)
{
    sim_lock();
    fu_module *m = fu_get(h);
    fu_pdev *d = NULL;
    for (size_t i = 0; m && i < m->npdevs && !d; i++)
        if (sameAddr(&m->pdevs[i]->addr, a))
            d = m->pdevs[i];
    return endPtr(m, d);
}

void *nortavio_FunctionUnit_pdevice_firstDevice(int32_t h)
{
    sim_lock();
    fu_module *m = fu_get(h);
    if (m)
        m->cursor = 0;
    return endPtr(m, m && m->cursor < m->npdevs ? m->pdevs[m->cursor++] : NULL);
}

void *nortavio_FunctionUnit_pdevice_nextDevice(int32_t h)
{
    sim_lock();
    fu_module *m = fu_get(h);
    return endPtr(m, m && m->cursor < m->npdevs ? m->pdevs[m->cursor++] : NULL);
}

int32_t nortavio_FunctionUnit_pdevice_summary(int32_t h, sim_strbuf *s)
{
    sim_lock();
    fu_module *m = fu_get(h);
    int st = !m ? SIM_ERR_READER_HANDLE : !s ? SIM_ERR_POINTER : SIM_OK;
    if (!st) {
        char *t = malloc(m->npdevs * 96 + 32), a[64];
        t[0] = 0;
        for (size_t i = 0; i < m->npdevs; i++) {
            addrText(&m->pdevs[i]->addr, a, sizeof a);
            sprintf(t + strlen(t), "%s: %s\n", a, kinds[m->pdevs[i]->kind].text);
        }
        sim_str_set(s, m->npdevs ? t : "No pdevices\n");
        free(t);
    }
    return end(m, st);
}

/* The people counter event queue */
static void countAll(fu_module *m)
{
    int st;
    for (size_t i = 0; i < m->npdevs; i++)
        if (kinds[m->pdevs[i]->kind].type == COUNTER)
            reach(m, m->pdevs[i], &st, NULL);
}

int32_t nortavio_FunctionUnit_pdevice_popPeopleCounterItem(int32_t h, Native_NORTAVIO_FunctionUnit_PeopleCounterEventItem *e)
{
    sim_lock();
    fu_module *m = fu_get(h);
    int st = m ? 0 : SIM_ERR_READER_HANDLE;
    if (m) {
        countAll(m);
        if (m->nqueue) {
            *e = m->queue[0];
            memmove(m->queue, m->queue + 1, --m->nqueue * sizeof *m->queue);
            st = 1;
        }
    }
    end(m, st < 0 ? st : SIM_OK);
    return st;
}

int32_t nortavio_FunctionUnit_pdevice_peopleCounterQueueCount(int32_t h, size_t *count)
{
    sim_lock();
    fu_module *m = fu_get(h);
    if (m) {
        countAll(m);
        *count = m->nqueue;
    }
    return end(m, m ? SIM_OK : SIM_ERR_READER_HANDLE);
}

int32_t nortavio_FunctionUnit_pdevice_maxPeopleCounterQueueCount(int32_t h, size_t *max)
{
    sim_lock();
    fu_module *m = fu_get(h);
    if (m)
        *max = m->queueMax;
    return end(m, m ? SIM_OK : SIM_ERR_READER_HANDLE);
}

void nortavio_FunctionUnit_pdevice_setPeopleCounterQueueMaxCount(int32_t h, size_t max)
{
    sim_lock();
    fu_module *m = fu_get(h);
    if (m) {
        m->queueMax = max;
        if (!max)
            m->nqueue = 0;
    }
    end(m, m ? SIM_OK : SIM_ERR_READER_HANDLE);
}

void nortavio_FunctionUnit_pdevice_clearPeopleCounterQueue(int32_t h)
{
    sim_lock();
    fu_module *m = fu_get(h);
    if (m)
        m->nqueue = 0;
    end(m, m ? SIM_OK : SIM_ERR_READER_HANDLE);
}

/* Elements and their records */
int32_t nortavio_FunctionUnit_PdeviceAddress_toString(const Native_NORTAVIO_FunctionUnit_PdeviceAddress *a, sim_strbuf *s)
{
    char t[64];
    addrText(a, t, sizeof t);
    return sim_str_set(s, t);
}

int32_t nortavio_FunctionUnit_PdeviceElement_address(int32_t h, void *e, Native_NORTAVIO_FunctionUnit_PdeviceAddress *a)
{
    sim_lock();
    fu_module *m = fu_get(h);
    fu_pdev *d = pdev(m, e);
    if (d)
        *a = d->addr;
    return end(m, !m ? SIM_ERR_READER_HANDLE : !d ? SIM_ERR_POINTER : SIM_OK);
}

int32_t nortavio_FunctionUnit_PdeviceElement_type(int32_t h, void *e)
{
    sim_lock();
    fu_module *m = fu_get(h);
    fu_pdev *d = pdev(m, e);
    int st = !m ? SIM_ERR_READER_HANDLE : !d ? SIM_ERR_POINTER : SIM_OK;
    end(m, st);
    return st ? st : kinds[d->kind].type;
}

int32_t nortavio_FunctionUnit_PdeviceElement_typeToString(int32_t h, void *e, char *buf, size_t size)
{
    sim_lock();
    fu_module *m = fu_get(h);
    fu_pdev *d = pdev(m, e);
    return end(m, !m ? SIM_ERR_READER_HANDLE : !d ? SIM_ERR_POINTER : sim_text(buf, size, kinds[d->kind].text));
}

static int32_t resetCpu(int32_t h, void *e, int type)
{
    fu_module *m;
    fu_pdev *d;
    int st;
    fu_hw *hw = begin(h, e, type, &m, &d, &st, NULL);
    if (hw) {
        hw->intError = 0;
        hw->led.m_mode = 0;
    }
    return end(m, st);
}

int32_t nortavio_FunctionUnit_PdeviceHfPeopleCounter_resetCpu(int32_t h, void *e) { return resetCpu(h, e, COUNTER); }
int32_t nortavio_FunctionUnit_PdeviceLed_resetCpu(int32_t h, void *e) { return resetCpu(h, e, LED); }

static int32_t readInfo(int32_t h, void *e, int type, Native_NORTAVIO_FunctionUnit_PdeviceInfo *info)
{
    fu_module *m;
    fu_pdev *d;
    sim_rec *l;
    int st;
    if (begin(h, e, type, &m, &d, &st, &l)) {
        unsigned sw[3] = { 1, 0, 0 };
        fu_nums(l, "sw", sw, 3);
        memset(info, 0, sizeof *info);
        info->m_address = d->addr;
        info->m_swType = kinds[d->kind].swType;
        info->m_hwType = (int)fu_num(l, "hw", 1);
        info->m_swMajorRevision = (int)sw[0];
        info->m_swMinorRevision = (int)sw[1];
        info->m_swDevelRevision = (int)sw[2];
        info->m_rxBuffer = info->m_txBuffer = 128;
        info->m_portType = d->addr.m_portType;
    }
    return end(m, st);
}

int32_t nortavio_FunctionUnit_PdeviceHfPeopleCounter_readInfo(int32_t h, void *e, Native_NORTAVIO_FunctionUnit_PdeviceInfo *i) { return readInfo(h, e, COUNTER, i); }
int32_t nortavio_FunctionUnit_PdeviceLed_readInfo(int32_t h, void *e, Native_NORTAVIO_FunctionUnit_PdeviceInfo *i) { return readInfo(h, e, LED, i); }

int32_t nortavio_FunctionUnit_PdeviceHfPeopleCounter_readDiagnostic(int32_t h, void *e, Native_NORTAVIO_FunctionUnit_PdeviceHfPcDiag *g)
{
    fu_module *m;
    fu_pdev *d;
    sim_rec *l;
    int st;
    fu_hw *hw = begin(h, e, COUNTER, &m, &d, &st, &l);
    if (hw) {
        g->m_address = d->addr;
        g->m_intError = hw->intError;
        g->m_rfDetect = (int)fu_num(l, "rf", 0);
    }
    return end(m, st);
}

int32_t nortavio_FunctionUnit_PdeviceHfPeopleCounter_getCounterValues(int32_t h, void *e, Native_NORTAVIO_FunctionUnit_PdevicePeopleCounterValues *v)
{
    fu_module *m;
    fu_pdev *d;
    int st;
    fu_hw *hw = begin(h, e, COUNTER, &m, &d, &st, NULL);
    if (hw) {
        v->m_address = d->addr;
        v->m_detector1Counter1 = hw->count[0];
        v->m_detector1Counter2 = hw->count[1];
        v->m_detector2Counter1 = hw->count[2];
        v->m_detector2Counter2 = hw->count[3];
    }
    return end(m, st);
}

int32_t nortavio_FunctionUnit_PdeviceHfPeopleCounter_setCounterValues(int32_t h, void *e, const Native_NORTAVIO_FunctionUnit_PdevicePeopleCounterValues *v)
{
    fu_module *m;
    fu_pdev *d;
    int st;
    fu_hw *hw = begin(h, e, COUNTER, &m, &d, &st, NULL);
    if (hw) {
        hw->count[0] = v->m_detector1Counter1;
        hw->count[1] = v->m_detector1Counter2;
        hw->count[2] = v->m_detector2Counter1;
        hw->count[3] = v->m_detector2Counter2;
    }
    return end(m, st);
}

/* LED: the output shows its colour (ledState) until set off, or for holdTime ms when given */
int32_t nortavio_FunctionUnit_PdeviceLed_setOutput(int32_t h, void *e, const Native_NORTAVIO_FunctionUnit_PdeviceLedOutput *o)
{
    fu_module *m;
    fu_pdev *d;
    int st, mode = o->m_mode;
    fu_hw *hw = begin(h, e, LED, &m, &d, &st, NULL);
    int modeOk = mode == 0 || mode == 1 || mode == 2 || mode == 4 || mode == 8 || mode == 255;
    if (hw && (!modeOk || (mode && (o->m_color < 1 || o->m_color > 7))))
        st = fu_unit(m, FU_UNIT_PARAMETER);
    else if (hw) {
        hw->led = *o;
        hw->ledAt = nowMs();
    }
    return end(m, st);
}

int32_t nortavio_FunctionUnit_PdeviceLed_readDiagnostic(int32_t h, void *e, Native_NORTAVIO_FunctionUnit_PdeviceLedDiag *g)
{
    fu_module *m;
    fu_pdev *d;
    sim_rec *l;
    int st;
    fu_hw *hw = begin(h, e, LED, &m, &d, &st, &l);
    if (hw) {
        int on = hw->led.m_mode && (!hw->led.m_holdTime || nowMs() - hw->ledAt < hw->led.m_holdTime);
        g->m_address = d->addr;
        g->m_intError = hw->intError;
        g->m_ledState = on ? hw->led.m_color : 0;
        g->m_temperature = (int)fu_num(l, "temp", 25);
        g->m_rfDetect = (int)fu_num(l, "rf", 0);
    }
    return end(m, st);
}

static const char *swTypeText(int swType)
{
    for (size_t i = 0; i < sizeof kinds / sizeof kinds[0]; i++)
        if (kinds[i].swType == swType)
            return kinds[i].text;
    return "Unknown";
}

int32_t nortavio_FunctionUnit_PdeviceInfo_swTypeToString(const Native_NORTAVIO_FunctionUnit_PdeviceInfo *i, sim_strbuf *s)
{
    return sim_str_set(s, swTypeText(i->m_swType));
}

int32_t nortavio_FunctionUnit_PdeviceInfo_toString(const Native_NORTAVIO_FunctionUnit_PdeviceInfo *i, sim_strbuf *s)
{
    char t[256], a[64];
    addrText(&i->m_address, a, sizeof a);
    snprintf(t, sizeof t, "%s %d.%d.%d, hardware type %d, %s", swTypeText(i->m_swType), i->m_swMajorRevision,
             i->m_swMinorRevision, i->m_swDevelRevision, i->m_hwType, a);
    return sim_str_set(s, t);
}

int32_t nortavio_FunctionUnit_PdeviceHfPcDiag_toString(const Native_NORTAVIO_FunctionUnit_PdeviceHfPcDiag *g, sim_strbuf *s)
{
    char t[256], a[64];
    addrText(&g->m_address, a, sizeof a);
    snprintf(t, sizeof t, "%s: internal error %d, RF detect %d", a, g->m_intError, g->m_rfDetect);
    return sim_str_set(s, t);
}

int32_t nortavio_FunctionUnit_PdeviceLedDiag_toString(const Native_NORTAVIO_FunctionUnit_PdeviceLedDiag *g, sim_strbuf *s)
{
    char t[256], a[64];
    addrText(&g->m_address, a, sizeof a);
    snprintf(t, sizeof t, "%s: internal error %d, LED state %d, temperature %d, RF detect %d", a, g->m_intError,
             g->m_ledState, g->m_temperature, g->m_rfDetect);
    return sim_str_set(s, t);
}
