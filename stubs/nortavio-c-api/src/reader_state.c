/*
 * Stand-in for the reader vendor's nortavio-c-api (see README.md): the state a simulated reader
 * keeps beside its line of the field file (users, key memory, files, diagnostic buffer), one
 * zeroed block per reader serial number and part, kept while the library is loaded.
 */
#include "nortavio_sim.h"
#include <stddef.h>
#include <stdlib.h>
#include <string.h>

typedef struct rstate {
    struct rstate *next;
    char serial[64], part[16];
    max_align_t data[];
} rstate;

static rstate *states;

void *sim_reader_state(const sim_rec *r, const char *part, size_t size)
{
    rstate *s = states;
    while (s && (strcmp(s->serial, r->serial) || strcmp(s->part, part)))
        s = s->next;
    if (!s) {
        s = calloc(1, sizeof *s + size);
        strcpy(s->serial, r->serial);
        strncpy(s->part, part, sizeof s->part - 1);
        s->next = states;
        states = s;
    }
    return s->data;
}
