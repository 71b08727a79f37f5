/*
 * Stand-in for the reader vendor's nortavio-c-api (see README.md): what its files for the ISO 15693
 * chips and the EPC tags share: keys and passwords from the field file, and the ISO/IEC 29167-10 tag
 * authentication, where the tag compares the reader's AES key with its own (no cryptography).
 */
#ifndef TH_TAGS_H
#define TH_TAGS_H

#include "nortavio_sim.h"

enum { SIM_ST_AUTH = 8 };   /* ReaderStatus.TagAuthentError: a wrong key or password, or none given */

typedef struct sim_key { uint8_t b[16]; size_t n; } sim_key;

sim_rec *sim_tag_rec(const sim_tag *t);                                /* a field file line of the tag */
void sim_key_load(const sim_rec *r, const char *name, size_t def, sim_key *k);   /* hex key, else def zero bytes */
int sim_key_eq(const sim_key *k, const sim_buffer *given);            /* 1 if given holds the key */
int sim_chip_afi(sim_th *th, sim_tag *t);             /* OK, or the status when the AFI is password protected */
/* TAM1 with message msg (flags, key id, 10 bytes challenge): the reader's AES key of that index must be
 * the tag's key<id>; then OK and the response block unencrypted (C_TAM1, 4 random bytes, the challenge) */
int sim_tam1(sim_th *th, const sim_rec *r, uint8_t csi, const sim_buffer *msg, sim_buffer *rsp);

#endif
