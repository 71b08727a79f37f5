/*
 * Stand-in for the reader vendor's nortavio-funit-c-api (see README.md): extension modules made
 * over a reader module of the nortavio-c-api stand-in, their last error, reader and function unit
 * statuses and texts, element lists, and the store of the simulated units' and devices' own state.
 */
#include "nortavio_funit_sim.h"
#include <stdio.h>
#include <stdlib.h>
#include <string.h>

static fu_module **mods;
static int nmods;
static fu_hw *store;

static const struct { int code; const char *text; } texts[] = {
    { -301, "Command parameter error" }, { -302, "Payload length error" }, { -303, "Payload builder error" },
    { -304, "Payload parser error" }, { -310, "Invalid parent unit type" }, { -311, "Invalid parent unit channel" },
    { -312, "Parent unit channel occupied" }, { -313, "Invalid unit address" }, { -314, "Unexpected unit type" },
    { -315, "Unsupported by firmware" }, { -320, "Too few addresses for auto addressing" },
    { FU_ST_EXT_DEVICE, "External device error" },
};
static const char *unitTexts[] = { "OK", "no answer", "parameter out of range", "tuning failed" };

static const char *text(int code)
{
    for (size_t i = 0; i < sizeof texts / sizeof texts[0]; i++)
        if (texts[i].code == code)
            return texts[i].text;
    return sim_status_text(code);
}

int32_t nortavio_FunctionUnit_FunitErrorCode_toString(int32_t code, char *buf, size_t size)
{
    return sim_text(buf, size, text(code));
}

int32_t nortavio_FunctionUnit_libVersion(sim_strbuf *s)
{
    return sim_str_set(s, "1.0.0 (simulated)");
}

fu_module *fu_get(int handle)
{
    return handle > 0 && handle <= nmods ? mods[handle - 1] : NULL;
}

/* Records a call's status; the unit statuses stay only when a unit did not answer (fu_unit) */
int fu_status(fu_module *m, int st)
{
    if (m)
        m->lastError = st;
    if (m && st != FU_ST_EXT_DEVICE)
        m->lastReaderStatus = m->lastUnitStatus = 0;
    return st;
}

int fu_unit(fu_module *m, int unitStatus)
{
    m->lastReaderStatus = FU_ST_EXT_DEVICE;
    m->lastUnitStatus = unitStatus;
    return FU_ST_EXT_DEVICE;
}

sim_rec *fu_reader(fu_module *m, sim_module **rm)
{
    sim_sync();
    *rm = sim_module_get(m->reader);
    return sim_module_reader(*rm);
}

fu_hw *fu_hw_get(sim_module *rm, const char *path, const char *kind, int *created)
{
    char reader[96];
    snprintf(reader, sizeof reader, "%d:%08X:%.63s:%d", rm->conn, rm->usbId, rm->host, rm->port);
    for (fu_hw *h = store; h; h = h->next)
        if (!strcmp(h->reader, reader) && !strcmp(h->path, path) && !strcmp(h->kind, kind)) {
            *created = 0;
            return h;
        }
    fu_hw *h = calloc(1, sizeof *h);
    snprintf(h->reader, sizeof h->reader, "%s", reader);
    snprintf(h->path, sizeof h->path, "%s", path);
    snprintf(h->kind, sizeof h->kind, "%s", kind);
    h->next = store;
    store = h;
    *created = 1;
    return h;
}

unsigned long fu_num(const sim_rec *r, const char *key, unsigned long def)
{
    const char *v = sim_get(r, key);
    return v ? strtoul(v, NULL, 0) : def;
}

int fu_nums(const sim_rec *r, const char *key, unsigned *v, int n)
{
    const char *s = sim_get(r, key);
    int k = 0;
    for (char *end; s && k < n; s = *end ? end + 1 : NULL) {
        v[k++] = (unsigned)strtoul(s, &end, 10);
        if (end == s)
            return k - 1;
    }
    return k;
}

int32_t nortavio_FunctionUnit_createExtensionModule(int32_t readerHandle)
{
    sim_lock();
    int h = SIM_ERR_READER_HANDLE;
    if (sim_module_get(readerHandle)) {
        fu_module *m = calloc(1, sizeof *m);
        mods = realloc(mods, (nmods + 1) * sizeof *mods);
        mods[nmods++] = m;
        m->handle = h = nmods;
        m->reader = readerHandle;
        m->queueMax = 100;
    }
    sim_unlock();
    return h;
}

void nortavio_FunctionUnit_destroyExtensionModule(int32_t handle)
{
    sim_lock();
    fu_module *m = fu_get(handle);
    if (m) {
        for (size_t i = 0; i < m->nnodes; i++)
            free(m->nodes[i]);
        free(m->nodes);
        fu_pdev_clear(m);
        free(m->queue);
        free(m);
        mods[handle - 1] = NULL;
    }
    sim_unlock();
}

/* One of the module's last statuses: 0 error, 1 reader status, 2 function unit status */
static int32_t last(int32_t h, int which)
{
    sim_lock();
    fu_module *m = fu_get(h);
    int st = !m ? SIM_ERR_READER_HANDLE : which == 0 ? m->lastError : which == 1 ? m->lastReaderStatus : m->lastUnitStatus;
    sim_unlock();
    return st;
}

int32_t nortavio_FunctionUnit_lastError(int32_t h) { return last(h, 0); }
int32_t nortavio_FunctionUnit_lastReaderStatus(int32_t h) { return last(h, 1); }
int32_t nortavio_FunctionUnit_lastFunctionUnitStatus(int32_t h) { return last(h, 2); }

int32_t nortavio_FunctionUnit_lastErrorStatusText(int32_t h, sim_strbuf *s)
{
    char t[256];
    sim_lock();
    fu_module *m = fu_get(h);
    int st = !m ? SIM_ERR_READER_HANDLE : !s ? SIM_ERR_POINTER : SIM_OK;
    if (!st) {
        if (m->lastError == FU_ST_EXT_DEVICE)
            snprintf(t, sizeof t, "%s: %s", text(FU_ST_EXT_DEVICE), unitTexts[m->lastUnitStatus]);
        else
            snprintf(t, sizeof t, "%s", text(m->lastError));
        sim_str_set(s, t);
    }
    sim_unlock();
    return st;
}

void fu_list_add(fu_list *l, void *p)
{
    l->v = realloc(l->v, (l->n + 1) * sizeof *l->v);
    l->v[l->n++] = p;
}

int32_t nortavio_FunctionUnit_createFunitElementList(fu_list **out)
{
    *out = calloc(1, sizeof **out);
    return *out ? SIM_OK : -190;
}

void nortavio_FunctionUnit_destroyFunitElementList(fu_list *l)
{
    if (l)
        free(l->v);
    free(l);
}

int32_t nortavio_FunctionUnit_FunitElementList_get(fu_list *l, size_t index, void **out)
{
    *out = l && index < l->n ? l->v[index] : NULL;
    return *out ? SIM_OK : SIM_ERR_INDEX;
}

size_t nortavio_FunctionUnit_FunitElementList_size(fu_list *l)
{
    return l ? l->n : 0;
}
