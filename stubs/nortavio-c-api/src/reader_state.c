/*
 * Stand-in for the reader vendor's nortavio-c-api (see README.md): the state a simulated reader
 * keeps beside its line of the field file (users, key memory, files, diagnostic buffer), one
 * zeroed block per reader and part, kept while the library is loaded. A reader is known by its
 * serial number, or where its line gives none by its connection.
 */
#include "nortavio_sim.h"
#include <stddef.h>
#include <stdio.h>
#include <stdlib.h>
#include <string.h>

typedef struct rstate {
    struct rstate *next;
    char reader[96], part[16];
    max_align_t data[];
} rstate;

static rstate *states;

void *sim_reader_state(const sim_rec *r, const char *part, size_t size)
{
    static const char *const conns[] = { "usb", "tcp", "tls", "com", "ble", "spp" };
    char reader[96];
    snprintf(reader, sizeof reader, "%s", r->serial);
    for (size_t i = 0; !*reader && i < sizeof conns / sizeof conns[0]; i++)
        if (sim_get(r, conns[i]))
            snprintf(reader, sizeof reader, "%s=%s", conns[i], sim_get(r, conns[i]));
    rstate *s = states;
    while (s && (strcmp(s->reader, reader) || strcmp(s->part, part)))
        s = s->next;
    if (!s) {
        s = calloc(1, sizeof *s + size);
        strcpy(s->reader, reader);
        strncpy(s->part, part, sizeof s->part - 1);
        s->next = states;
        states = s;
    }
    return s->data;
}
