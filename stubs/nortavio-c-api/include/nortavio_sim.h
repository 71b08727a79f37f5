/*
 * Stand-in for the reader vendor's native library nortavio-c-api and the RFID readers behind it
 * (see README.md): the simulation model that the stand-in's modules share and that later
 * stand-ins (other tag kinds, libnortavio-funit-c-api) use. The readers and the tags in their
 * field come from the text file named by NORTAVIO_FIELD_FILE, read again when it changes. Tag
 * memory lives in a store keyed by UID for as long as the library is loaded. Call everything here
 * with sim_lock() held.
 */
#ifndef NORTAVIO_SIM_H
#define NORTAVIO_SIM_H

#include <pthread.h>
#include <stddef.h>
#include <stdint.h>
#include "nortavio_records.h"

/* ErrorCode.cs (negative library errors) and ReaderStatus.cs (positive reader statuses) */
enum {
    SIM_OK = 0, SIM_ERR_COMMAND_PARAMETER = -120, SIM_ERR_NOT_SUPPORTED = -122, SIM_ERR_NO_DATA = -124,
    SIM_ERR_BUFFER_LENGTH = -181, SIM_ERR_READER_HANDLE = -182, SIM_ERR_CREATE_TH = -183,
    SIM_ERR_POINTER = -186, SIM_ERR_INDEX = -187,
    SIM_ST_NO_TAG = 1, SIM_ST_TAG_COLLISION = 11, SIM_ST_ISO_ERROR = 149
};
/* ISO 15693 error codes kept as a tag handler's lastIsoError */
enum { SIM_ISO_NOT_SUPPORTED = 0x01, SIM_ISO_BLOCK_NOT_AVAILABLE = 0x10, SIM_ISO_ALREADY_LOCKED = 0x11,
       SIM_ISO_LOCKED = 0x12 };

enum { SIM_CONN_NONE = 0, SIM_CONN_USB = 2, SIM_CONN_TCP = 3 };   /* Connector.Connect* */
enum { SIM_CONN_COM = 1, SIM_CONN_TLS = 4, SIM_CONN_BLE = 5, SIM_CONN_SPP = 6 };
enum { SIM_READY = 0, SIM_QUIET, SIM_SELECTED, SIM_GONE };        /* tag states; GONE: killed or mute */

typedef struct sim_kv { char *key, *val; } sim_kv;

/* One tag of the store, created from the field file when its UID first appears, then kept. */
typedef struct sim_tag {
    struct sim_tag *next;
    char kind[24];
    uint8_t uid[32];
    size_t uidLen;                  /* UID bytes as printed, most significant first */
    uint32_t thType;                /* ThBase.Type* */
    int trType;                     /* TransponderType.* */
    uint8_t dsfid, afi;
    int dsfidLocked, afiLocked, state;
    size_t blockSize, blockCount;
    uint8_t *data, *locked;         /* blockSize * blockCount bytes; one lock flag per block */
} sim_tag;

/* One line of the field file. Readers and tags get their known keys parsed; every key=value word
 * (known or not) stays in kv, so other record kinds and keys need no change to the parser. */
typedef struct sim_rec {
    char kind[24], sub[24];         /* first word; second word when it holds no '=' */
    sim_kv *kv;
    size_t nkv;
    int owner;                      /* index of the reader line above, -1 for none */
    int conn;                       /* reader: SIM_CONN_USB or SIM_CONN_TCP */
    uint32_t usbId, type;
    char host[64], serial[64];
    int port;
    sim_tag *tag;                   /* tag of a known kind with a uid, else NULL */
    int antenna, rssi, hasRssi;
} sim_rec;

extern sim_rec *sim_recs;
extern size_t sim_nrecs;

/* An item of an inventory table or queue */
typedef struct sim_item { sim_tag *tag; int antenna, rssi, hasRssi; } sim_item;

/* A ReaderModule's bounded queue of items of size bytes (buffers.c): a new item is dropped while it
 * holds max. pop and call take the lock and find the queue as of(handle), NULL: SIM_ERR_READER_HANDLE */
typedef struct sim_queue { char *v; size_t size, n, max; } sim_queue;
enum { SIM_Q_COUNT, SIM_Q_MAX, SIM_Q_SET_MAX, SIM_Q_CLEAR };
int sim_queue_push(sim_queue *q, const void *item);   /* 1, or 0 when full */
int sim_queue_pop(sim_queue *(*of)(int), int handle, void *item);   /* 1 and the first item, or 0 */
int sim_queue_call(sim_queue *(*of)(int), int handle, int op, size_t *value);   /* SIM_Q_*; OK */

/* DataBuffer, string buffer, string list and output setting list handles */
typedef struct sim_buffer { uint8_t *data; size_t size, cap; } sim_buffer;
typedef struct sim_strbuf { char *s; } sim_strbuf;
typedef struct sim_strlist { char **v; size_t n; } sim_strlist;
typedef struct sim_outlist { Native_NORTAVIO_OutputSetting *v; size_t n; } sim_outlist;
void sim_buf_set(sim_buffer *b, const void *data, size_t n);
void sim_buf_append(sim_buffer *b, const void *data, size_t n);
int sim_str_set(sim_strbuf *b, const char *s);   /* OK, or SIM_ERR_POINTER for a NULL b */
void sim_strlist_add(sim_strlist *l, const char *s);

/* A ReaderModule handle */
typedef struct sim_module {
    int handle, mode, connected, conn, port, lastError;
    uint32_t usbId;
    char host[64], lastText[256];
    int usageMode;                  /* Hm.UsageMode */
    sim_item *table;
    size_t ntable;
    sim_queue queue;                /* Hm queue of sim_item */
} sim_module;

/* A tag handler (TagHandlerSafeHandle) */
enum { SIM_TH_ADDRESSED = 1, SIM_TH_SELECTED, SIM_TH_NON_ADDRESSED };
typedef struct sim_th {
    int reader, mode, lastIsoError, trType;
    uint8_t uid[32];
    size_t uidLen, errorBlock;
    uint32_t type;
} sim_th;

void sim_lock(void);
void sim_unlock(void);
int sim_sync(void);                                    /* re-reads the field file if it changed; 1 if it did */
const char *sim_get(const sim_rec *r, const char *key);
sim_rec *sim_find_reader(int conn, uint32_t usbId, const char *host, int port);
sim_tag *sim_find_tag(const uint8_t *uid, size_t len);
int sim_tag_kind(const char *kind, uint32_t *thType, int *trType);   /* 1 if the kind is simulated */
int sim_type_tr(uint32_t thType);              /* transponder type of a simulated handler type, or -1 */
size_t sim_hex(const char *s, uint8_t *out, size_t max);             /* hex text to bytes */
void sim_hexstr(const uint8_t *b, size_t n, char *out, size_t size); /* bytes to hex text */
int sim_text(char *buf, size_t size, const char *s);                 /* copies text; OK or -181 */
const char *sim_mfr_name(int code);   /* texts.c: the maker of an IC manufacturer code (ISO/IEC 7816-6) */

const char *sim_status_text(int code);                /* ErrorCode and ReaderStatus texts */
const char *sim_transponder_name(int trType);

sim_module *sim_module_get(int handle);
sim_rec *sim_module_reader(sim_module *m);   /* the connected reader's line now, NULL when gone */
int sim_module_status(sim_module *m, int status);   /* records a call's status as lastError; NULL m allowed */
size_t sim_field_items(sim_rec *reader, sim_item **out);   /* tags in the field but not quiet; free(*out) */
sim_rec *sim_th_target(sim_th *th, int *status);  /* line of the tag a command reaches; NULL: see status */
int sim_th_done(sim_th *th, int status);          /* records status as the reader's last error */
int sim_th_iso(sim_th *th, int isoError, size_t block);   /* fails with an ISO error status */
void sim_info_section(const Native_NORTAVIO_ReaderInfo *ri, int mode, char *out, size_t size);   /* texts.c */
int sim_chip_access(sim_th *th, sim_tag *t, size_t first, size_t n, int write);   /* chip protection: OK or status */
/* ISO 14443 chip rules (th_iso14443.c), OK for other tags: a read masks what the chip hides in data,
 * a write may point *bytes at what the chip stores (lock and OTP bits add up); else a status */
int sim_iso14443_read(sim_rec *r, size_t first, size_t n, sim_buffer *data);
int sim_iso14443_write(sim_rec *r, size_t first, size_t n, const uint8_t **bytes);

/* State a reader keeps beside its line (reader_state.c): one zeroed block per serial (else connection) and part */
void *sim_reader_state(const sim_rec *r, const char *part, size_t size);
/* Connectors other than USB and TCP (com.c) */
const char *sim_connector_addr(const Native_NORTAVIO_Connector *c);   /* address of its type; NULL: unknown */
int sim_reader_at(const sim_rec *r, int conn, const char *addr, int port);   /* 1 if r answers there */
/* The reader's key memory (keys.c): SIM_KEY_MIFARE by address, the others by index (EPC: 0), 0..15.
 * Copies the key (at most 32 bytes) to out and its length to len; returns its type
 * (KeyMifareClassic.KeyType, KeyMifareDesfire.AuthenticationMode, KeyAes.AesKeyType, 0 for EPC), or -1
 * when m's reader holds none there (a key written without persistent serves only the module that wrote it). */
enum { SIM_KEY_MIFARE = 1, SIM_KEY_ISO14443, SIM_KEY_AES, SIM_KEY_EPC };
int sim_reader_key(sim_module *m, int kind, int index, uint8_t *out, size_t *len);

/* A reader discovery (usb.c, ble.c): a thread looks at the field every 100 ms, queues a record with
 * state 1 (new) or 2 (gone) for each reader that came or went, then calls the listener. Records are
 * size bytes with their int32_t state at stateAt; collect fills out with those of the readers in
 * range (room for every line), same tells two of one reader. These functions take the lock. */
typedef struct sim_disc {
    size_t size, stateAt;
    size_t (*collect)(void *out);
    int (*same)(const void *a, const void *b);
    pthread_t thread;
    int running;
    unsigned gen;                   /* counts the starts; a thread of an earlier one ends */
    nortavio_listener_cb cb;
    void *any;
    char *queue, *known;
    size_t nqueue, nknown;
} sim_disc;
int sim_disc_start(sim_disc *d, nortavio_listener_cb cb, void *any);
int sim_disc_stop(sim_disc *d);
size_t sim_disc_count(sim_disc *d);
int sim_disc_pop(sim_disc *d, void *info);   /* OK, or SIM_ERR_NO_DATA with info zeroed */

#endif
