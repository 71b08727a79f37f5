/*
 * Stand-in for the reader vendor's nortavio-c-api (see README.md): the event queue (Async) of a
 * ReaderModule. While notification runs, a thread of the stand-in looks at the field every 50 ms:
 * a change of the reader's inputs queues an InputEvent, tags that entered the field are sent
 * from the reader's buffer (a BrmEvent, or a TagEvent into the Hm queue in its queue mode), and
 * the listener is called after each look that queued an event.
 */
#include "modules.h"
#include <pthread.h>
#include <stdlib.h>
#include <string.h>
#include <unistd.h>

/* command: the reader's command the event stands for, buffered-read data (0x22) or an input change (0x74) */
typedef struct event { int type, state; uint8_t command; } event;

typedef struct asyncState {
    mod_node n;
    int on, pending;
    Native_NORTAVIO_IReaderListener listener;
} asyncState;

static mod_node *states;
static int running, calling;              /* calling: threads calling listeners now */
static _Thread_local int inCall;          /* 1 in a thread while it calls listeners */

static asyncState *state(int handle)
{
    return mod_module_state(&states, handle, sizeof(asyncState), sizeof(event));
}

static sim_queue *queueOf(int handle) { return sim_module_get(handle) ? &state(handle)->n.q : NULL; }

void mod_async_event(int handle, int type, int st)
{
    asyncState *s = state(handle);
    if (!s->on)
        return;
    sim_queue_push(&s->n.q, &(event){ type, st, type == EV_INPUT ? 0x74 : 0x22 });
    s->pending = 1;
}

static void *run(void *arg)
{
    (void)arg;
    for (;;) {
        usleep(50000);
        Native_NORTAVIO_IReaderListener *calls = NULL;
        size_t ncalls = 0;
        int any = 0;
        sim_lock();
        sim_sync();
        for (mod_node *n = states; n; n = n->next) {
            asyncState *s = (asyncState *)n;
            sim_module *m = sim_module_get(n->handle);
            sim_rec *r = sim_module_reader(m);
            if (!s->on || !r) {
                s->on = s->on && m;
                continue;
            }
            any = 1;
            mod_io_poll(m, r);
            mod_brm_poll(m, r);
            if (s->pending && s->listener.onNewRequest) {
                calls = realloc(calls, (ncalls + 1) * sizeof *calls);
                calls[ncalls++] = s->listener;
            }
            s->pending = 0;
        }
        running = any;
        calling += inCall = ncalls > 0;
        sim_unlock();
        for (size_t i = 0; i < ncalls; i++)
            calls[i].onNewRequest(calls[i].any);
        free(calls);
        sim_lock();
        calling -= inCall;
        inCall = 0;
        sim_unlock();
        if (!any)
            return NULL;
    }
}

int32_t nortavio_async_startNotification(int32_t handle, const Native_NORTAVIO_IReaderListener *listener)
{
    sim_lock();
    sim_module *m;
    sim_rec *r = mod_reader(handle, &m);
    if (r) {
        asyncState *s = state(handle);
        memset(&s->listener, 0, sizeof s->listener);
        if (listener)
            s->listener = *listener;
        s->on = 1;
        mod_io_poll(m, r);
        mod_brm_poll(m, r);
        if (!running) {
            pthread_t thread;
            running = 1;
            pthread_create(&thread, NULL, run, NULL);
            pthread_detach(thread);
        }
    }
    int st = mod_done(m, r ? SIM_OK : SIM_ERR_READER_HANDLE, "startNotification");
    sim_unlock();
    return st;
}

/* Returns once no other thread calls a listener */
void mod_async_stop(int handle)
{
    sim_lock();
    if (sim_module_get(handle))
        state(handle)->on = 0;
    while (calling > inCall) {
        sim_unlock();
        usleep(1000);
        sim_lock();
    }
    sim_unlock();
}

int32_t nortavio_async_stopNotification(int32_t handle)
{
    mod_async_stop(handle);
    sim_lock();
    sim_module *m = sim_module_get(handle);
    int st = mod_done(m, m ? SIM_OK : SIM_ERR_READER_HANDLE, "stopNotification");
    sim_unlock();
    return st;
}

/* state: the number of items the event put in its queue */
int32_t nortavio_async_popEvent(int32_t handle, int32_t *type, int32_t *st, uint8_t *command)
{
    event e = { 0, 0, 0 };
    int r = sim_queue_pop(queueOf, handle, &e);
    *type = e.type;
    *st = e.state;
    *command = e.command;
    return r < 0 ? r : SIM_OK;
}

int32_t nortavio_async_eventCount(int32_t h, size_t *count) { return sim_queue_call(queueOf, h, SIM_Q_COUNT, count); }
int32_t nortavio_async_maxEventCount(int32_t h, size_t *max) { return sim_queue_call(queueOf, h, SIM_Q_MAX, max); }
int32_t nortavio_async_setMaxEventCount(int32_t h, size_t max) { return sim_queue_call(queueOf, h, SIM_Q_SET_MAX, &max); }
int32_t nortavio_async_clearEvent(int32_t h) { return sim_queue_call(queueOf, h, SIM_Q_CLEAR, NULL); }
