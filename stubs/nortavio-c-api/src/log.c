/*
 * Stand-in for the reader vendor's nortavio-c-api (see README.md): application logging (Log) of a
 * ReaderModule, and the state lookup shared by the other modules. While logging runs, each
 * appended message and the outcome of every module call are written, with the host time, to the
 * log queue and/or appended to the log file.
 */
#include "modules.h"
#include <stdio.h>
#include <stdlib.h>
#include <string.h>
#include <time.h>

typedef struct logState {
    mod_node n;
    int on;
    Native_NORTAVIO_AppLoggingParam p;   /* the queue holds strdup'ed lines */
} logState;

static mod_node *logs;

void *mod_module_state(mod_node **list, int handle, size_t size, size_t item)
{
    mod_node *s = *list;
    while (s && s->handle != handle)
        s = s->next;
    if (!s) {
        s = calloc(1, size);
        s->handle = handle;
        s->q = (sim_queue){ NULL, item, 0, MOD_QUEUE_MAX };
        s->next = *list;
        *list = s;
    }
    return s;
}

sim_rec *mod_reader(int handle, sim_module **m)
{
    sim_sync();
    *m = sim_module_get(handle);
    return sim_module_reader(*m);
}

int mod_done(sim_module *m, int status, const char *what)
{
    char t[256];
    sim_module_status(m, status);
    snprintf(t, sizeof t, "%s: %s", what, sim_status_text(status));
    if (m)
        mod_log(m->handle, t);
    return status;
}

static logState *state(int handle)
{
    return mod_module_state(&logs, handle, sizeof(logState), sizeof(char *));
}

static sim_queue *queueOf(int handle) { return sim_module_get(handle) ? &state(handle)->n.q : NULL; }

void mod_log(int handle, const char *text)
{
    logState *s = state(handle);
    char line[1300], stamp[32];
    struct timespec ts;
    struct tm tm;
    if (!s->on)
        return;
    clock_gettime(CLOCK_REALTIME, &ts);
    localtime_r(&ts.tv_sec, &tm);
    strftime(stamp, sizeof stamp, "%Y-%m-%d %H:%M:%S", &tm);
    snprintf(line, sizeof line, "%s.%03ld %.1024s", stamp, ts.tv_nsec / 1000000, text);
    if (s->p.m_logToQueue && s->n.q.n < s->n.q.max)
        sim_queue_push(&s->n.q, &(char *){ strdup(line) });
    FILE *f = s->p.m_logToFile[0] ? fopen(s->p.m_logToFile, "a") : NULL;
    if (f) {
        fprintf(f, "%s\n", line);
        fclose(f);
    }
}

/* Runs body with s, the log state of a ReaderModule handle, and records the status as the
 * module's last error; -182 for an unknown handle */
#define WITH_LOG(handle, body)                              \
    sim_lock();                                             \
    int st = SIM_ERR_READER_HANDLE;                         \
    if (sim_module_get(handle)) {                           \
        logState *s = state(handle);                        \
        st = SIM_OK;                                        \
        body;                                               \
    }                                                       \
    sim_module_status(sim_module_get(handle), st);          \
    sim_unlock();                                           \
    return st;

int32_t nortavio_log_startLogging(int32_t handle, const Native_NORTAVIO_AppLoggingParam *p)
{
    WITH_LOG(handle, {
        if (p->m_logToUdpAddr[0] || p->m_logToAndroidLogCat)
            st = SIM_ERR_NOT_SUPPORTED;
        else {
            s->p = *p;
            s->on = 1;
        }
    })
}

int32_t nortavio_log_stopLogging(int32_t handle) { WITH_LOG(handle, s->on = 0) }

int32_t nortavio_log_appendLogMessage(int32_t handle, const char *message)
{
    WITH_LOG(handle, mod_log(handle, message ? message : ""); (void)s)
}

int32_t nortavio_log_popItem(int32_t handle, void **item)
{
    *item = NULL;
    return sim_queue_pop(queueOf, handle, item);
}

int32_t nortavio_log_popItemGetText(void *item, void **message)
{
    *message = item;
    return item ? SIM_OK : SIM_ERR_POINTER;
}

void nortavio_log_popItemFree(void *item) { free(item); }

int32_t nortavio_log_clearQueue(int32_t handle)
{
    WITH_LOG(handle, {
        while (s->n.q.n)
            free(((char **)s->n.q.v)[--s->n.q.n]);
    })
}

int32_t nortavio_log_queueItemCount(int32_t handle, size_t *count) { WITH_LOG(handle, *count = s->n.q.n) }
int32_t nortavio_log_queueMaxItemCount(int32_t handle, size_t *max) { WITH_LOG(handle, *max = s->n.q.max) }
int32_t nortavio_log_setQueueMaxItemCount(int32_t handle, size_t max) { WITH_LOG(handle, s->n.q.max = max) }
