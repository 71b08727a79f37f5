/*
 * Stand-in for the reader vendor's native library nortavio-funit-c-api (see README.md), simulating
 * the function units (multiplexers, antennas, tuners, splitters) on the RF channels of a reader of
 * the nortavio-c-api stand-in and the peripheral devices on its bus, as the field file describes
 * them. The model the stand-in's files share; call it with sim_lock() held.
 */
#ifndef NORTAVIO_FUNIT_SIM_H
#define NORTAVIO_FUNIT_SIM_H

#include "nortavio_sim.h"
#include "nortavio_funit_records.h"

/* FunitErrorCode.cs; ReaderStatus.ExtDeviceErr; the statuses a unit or device answers with */
enum {
    FU_COMMAND_PARAMETER = -301, FU_PAYLOAD_LENGTH = -302, FU_INVALID_PARENT_TYPE = -310,
    FU_INVALID_PARENT_CHANNEL = -311, FU_CHANNEL_OCCUPIED = -312, FU_INVALID_UNIT_ADDRESS = -313,
    FU_UNEXPECTED_UNIT_TYPE = -314, FU_ST_EXT_DEVICE = 32
};
enum { FU_UNIT_OK = 0, FU_UNIT_NO_ANSWER, FU_UNIT_PARAMETER, FU_UNIT_TUNING_FAILED };

/* A unit of an extension module's tree: on a reader channel (no parent) or a parent's output */
typedef struct fu_node { struct fu_node *parent; int kind; size_t channel, tuner; } fu_node;
/* A peripheral device found by createAllDevices */
typedef struct fu_pdev { int kind; Native_NORTAVIO_FunctionUnit_PdeviceAddress addr; } fu_pdev;

typedef struct fu_module {
    int handle, reader, lastError, lastReaderStatus, lastUnitStatus;
    fu_node **nodes, *selected;
    size_t nnodes;
    fu_pdev **pdevs;
    size_t npdevs, cursor;
    Native_NORTAVIO_FunctionUnit_PeopleCounterEventItem *queue;
    size_t nqueue, queueMax;
} fu_module;

/* The state a simulated unit or device keeps itself, per reader, position and kind, made from its
 * field-file line the first time it is reached and kept while the library is loaded. */
typedef struct fu_hw {
    struct fu_hw *next;
    char reader[96], path[64], kind[24];
    size_t current, tuner;                 /* multiplexer output switched to (0: none); tuner address */
    uint32_t dcOff;                        /* bit n: DC power off on channel/output n */
    uint32_t c1, c2, s1, s2, outputs, sOutputs;   /* tuner: capacitors, outputs, stored settings */
    int mode, sMode, intError;
    uint8_t config[4][16];                 /* multiplexer configuration pages */
    uint32_t count[4], seen[4];            /* people counter: counters; field counts seen last */
    Native_NORTAVIO_FunctionUnit_PdeviceLedOutput led;
    double ledAt;                          /* ms when the LED output was set */
} fu_hw;

typedef struct fu_list { void **v; size_t n; } fu_list;

int32_t nortavio_ReaderType_isUhfReader(uint32_t type);

fu_module *fu_get(int handle);
int fu_status(fu_module *m, int st);                       /* records st as the last error */
int fu_unit(fu_module *m, int unitStatus);                 /* a unit or device answered with an error */
sim_rec *fu_reader(fu_module *m, sim_module **rm);         /* the connected reader's line, or NULL */
fu_hw *fu_hw_get(sim_module *rm, const char *path, const char *kind, int *created);
unsigned long fu_num(const sim_rec *r, const char *key, unsigned long def);
int fu_nums(const sim_rec *r, const char *key, unsigned *v, int n);   /* "a/b/c" or "a.b.c" */
void fu_list_add(fu_list *l, void *p);
void fu_pdev_clear(fu_module *m);

#endif
