/*
 * Stand-in for the reader vendor's nortavio-c-api (see README.md): USB reader discovery, and the
 * discovery thread it shares with Bluetooth LE (ble.c). The thread reads the field file every
 * 100 ms, queues a "new" or "gone" entry when a reader line in range appears or disappears, and
 * then calls the listener.
 */
#include "nortavio_sim.h"
#include <stdlib.h>
#include <string.h>
#include <unistd.h>

static void push(sim_disc *d, const char *e, int32_t state)
{
    d->queue = realloc(d->queue, (d->nqueue + 1) * d->size);
    char *q = memcpy(d->queue + d->nqueue++ * d->size, e, d->size);
    *(int32_t *)(q + d->stateAt) = state;
}

static size_t find(sim_disc *d, const char *v, size_t n, const char *e)
{
    size_t i = 0;
    while (i < n && !d->same(v + i * d->size, e))
        i++;
    return i;
}

/* Compares the readers in range with the known ones; returns the number of entries queued */
static size_t scan(sim_disc *d)
{
    size_t before = d->nqueue;
    sim_sync();
    char *now = calloc(sim_nrecs + 1, d->size);
    size_t n = d->collect(now);
    for (size_t i = 0; i < n; i++)
        if (find(d, d->known, d->nknown, now + i * d->size) == d->nknown)
            push(d, now + i * d->size, 1);
    for (size_t k = 0; k < d->nknown; k++)
        if (find(d, now, n, d->known + k * d->size) == n)
            push(d, d->known + k * d->size, 2);
    free(d->known);
    d->known = now;
    d->nknown = n;
    return d->nqueue - before;
}

/* A discovery thread, which ends once a later start made another one */
typedef struct discRun { sim_disc *d; unsigned gen; } discRun;

static void *run(void *arg)
{
    discRun a = *(discRun *)arg;
    sim_disc *d = a.d;
    free(arg);
    for (;;) {
        usleep(100000);
        sim_lock();
        int go = d->running && d->gen == a.gen;
        size_t queued = go ? scan(d) : 0;
        nortavio_listener_cb cb = d->cb;
        void *any = d->any;
        sim_unlock();
        if (!go)
            return NULL;
        if (queued && cb)
            cb(any);
    }
}

int sim_disc_start(sim_disc *d, nortavio_listener_cb cb, void *any)
{
    sim_lock();
    d->cb = cb;
    d->any = any;
    if (!d->running) {
        d->nknown = d->nqueue = 0;
        scan(d);
        d->running = 1;
        discRun *a = malloc(sizeof *a);
        *a = (discRun){ d, ++d->gen };
        pthread_create(&d->thread, NULL, run, a);
    }
    sim_unlock();
    return SIM_OK;
}

int sim_disc_stop(sim_disc *d)
{
    sim_lock();
    int was = d->running;
    d->running = 0;
    d->nqueue = 0;
    sim_unlock();
    if (was && !pthread_equal(d->thread, pthread_self()))
        pthread_join(d->thread, NULL);
    else if (was)
        pthread_detach(d->thread);
    return SIM_OK;
}

size_t sim_disc_count(sim_disc *d)
{
    sim_lock();
    size_t n = d->nqueue;
    sim_unlock();
    return n;
}

int sim_disc_pop(sim_disc *d, void *info)
{
    sim_lock();
    int st = d->nqueue ? SIM_OK : SIM_ERR_NO_DATA;
    memset(info, 0, d->size);
    if (d->nqueue) {
        memcpy(info, d->queue, d->size);
        memmove(d->queue, d->queue + d->size, --d->nqueue * d->size);
    }
    sim_unlock();
    return st;
}

typedef Native_NORTAVIO_UsbScanInfo usbInfo;

static size_t collect(void *out)
{
    size_t n = 0;
    for (size_t i = 0; i < sim_nrecs; i++)
        if (!strcmp(sim_recs[i].kind, "reader") && sim_recs[i].conn == SIM_CONN_USB)
            ((usbInfo *)out)[n++] = (usbInfo){ sim_recs[i].type, sim_recs[i].usbId, 1 };
    return n;
}

static int same(const void *a, const void *b)
{
    return ((const usbInfo *)a)->m_deviceId == ((const usbInfo *)b)->m_deviceId;
}

static sim_disc usb = { sizeof(usbInfo), offsetof(usbInfo, m_state), collect, same };

int32_t nortavio_UsbManager_startDiscover(const Native_NORTAVIO_IUsbListener *l)
{
    return sim_disc_start(&usb, l ? l->onUsbEvent : NULL, l ? l->any : NULL);
}

int32_t nortavio_UsbManager_stopDiscover(void) { return sim_disc_stop(&usb); }
size_t nortavio_UsbManager_readerCount(void) { return sim_disc_count(&usb); }
int32_t nortavio_UsbManager_popDiscover(usbInfo *info) { return sim_disc_pop(&usb, info); }
