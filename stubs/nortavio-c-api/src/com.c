/*
 * Stand-in for the reader vendor's nortavio-c-api (see README.md): the connectors other than USB
 * and TCP, which reach the reader lines of the field file by their com=, tls=, ble= and spp=
 * addresses, the serial port list of ComManager (the com= ports), and the MAC address prefix
 * 02:4E:56 that the simulated readers carry.
 */
#include "nortavio_sim.h"
#include <ctype.h>
#include <limits.h>
#include <stdlib.h>
#include <string.h>
#include <strings.h>

static int lastError;

const char *sim_connector_addr(const Native_NORTAVIO_Connector *c)
{
    switch (c->m_connectType) {
    case SIM_CONN_USB: case SIM_CONN_TCP: case SIM_CONN_TLS: return c->m_tcpIpAddress;
    case SIM_CONN_COM: return c->m_comPort;
    case SIM_CONN_BLE: return c->m_bluetoothLeMacAddress;
    case SIM_CONN_SPP: return c->m_bluetoothSppMacAddress;
    }
    return NULL;
}

int sim_reader_at(const sim_rec *r, int conn, const char *addr, int port)
{
    const char *v = sim_get(r, conn == SIM_CONN_COM ? "com" : conn == SIM_CONN_TLS ? "tls" :
                               conn == SIM_CONN_BLE ? "ble" : conn == SIM_CONN_SPP ? "spp" : "");
    if (!v)
        return 0;
    if (conn != SIM_CONN_TLS)
        return !strcasecmp(v, addr);
    const char *colon = strrchr(v, ':');
    return colon && strlen(addr) == (size_t)(colon - v) && !strncmp(v, addr, colon - v) && atoi(colon + 1) == port;
}

typedef struct { long no; const char *name; } port;

static int byNo(const void *a, const void *b)
{
    long x = ((const port *)a)->no, y = ((const port *)b)->no;
    return x != y ? (x > y) - (x < y) : strcmp(((const port *)a)->name, ((const port *)b)->name);
}

/* Lists the com= ports named prefix followed by a number from..to, in the order of their numbers.
 * With no prefix it lists every port, the range applying where a name ends in a number. */
int32_t nortavio_ComManager_comPortList(const char *prefix, int32_t from, int32_t to, void *strings)
{
    sim_lock();
    sim_sync();
    int st = !strings ? SIM_ERR_POINTER : from < 0 || from > to ? SIM_ERR_COMMAND_PARAMETER : SIM_OK;
    port *v = malloc((sim_nrecs + 1) * sizeof *v);
    size_t n = 0, plen = prefix ? strlen(prefix) : 0;
    for (size_t i = 0; st == SIM_OK && i < sim_nrecs; i++) {
        const char *name = strcmp(sim_recs[i].kind, "reader") ? NULL : sim_get(&sim_recs[i], "com");
        if (!name || strncmp(name, prefix ? prefix : "", plen))
            continue;
        const char *digits = name + (plen ? plen : strlen(name));
        while (!plen && digits > name && isdigit((unsigned char)digits[-1]))
            digits--;
        if (!plen && !*digits)
            v[n++] = (port){ LONG_MAX, name };
        if (!isdigit((unsigned char)*digits))
            continue;
        char *end;
        long no = strtol(digits, &end, 10);
        if (!*end && no >= from && no <= to)
            v[n++] = (port){ no, name };
    }
    qsort(v, n, sizeof *v, byNo);
    for (size_t i = 0; i < n; i++)
        sim_strlist_add(strings, v[i].name);
    free(v);
    lastError = st;
    sim_unlock();
    return st;
}

int32_t nortavio_ComManager_lastError(void) { return lastError; }

int32_t nortavio_ComManager_lastErrorText(char *buf, size_t size)
{
    return sim_text(buf, size, sim_status_text(lastError));
}

nortavio_bool nortavio_FeHelper_isSelretecMacAddress(const char *mac)
{
    static const uint8_t prefix[] = { 0x02, 0x4E, 0x56 };
    for (size_t i = 0; i < sizeof prefix; i++) {
        if (!mac || !isxdigit((unsigned char)mac[0]) || !isxdigit((unsigned char)mac[1]))
            return 0;
        char hex[3] = { mac[0], mac[1], 0 };
        if (strtoul(hex, NULL, 16) != prefix[i])
            return 0;
        mac += mac[2] == ':' || mac[2] == '-' ? 3 : 2;
    }
    return 1;
}
