/*
 * Stand-in for the reader vendor's nortavio-c-api (see README.md): USB reader discovery.
 * A thread reads the field file every 100 ms, queues a "new" or "gone" entry when a USB reader
 * line appears or disappears, and then calls the listener.
 */
#include "nortavio_sim.h"
#include <pthread.h>
#include <stdlib.h>
#include <string.h>
#include <unistd.h>

static pthread_t thread;
static int running;
static Native_NORTAVIO_IUsbListener listener;
static Native_NORTAVIO_UsbScanInfo *queue, *known;
static size_t nqueue, nknown;

static void push(const Native_NORTAVIO_UsbScanInfo *e, int state)
{
    queue = realloc(queue, (nqueue + 1) * sizeof *queue);
    queue[nqueue] = *e;
    queue[nqueue++].m_state = state;
}

/* Compares the USB readers of the field with the known ones; returns the number of entries queued */
static size_t scan(void)
{
    Native_NORTAVIO_UsbScanInfo *now = malloc((sim_nrecs + 1) * sizeof *now);
    size_t n = 0, before = nqueue;
    sim_sync();
    for (size_t i = 0; i < sim_nrecs; i++)
        if (!strcmp(sim_recs[i].kind, "reader") && sim_recs[i].conn == SIM_CONN_USB)
            now[n++] = (Native_NORTAVIO_UsbScanInfo){ sim_recs[i].type, sim_recs[i].usbId, 1 };
    for (size_t i = 0; i < n; i++) {
        size_t k = 0;
        while (k < nknown && known[k].m_deviceId != now[i].m_deviceId)
            k++;
        if (k == nknown)
            push(&now[i], 1);
    }
    for (size_t k = 0; k < nknown; k++) {
        size_t i = 0;
        while (i < n && known[k].m_deviceId != now[i].m_deviceId)
            i++;
        if (i == n)
            push(&known[k], 2);
    }
    free(known);
    known = now;
    nknown = n;
    return nqueue - before;
}

static void *run(void *arg)
{
    (void)arg;
    for (;;) {
        usleep(100000);
        sim_lock();
        size_t queued = running ? scan() : 0;
        Native_NORTAVIO_IUsbListener l = listener;
        int go = running;
        sim_unlock();
        if (!go)
            return NULL;
        if (queued && l.onUsbEvent)
            l.onUsbEvent(l.any);
    }
}

int32_t nortavio_UsbManager_startDiscover(const Native_NORTAVIO_IUsbListener *l)
{
    sim_lock();
    memset(&listener, 0, sizeof listener);
    if (l)
        listener = *l;
    if (!running) {
        nknown = nqueue = 0;
        scan();
        running = 1;
        pthread_create(&thread, NULL, run, NULL);
    }
    sim_unlock();
    return SIM_OK;
}

int32_t nortavio_UsbManager_stopDiscover(void)
{
    sim_lock();
    int was = running;
    running = 0;
    nqueue = 0;
    sim_unlock();
    if (was && !pthread_equal(thread, pthread_self()))
        pthread_join(thread, NULL);
    else if (was)
        pthread_detach(thread);
    return SIM_OK;
}

size_t nortavio_UsbManager_readerCount(void)
{
    sim_lock();
    size_t n = nqueue;
    sim_unlock();
    return n;
}

int32_t nortavio_UsbManager_popDiscover(Native_NORTAVIO_UsbScanInfo *info)
{
    sim_lock();
    int st = nqueue ? SIM_OK : SIM_ERR_NO_DATA;
    memset(info, 0, sizeof *info);
    if (nqueue) {
        *info = queue[0];
        memmove(queue, queue + 1, --nqueue * sizeof *queue);
    }
    sim_unlock();
    return st;
}
