/*
 * Stand-in for the reader vendor's nortavio-c-api (see README.md): what the ISO 14443 tag handler
 * files share. The chip state of a simulated ISO 14443 tag (authentication, value register, keys,
 * passwords, protocol settings) lives beside the tag store, keyed by the tag, seeded from its line.
 */
#ifndef TH_ISO14443_H
#define TH_ISO14443_H

#include "nortavio_sim.h"

typedef struct c14 {
    struct c14 *next;
    sim_tag *tag;
    int auth, key;                  /* Crypto1 or AES authenticated sector + 1 (0: none), key A 0 / B 1 */
    int aesKey;                     /* MIFARE Plus: AES key number of the session, 0: none */
    int hasReg, errSource;          /* value register loaded; MIFARE Plus error code of the last command */
    uint32_t reg;
    uint8_t regAddr;
    uint8_t aes[16], ats[32], version[16], pwd[4];
    size_t atsLen, versionLen;
    int hasPwd, access, keyAuth;    /* my-d move password and access; Ultralight C / my-d authenticated */
    unsigned counter;
    int cid, nad, cidOn, nadOn, fileId, efSelected;
} c14;

/* ReaderStatus.cs codes of tag errors */
enum { SIM_ST_TAG_DATA = 2, SIM_ST_TAG_WRITE = 3, SIM_ST_TAG_ADDR = 4, SIM_ST_TAG_READ = 6, SIM_ST_TAG_AUTH = 8,
       SIM_ST_ISO14443 = 150 };
/* MIFARE Plus card error codes kept for lastErrorSource */
enum { MFP_AUTH = 0x06, MFP_BLOCK = 0x09, MFP_NOT_ALLOWED = 0x0B, MFP_LENGTH = 0x0C };

/* Takes the lock and reaches the tag: its chip state, or NULL with *st set (a halted tag does not answer) */
c14 *c14_begin(sim_th *th, int *st);
int c14_end(sim_th *th, c14 *c, int st);        /* records the status (and c's card error code), unlocks */
int c14_read(c14 *c, size_t first, size_t n, sim_buffer *out);          /* blocks under the chip's rules */
int c14_readCommand(sim_th *th, size_t first, size_t n, sim_buffer *out);   /* c14_read as a whole command */
int c14_write(c14 *c, size_t first, size_t n, const uint8_t *data);
size_t c14_readerKey(sim_th *th, int kind, int index, uint8_t *key);   /* the reader's key (32 bytes room); length, 0: none */
int c14_perm(c14 *c, size_t block, int what);   /* Crypto1/AES sector rules: status for what on block */
enum { P_READ, P_WRITE, P_INC, P_DEC };
int c14_value(c14 *c, int op, size_t src, uint32_t value);   /* loads the value register: 0xC0 -, 0xC1 +, 0xC2 = */
int c14_transfer(c14 *c, size_t dst);
int c14_sectors(const sim_tag *t);
void c14_ats(const c14 *c, Native_NORTAVIO_TagHandler_ThIso14443_4_Iso14443_4_TransponderInfo *info);   /* from the ATS */
void c14_halt(c14 *c);

#endif
