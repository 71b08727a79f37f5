/*
 * Stand-in for the reader vendor's nortavio-c-api (see README.md): digital inputs and outputs (IO)
 * of a simulated reader. Its inputs are the `inputs=<hex>` key of its reader line; when a
 * ReaderModule sees them change, it queues an InputEventItem (previous and current inputs, reader
 * time). setOutput keeps the settings of the reader's outputs 1 to 8, findReader its signal state.
 */
#include "modules.h"
#include <stdlib.h>
#include <string.h>

enum { OUTPUTS = 8 };

typedef struct ioReader {
    Native_NORTAVIO_OutputSetting out[OUTPUTS];
    uint8_t mode;
    int find;
} ioReader;

typedef struct ioModule {
    mod_node n;
    int known;
    uint32_t last;
} ioModule;

static mod_node *modules;

uint32_t mod_inputs(sim_rec *r, int *has)
{
    const char *v = sim_get(r, "inputs");
    *has = v != NULL;
    return v ? (uint32_t)strtoul(v, NULL, 16) : 0;
}

static ioModule *state(int handle)
{
    return mod_module_state(&modules, handle, sizeof(ioModule), sizeof(Native_NORTAVIO_InputEventItem));
}

void mod_io_poll(sim_module *m, sim_rec *r)
{
    ioModule *s = state(m->handle);
    int has;
    uint32_t in = mod_inputs(r, &has);
    if (s->known && in != s->last) {
        Native_NORTAVIO_InputEventItem e = { .m_previousInput = s->last, .m_currentInput = in };
        mod_clock_now(r, &e.m_dateTime);
        sim_queue_push(&s->n.q, &e);
        mod_async_event(m->handle, EV_INPUT, 1);
    }
    s->known = 1;
    s->last = in;
}

int32_t nortavio_io_getInput(int32_t handle, uint32_t *value)
{
    sim_lock();
    sim_module *m;
    sim_rec *r = mod_reader(handle, &m);
    int has;
    *value = r ? mod_inputs(r, &has) : 0;
    if (r)
        mod_io_poll(m, r);
    int st = mod_done(m, r ? SIM_OK : SIM_ERR_READER_HANDLE, "getInput");
    sim_unlock();
    return st;
}

int32_t nortavio_io_setOutput(int32_t handle, uint8_t mode, const sim_outlist *list)
{
    sim_lock();
    sim_module *m;
    sim_rec *r = mod_reader(handle, &m);
    int st = !r ? SIM_ERR_READER_HANDLE : !list || !list->n ? SIM_ERR_COMMAND_PARAMETER : SIM_OK;
    for (size_t i = 0; !st && i < list->n; i++)
        if (list->v[i].m_number < 1 || list->v[i].m_number > OUTPUTS)
            st = SIM_ERR_COMMAND_PARAMETER;
    if (!st) {
        ioReader *o = sim_reader_state(r, "io", sizeof *o);
        o->mode = mode;
        for (size_t i = 0; i < list->n; i++)
            o->out[list->v[i].m_number - 1] = list->v[i];
    }
    st = mod_done(m, st, "setOutput");
    sim_unlock();
    return st;
}

int32_t nortavio_io_findReader(int32_t handle, int32_t on)
{
    sim_lock();
    sim_module *m;
    sim_rec *r = mod_reader(handle, &m);
    if (r)
        ((ioReader *)sim_reader_state(r, "io", sizeof(ioReader)))->find = on != 0;
    int st = mod_done(m, r ? SIM_OK : SIM_ERR_READER_HANDLE, on ? "findReader on" : "findReader off");
    sim_unlock();
    return st;
}

/* The in-queue of a handle after a look at the reader's inputs; NULL for an unknown handle */
static sim_queue *polled(int handle)
{
    sim_module *m;
    sim_rec *r = mod_reader(handle, &m);
    if (r)
        mod_io_poll(m, r);
    return m ? &state(handle)->n.q : NULL;
}

static sim_queue *queueOf(int handle) { return sim_module_get(handle) ? &state(handle)->n.q : NULL; }

int32_t nortavio_io_popInItem(int32_t h, Native_NORTAVIO_InputEventItem *item) { return sim_queue_pop(polled, h, item); }
int32_t nortavio_io_inQueueItemCount(int32_t h, size_t *count) { return sim_queue_call(polled, h, SIM_Q_COUNT, count); }
int32_t nortavio_io_inQueueMaxItemCount(int32_t h, size_t *max) { return sim_queue_call(queueOf, h, SIM_Q_MAX, max); }
int32_t nortavio_io_setInQueueMaxItemCount(int32_t h, size_t max) { return sim_queue_call(queueOf, h, SIM_Q_SET_MAX, &max); }
int32_t nortavio_io_clearInQueue(int32_t h) { return sim_queue_call(queueOf, h, SIM_Q_CLEAR, NULL); }
