/*
 * Stand-in for the reader vendor's nortavio-c-api (see README.md): what the simulated reader's
 * other modules (config.c, clock.c, io.c, async.c, brm.c, log.c, diagnostic.c, hm.c, keys.c)
 * share. A reader's own state (configuration memory, clock, outputs, buffer) is kept by
 * sim_reader_state, a ReaderModule's (queues, notification, logging) by its handle. Call
 * everything here with sim_lock() held.
 */
#ifndef NORTAVIO_MODULES_H
#define NORTAVIO_MODULES_H

#include "nortavio_sim.h"

enum { SIM_ERR_CONFIG_PARAMETER = -113, SIM_ERR_CONFIG_MEM = -114, SIM_ERR_FILE_READ = -130,
       SIM_ERR_FILE_WRITE = -131, SIM_ERR_CORRUPTED = -184, SIM_ERR_HEX = -185,
       SIM_ST_LOGIN_REQUEST = 19, SIM_ST_LOGIN_ERROR = 20, SIM_ST_NO_DATA = 146 };
enum { EV_TAG = 1, EV_INPUT = 2, EV_BRM = 3 };   /* EventType.cs */
enum { MOD_QUEUE_MAX = 1000 };

/* The first member of a ReaderModule's state record: the records of one kind form a list; q is the
 * module's queue of items of item bytes (MOD_QUEUE_MAX of them) */
typedef struct mod_node { struct mod_node *next; int handle; sim_queue q; } mod_node;
void *mod_module_state(mod_node **list, int handle, size_t size, size_t item);   /* zeroed when new */
sim_rec *mod_reader(int handle, sim_module **m);   /* re-reads the field; the connected reader or NULL */
int mod_done(sim_module *m, int status, const char *what);   /* last error, and a log line */
void mod_log(int handle, const char *text);

void mod_clock_now(sim_rec *reader, Native_NORTAVIO_DateTime *dt);   /* the reader's local time */
int mod_cfg_value(sim_rec *reader, const char *param, uint32_t *value);   /* RAM copy; 0 or error */
uint32_t mod_inputs(sim_rec *reader, int *has);
void mod_io_poll(sim_module *m, sim_rec *reader);   /* queues an input event on a change */
void mod_brm_poll(sim_module *m, sim_rec *reader);   /* records arrivals and sends them */
void mod_async_event(int handle, int type, int state);   /* queued while notification runs */
void mod_async_stop(int handle);   /* stops the module's notification; takes the lock */

#endif
