/*
 * Stand-in for the reader vendor's nortavio-c-api (see README.md): Bluetooth LE reader discovery.
 * The readers of the field file with a ble= MAC address are the ones in radio range: a thread reads
 * the field file every 100 ms, queues a "new" or "gone" entry when such a line appears or
 * disappears, and then calls the listener. The local name is the reader's serial number.
 */
#include "nortavio_sim.h"
#include <pthread.h>
#include <stdio.h>
#include <stdlib.h>
#include <string.h>
#include <strings.h>
#include <unistd.h>

static pthread_t thread;
static int running, lastError;
static Native_NORTAVIO_IBluetoothLeListener listener;
static Native_NORTAVIO_BluetoothLeScanInfo *queue, *known;
static size_t nqueue, nknown;

static int status(int st) { return lastError = st; }

static void push(const Native_NORTAVIO_BluetoothLeScanInfo *e, int state)
{
    queue = realloc(queue, (nqueue + 1) * sizeof *queue);
    queue[nqueue] = *e;
    queue[nqueue++].m_state = state;
}

static size_t find(const Native_NORTAVIO_BluetoothLeScanInfo *v, size_t n, const char *mac)
{
    size_t i = 0;
    while (i < n && strcasecmp(v[i].m_macAddress, mac))
        i++;
    return i;
}

/* Compares the BLE readers of the field with the known ones; returns the number of entries queued */
static size_t scan(void)
{
    Native_NORTAVIO_BluetoothLeScanInfo *now = calloc(sim_nrecs + 1, sizeof *now);
    size_t n = 0, before = nqueue;
    sim_sync();
    for (size_t i = 0; i < sim_nrecs; i++) {
        sim_rec *r = &sim_recs[i];
        const char *mac = strcmp(r->kind, "reader") ? NULL : sim_get(r, "ble");
        if (!mac)
            continue;
        now[n].m_readerType = r->type;
        now[n].m_deviceId = r->conn == SIM_CONN_USB ? r->usbId : (uint32_t)strtoul(r->serial, NULL, 16);
        snprintf(now[n].m_macAddress, sizeof now[n].m_macAddress, "%s", mac);
        snprintf(now[n].m_localName, sizeof now[n].m_localName, "%s", r->serial);
        now[n++].m_state = 1;
    }
    for (size_t i = 0; i < n; i++)
        if (find(known, nknown, now[i].m_macAddress) == nknown)
            push(&now[i], 1);
    for (size_t k = 0; k < nknown; k++)
        if (find(now, n, known[k].m_macAddress) == n)
            push(&known[k], 2);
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
        Native_NORTAVIO_IBluetoothLeListener l = listener;
        int go = running;
        sim_unlock();
        if (!go)
            return NULL;
        if (queued && l.onBluetoothLeEvent)
            l.onBluetoothLeEvent(l.any);
    }
}

int32_t nortavio_BluetoothLeManager_startDiscover(const Native_NORTAVIO_IBluetoothLeListener *l)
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
    int st = status(SIM_OK);
    sim_unlock();
    return st;
}

int32_t nortavio_BluetoothLeManager_stopDiscover(void)
{
    sim_lock();
    int was = running;
    running = 0;
    nqueue = 0;
    int st = status(SIM_OK);
    sim_unlock();
    if (was && !pthread_equal(thread, pthread_self()))
        pthread_join(thread, NULL);
    else if (was)
        pthread_detach(thread);
    return st;
}

size_t nortavio_BluetoothLeManager_readerCount(void)
{
    sim_lock();
    size_t n = nqueue;
    sim_unlock();
    return n;
}

int32_t nortavio_BluetoothLeManager_popDiscover(Native_NORTAVIO_BluetoothLeScanInfo *info)
{
    sim_lock();
    int st = status(nqueue ? SIM_OK : SIM_ERR_NO_DATA);
    memset(info, 0, sizeof *info);
    if (nqueue) {
        *info = queue[0];
        memmove(queue, queue + 1, --nqueue * sizeof *queue);
    }
    sim_unlock();
    return st;
}

int32_t nortavio_BluetoothLeManager_lastError(void) { return lastError; }

int32_t nortavio_BluetoothLeManager_lastErrorText(char *buf, size_t size)
{
    return sim_text(buf, size, sim_status_text(lastError));
}
