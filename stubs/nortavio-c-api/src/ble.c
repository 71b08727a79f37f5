/*
 * Stand-in for the reader vendor's nortavio-c-api (see README.md): Bluetooth LE reader discovery.
 * The readers of the field file with a ble= MAC address are the ones in radio range: the discovery
 * thread of usb.c reads the field file every 100 ms, queues a "new" or "gone" entry when such a
 * line appears or disappears, and then calls the listener. The local name is the reader's serial
 * number.
 */
#include "nortavio_sim.h"
#include <stdio.h>
#include <stdlib.h>
#include <string.h>
#include <strings.h>

typedef Native_NORTAVIO_BluetoothLeScanInfo bleInfo;

static int lastError;

static int status(int st)
{
    sim_lock();
    lastError = st;
    sim_unlock();
    return st;
}

static size_t collect(void *out)
{
    bleInfo *now = out;
    size_t n = 0;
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
    return n;
}

static int same(const void *a, const void *b)
{
    return !strcasecmp(((const bleInfo *)a)->m_macAddress, ((const bleInfo *)b)->m_macAddress);
}

static sim_disc ble = { sizeof(bleInfo), offsetof(bleInfo, m_state), collect, same };

int32_t nortavio_BluetoothLeManager_startDiscover(const Native_NORTAVIO_IBluetoothLeListener *l)
{
    return status(sim_disc_start(&ble, l ? l->onBluetoothLeEvent : NULL, l ? l->any : NULL));
}

int32_t nortavio_BluetoothLeManager_stopDiscover(void) { return status(sim_disc_stop(&ble)); }
size_t nortavio_BluetoothLeManager_readerCount(void) { return sim_disc_count(&ble); }
int32_t nortavio_BluetoothLeManager_popDiscover(bleInfo *info) { return status(sim_disc_pop(&ble, info)); }
int32_t nortavio_BluetoothLeManager_lastError(void) { return lastError; }

int32_t nortavio_BluetoothLeManager_lastErrorText(char *buf, size_t size)
{
    return sim_text(buf, size, sim_status_text(lastError));
}
