/*
 * Stand-in for the reader vendor's nortavio-c-api (see README.md): the simulated reader's clock
 * (Clock). The reader keeps UTC as an offset to the host clock, so its time runs on, and shows it
 * in its timezone: setting the clock also sets the host's timezone offset, setSystemTimezone
 * another one (a name of the table below, or UTC/GMT followed by +h, -h, +hh:mm).
 */
#include "modules.h"
#include <stdio.h>
#include <stdlib.h>
#include <string.h>
#include <time.h>

typedef struct clockState {
    int init;
    long long offsetMs;         /* reader UTC minus host UTC */
    long tzSec;                 /* reader local time minus UTC */
} clockState;

static const struct { const char *name; int hours; } zones[] = {
    { "UTC", 0 }, { "GMT", 0 }, { "WET", 0 }, { "CET", 1 }, { "MET", 1 }, { "MEZ", 1 }, { "EET", 2 },
    { "JST", 9 }, { "EST", -5 }, { "CST", -6 }, { "MST", -7 }, { "PST", -8 }, { "HST", -10 },
    { "US/Eastern", -5 }, { "US/Central", -6 }, { "US/Mountain", -7 }, { "US/Pacific", -8 },
};

static long long hostMs(void)
{
    struct timespec ts;
    clock_gettime(CLOCK_REALTIME, &ts);
    return ts.tv_sec * 1000LL + ts.tv_nsec / 1000000;
}

static long hostTz(void)
{
    time_t now = time(NULL);
    struct tm tm;
    localtime_r(&now, &tm);
    return tm.tm_gmtoff;
}

static clockState *state(sim_rec *r)
{
    clockState *c = sim_reader_state(r, "clock", sizeof *c);
    if (!c->init) {
        c->init = 1;
        c->tzSec = hostTz();
    }
    return c;
}

void mod_clock_now(sim_rec *r, Native_NORTAVIO_DateTime *dt)
{
    clockState *c = state(r);
    long long ms = hostMs() + c->offsetMs + c->tzSec * 1000LL;
    time_t s = (time_t)(ms / 1000);
    struct tm tm;
    gmtime_r(&s, &tm);
    *dt = (Native_NORTAVIO_DateTime){ tm.tm_year + 1900, tm.tm_mon + 1, tm.tm_mday, tm.tm_hour, tm.tm_min,
                                      tm.tm_sec, (int32_t)(ms % 1000) };
}

int32_t nortavio_clock_getSystemClock(int32_t handle, Native_NORTAVIO_DateTime *dt)
{
    sim_lock();
    sim_module *m;
    sim_rec *r = mod_reader(handle, &m);
    if (r)
        mod_clock_now(r, dt);
    int st = mod_done(m, r ? SIM_OK : SIM_ERR_READER_HANDLE, "getSystemClock");
    sim_unlock();
    return st;
}

/* Fields below 0 (not set) keep the reader's current value; an impossible date or time fails. */
int32_t nortavio_clock_setSystemClock(int32_t handle, const Native_NORTAVIO_DateTime *dt)
{
    sim_lock();
    sim_module *m;
    sim_rec *r = mod_reader(handle, &m);
    int st = r ? SIM_OK : SIM_ERR_READER_HANDLE;
    if (r) {
        clockState *c = state(r);
        Native_NORTAVIO_DateTime now;
        mod_clock_now(r, &now);
        int32_t *f = &now.m_year;
        const int32_t *g = &dt->m_year;
        for (int i = 0; i < 7; i++)
            if (g[i] >= 0)
                f[i] = g[i];
        struct tm tm = { .tm_year = now.m_year - 1900, .tm_mon = now.m_month - 1, .tm_mday = now.m_day,
                         .tm_hour = now.m_hour, .tm_min = now.m_minute, .tm_sec = now.m_second };
        time_t t = timegm(&tm);
        if (now.m_milliSecond > 999 || tm.tm_year != now.m_year - 1900 || tm.tm_mon != now.m_month - 1 ||
            tm.tm_mday != now.m_day || tm.tm_hour != now.m_hour || tm.tm_min != now.m_minute ||
            tm.tm_sec != now.m_second)
            st = SIM_ERR_COMMAND_PARAMETER;
        else {
            c->tzSec = hostTz();
            c->offsetMs = t * 1000LL + now.m_milliSecond - c->tzSec * 1000LL - hostMs();
        }
    }
    st = mod_done(m, st, "setSystemClock");
    sim_unlock();
    return st;
}

int32_t nortavio_clock_setSystemTimezone(int32_t handle, const char *timezone)
{
    sim_lock();
    sim_module *m;
    sim_rec *r = mod_reader(handle, &m);
    int st = !r ? SIM_ERR_READER_HANDLE : SIM_ERR_COMMAND_PARAMETER;
    long sec = 0;
    char sign;
    int h, mi = 0, n = 0;
    for (size_t i = 0; r && timezone && i < sizeof zones / sizeof zones[0]; i++)
        if (!strcmp(zones[i].name, timezone)) {
            sec = zones[i].hours * 3600L;
            st = SIM_OK;
        }
    if (st == SIM_ERR_COMMAND_PARAMETER && timezone && (!strncmp(timezone, "UTC", 3) || !strncmp(timezone, "GMT", 3)) &&
        sscanf(timezone + 3, "%c%2d%n:%2d%n", &sign, &h, &n, &mi, &n) >= 2 && !timezone[3 + n] &&
        (sign == '+' || sign == '-') && h >= 0 && h <= 14 && mi < 60) {
        sec = (sign == '-' ? -1 : 1) * (h * 3600L + mi * 60L);
        st = SIM_OK;
    }
    if (!st)
        state(r)->tzSec = sec;
    st = mod_done(m, st, "setSystemTimezone");
    sim_unlock();
    return st;
}
