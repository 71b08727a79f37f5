/*
 * Stand-in for the reader vendor's nortavio-c-api (see README.md): reader diagnostics. A reader's
 * diagnostic state is given by the diag-error, diag-alert, diag-warning (sector bytes, hex) and
 * diag-hf (antenna states) keys of its line. Reading it queues a diagnostic event in the reader
 * module; the reader's diagnostic buffer records a data set whenever the stand-in finds that state
 * new or changed. The flags are bits of the sector bytes (table below); the simulated readers
 * support each flag listed there.
 */
#include "modules.h"
#include <stdio.h>
#include <stdlib.h>
#include <string.h>

typedef Native_NORTAVIO_DiagEventItem item;
typedef Native_NORTAVIO_DiagEventItem_SectorError sector;   /* the alert and warning sectors share its layout */

enum { ERR, ALERT, WARN };
static const char *const sectorKeys[] = { "diag-error", "diag-alert", "diag-warning" };
static const char *const sectorNames[] = { "ERROR", "ALERT", "WARNING" };
static const size_t sectorBytes[] = { 2, 1, 1 };

/* Flags: sector, bit (byte = bit / 8, then bit % 8 from the least significant) and report name */
static const struct { int sector, bit; const char *name; } flags[] = {
    { ERR, 0, "EEPROM 1" }, { ERR, 1, "EEPROM 2" }, { ERR, 2, "Filter" }, { ERR, 3, "RF decoder" },
    { ERR, 4, "ADC" }, { ERR, 5, "DAC" }, { ERR, 6, "RTC" }, { ERR, 7, "LED controller" },
    { ERR, 8, "PC controller" }, { ERR, 9, "IO expander" }, { ERR, 10, "DC out" },
    { ERR, 11, "USB current" }, { ERR, 12, "Init" }, { ERR, 13, "Hardware" },
    { ALERT, 0, "Temperature" }, { ALERT, 1, "Battery empty" }, { ALERT, 2, "Battery very low" },
    { ALERT, 3, "Battery low" },
    { WARN, 0, "HF hardware" }, { WARN, 1, "HF noise" }, { WARN, 2, "HF impedance" }, { WARN, 3, "HF power" },
    { WARN, 4, "Temperature" }, { WARN, 5, "HF sync" }, { WARN, 6, "HF MUX" }, { WARN, 7, "HF DAT" },
};
#define NFLAGS (sizeof flags / sizeof flags[0])

static int flag(const void *sec, size_t f, Native_NORTAVIO_FlagState *fs)
{
    sector s;
    memcpy(&s, sec, sizeof s);
    size_t byte = flags[f].bit / 8;
    uint8_t mask = (uint8_t)(1u << flags[f].bit % 8);
    fs->m_isSupportedByReader = byte < s.m_supportsSize && (s.m_supports[byte] & mask);
    fs->m_isOn = byte < s.m_errorsSize && (s.m_errors[byte] & mask);
    return SIM_OK;
}

#define FLAG(sec, name, f) \
    int32_t nortavio_DiagEventItem_##sec##_##name(const void *s, Native_NORTAVIO_FlagState *fs) { return flag(s, f, fs); }
FLAG(SectorError, eeprom1, 0) FLAG(SectorError, eeprom2, 1) FLAG(SectorError, filter, 2)
FLAG(SectorError, rfDecoder, 3) FLAG(SectorError, adc, 4) FLAG(SectorError, dac, 5) FLAG(SectorError, rtc, 6)
FLAG(SectorError, ledC, 7) FLAG(SectorError, pcC, 8) FLAG(SectorError, ioExp, 9) FLAG(SectorError, dcOut, 10)
FLAG(SectorError, usbIMax, 11) FLAG(SectorError, init, 12) FLAG(SectorError, hardware, 13)
FLAG(SectorAlert, temperature, 14) FLAG(SectorAlert, batteryEmpty, 15) FLAG(SectorAlert, batteryVeryLow, 16)
FLAG(SectorAlert, batteryLow, 17)
FLAG(SectorWarning, hfHardware, 18) FLAG(SectorWarning, hfNoise, 19) FLAG(SectorWarning, hfImpedance, 20)
FLAG(SectorWarning, hfPower, 21) FLAG(SectorWarning, temperature, 22) FLAG(SectorWarning, hfSync, 23)
FLAG(SectorWarning, hfMux, 24) FLAG(SectorWarning, hfDat, 25)

static int valid(const void *sec)
{
    sector s;
    memcpy(&s, sec, sizeof s);
    return s.m_supportsSize > 0;
}

int32_t nortavio_DiagEventItem_SectorError_isValid(const void *s) { return valid(s); }
int32_t nortavio_DiagEventItem_SectorAlert_isValid(const void *s) { return valid(s); }
int32_t nortavio_DiagEventItem_SectorWarning_isValid(const void *s) { return valid(s); }

static void append(char *out, size_t size, const char *s)
{
    strncat(out, s, size - strlen(out) - 1);
}

/* "NAME:" and a line for each supported flag of the sector */
static void sectorReport(const void *sec, int which, char *out, size_t size)
{
    char line[64];
    snprintf(line, sizeof line, "%s:\n", sectorNames[which]);
    append(out, size, line);
    for (size_t f = 0; f < NFLAGS; f++) {
        Native_NORTAVIO_FlagState fs;
        if (flags[f].sector != which || (flag(sec, f, &fs), !fs.m_isSupportedByReader))
            continue;
        snprintf(line, sizeof line, "  %s: %s\n", flags[f].name, fs.m_isOn ? "on" : "off");
        append(out, size, line);
    }
}

static void antennaReport(const Native_NORTAVIO_DiagEventItem_AntennaState *a, char *out, size_t size)
{
    static const struct { int state; const char *name; } names[] = {
        { 0, "OK" }, { 1, "General error" }, { 10, "Detuning low" }, { 11, "Detuning high" },
        { 12, "Current error" }, { 13, "Phase error" }, { 14, "Power error" },
    };
    char line[64];
    size_t i = 0;
    while (i < sizeof names / sizeof names[0] && names[i].state != a->m_state)
        i++;
    if (i < sizeof names / sizeof names[0])
        snprintf(line, sizeof line, "  Antenna %u: %s\n", a->m_address, names[i].name);
    else
        snprintf(line, sizeof line, "  Antenna %u: state %d\n", a->m_address, a->m_state);
    append(out, size, line);
}

static int sectorToReport(const void *sec, int which, void *buffer)
{
    char t[1024] = "";
    sectorReport(sec, which, t, sizeof t);
    return sim_str_set(buffer, t);
}

int32_t nortavio_DiagEventItem_SectorError_toReport(const void *s, void *b) { return sectorToReport(s, ERR, b); }
int32_t nortavio_DiagEventItem_SectorAlert_toReport(const void *s, void *b) { return sectorToReport(s, ALERT, b); }
int32_t nortavio_DiagEventItem_SectorWarning_toReport(const void *s, void *b) { return sectorToReport(s, WARN, b); }

int32_t nortavio_DiagEventItem_AntennaState_toReport(const Native_NORTAVIO_DiagEventItem_AntennaState *a, void *b)
{
    char t[64] = "";
    antennaReport(a, t, sizeof t);
    return sim_str_set(b, t);
}

int32_t nortavio_DiagEventItem_toReport(const item *e, void *buffer)
{
    char t[4096];
    const Native_NORTAVIO_DateTime *d = &e->m_dateTime;
    snprintf(t, sizeof t, "DATE: %04d-%02d-%02d %02d:%02d:%02d.%03d\n", d->m_year, d->m_month, d->m_day,
             d->m_hour, d->m_minute, d->m_second, d->m_milliSecond);
    sectorReport(&e->m_error, ERR, t, sizeof t);
    sectorReport(&e->m_alert, ALERT, t, sizeof t);
    sectorReport(&e->m_warning, WARN, t, sizeof t);
    append(t, sizeof t, "HF-STATE:\n");
    for (size_t i = 0; i < e->m_hfStateSize && i < NORTAVIO_DIAG_HF_STATE_LEN; i++)
        if (e->m_hfState[i].m_address)
            antennaReport(&e->m_hfState[i], t, sizeof t);
    return sim_str_set(buffer, t);
}

/* A sector as the reader's line gives it */
static void readSector(const sim_rec *r, int which, void *out)
{
    sector s;
    memset(&s, 0, sizeof s);
    s.m_errorsSize = s.m_supportsSize = sectorBytes[which];
    if (sim_get(r, sectorKeys[which]))
        sim_hex(sim_get(r, sectorKeys[which]), s.m_errors, sectorBytes[which]);
    for (size_t f = 0; f < NFLAGS; f++)
        if (flags[f].sector == which)
            s.m_supports[flags[f].bit / 8] |= (uint8_t)(1u << flags[f].bit % 8);
    memcpy(out, &s, sizeof s);
}

/* The reader's diagnostic state now: diag-hf=<address>:<state>,... */
static void readEvent(sim_rec *r, item *e)
{
    memset(e, 0, sizeof *e);
    mod_clock_now(r, &e->m_dateTime);
    readSector(r, ERR, &e->m_error);
    readSector(r, ALERT, &e->m_alert);
    readSector(r, WARN, &e->m_warning);
    const char *v = sim_get(r, "diag-hf");
    unsigned address;
    int state, n;
    while (v && e->m_hfStateSize < NORTAVIO_DIAG_HF_STATE_LEN && sscanf(v, "%u:%d%n", &address, &state, &n) == 2) {
        e->m_hfState[e->m_hfStateSize++] = (Native_NORTAVIO_DiagEventItem_AntennaState){ address, state };
        v += n + (v[n] == ',');
    }
}

/* The reader's diagnostic buffer: the data sets recorded, and the state last seen */
typedef struct { item last, *sets; size_t n; int seen; } history;

/* Reads the reader's state into e and records it in the buffer when it is new or changed */
static history *observe(sim_rec *r, item *e)
{
    history *h = sim_reader_state(r, "diag", sizeof *h);
    size_t from = offsetof(item, m_hfStateSize);
    readEvent(r, e);
    if (!h->seen || memcmp((char *)&h->last + from, (char *)e + from, sizeof *e - from)) {
        h->sets = realloc(h->sets, (h->n + 1) * sizeof *h->sets);
        h->sets[h->n++] = h->last = *e;
        h->seen = 1;
    }
    return h;
}

/* The event queue of a reader module */
static mod_node *queues;

static sim_queue *queueOf(int handle)
{
    mod_node *n = sim_module_get(handle) ? mod_module_state(&queues, handle, sizeof *n, sizeof(item)) : NULL;
    return n ? &n->q : NULL;
}

static sim_rec *begin(int handle, sim_module **m)
{
    sim_lock();
    sim_sync();
    *m = sim_module_get(handle);
    return sim_module_reader(*m);
}

static int end(sim_module *m, int st)
{
    st = sim_module_status(m, st);
    sim_unlock();
    return st;
}

int32_t nortavio_diagnostic_readReaderDiagnostic(int32_t handle)
{
    sim_module *m;
    sim_rec *r = begin(handle, &m);
    item e;
    if (!r)
        return end(m, SIM_ERR_READER_HANDLE);
    observe(r, &e);
    sim_queue_push(queueOf(handle), &e);
    return end(m, SIM_OK);
}

int32_t nortavio_diagnostic_readDiagnosticBuffer(int32_t handle, size_t dataSets)
{
    sim_module *m;
    sim_rec *r = begin(handle, &m);
    item e;
    if (!r || !dataSets)
        return end(m, r ? SIM_ERR_COMMAND_PARAMETER : SIM_ERR_READER_HANDLE);
    history *h = observe(r, &e);
    sim_queue *q = queueOf(handle);
    for (size_t i = h->n > dataSets ? h->n - dataSets : 0; i < h->n; i++)
        sim_queue_push(q, &h->sets[i]);
    return end(m, h->n ? SIM_OK : SIM_ERR_NO_DATA);
}

int32_t nortavio_diagnostic_clearDiagnosticBuffer(int32_t handle)
{
    sim_module *m;
    sim_rec *r = begin(handle, &m);
    item e;
    if (!r)
        return end(m, SIM_ERR_READER_HANDLE);
    observe(r, &e)->n = 0;
    return end(m, SIM_OK);
}

int32_t nortavio_diagnostic_dataWithReport(int32_t handle, Native_NORTAVIO_ReaderDiagWithReport *d)
{
    sim_module *m;
    sim_rec *r = begin(handle, &m);
    item e;
    memset(d, 0, sizeof *d);
    if (!r)
        return end(m, SIM_ERR_READER_HANDLE);
    observe(r, &e);
    d->readerDiag.m_error = e.m_error;
    d->readerDiag.m_alert = e.m_alert;
    d->readerDiag.m_warning = e.m_warning;
    sectorReport(&e.m_error, ERR, d->report, sizeof d->report);
    sectorReport(&e.m_alert, ALERT, d->report, sizeof d->report);
    sectorReport(&e.m_warning, WARN, d->report, sizeof d->report);
    return end(m, SIM_OK);
}

int32_t nortavio_diagnostic_popItem(int32_t h, item *e) { return sim_queue_pop(queueOf, h, e); }
int32_t nortavio_diagnostic_queueItemCount(int32_t h, size_t *count) { return sim_queue_call(queueOf, h, SIM_Q_COUNT, count); }
int32_t nortavio_diagnostic_queueMaxItemCount(int32_t h, size_t *max) { return sim_queue_call(queueOf, h, SIM_Q_MAX, max); }
int32_t nortavio_diagnostic_setQueueMaxItemCount(int32_t h, size_t max) { return sim_queue_call(queueOf, h, SIM_Q_SET_MAX, &max); }
int32_t nortavio_diagnostic_clearQueue(int32_t h) { return sim_queue_call(queueOf, h, SIM_Q_CLEAR, NULL); }
