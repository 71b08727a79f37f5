/*
 * Stand-in for the reader vendor's nortavio-c-api (see README.md): reads the field file
 * named by NORTAVIO_FIELD_FILE into records, again whenever its path, size or times change, and
 * keeps the tag store, where a tag's memory, AFI, DSFID and locks survive reloads.
 */
#define _GNU_SOURCE
#include "nortavio_sim.h"
#include <pthread.h>
#include <stdio.h>
#include <stdlib.h>
#include <string.h>
#include <sys/stat.h>

sim_rec *sim_recs;
size_t sim_nrecs;
static sim_tag *store;
static pthread_mutex_t mutex = PTHREAD_RECURSIVE_MUTEX_INITIALIZER_NP;
static char curPath[4096];
static struct stat curStat;

/* Tag kinds the stand-in simulates: tag handler type (and the mask of the types of its chips) and
 * transponder type */
static const struct { const char *kind; uint32_t thType, mask; int trType; } kinds[] = {
    { "iso15693", 0xE0000000u, 0xFF000000u, 3 },
    { "epc", 10, 0xFFFFFFFFu, 132 },
    /* ISO 14443: chips with transponder types of their own, then types 32..63 and 16..31 */
    { "innovatron", 21, ~0u, 16 }, { "jewel", 31, ~0u, 8 }, { "sr176", 32, ~0u, 10 }, { "srixx", 33, ~0u, 11 },
    { "askctx", 47, ~0u, 17 }, { "iso14443a", 40, ~31u, 4 }, { "iso14443a", 20, ~15u, 4 }, { "iso14443b", 50, ~0u, 5 },
};

void sim_lock(void) { pthread_mutex_lock(&mutex); }
void sim_unlock(void) { pthread_mutex_unlock(&mutex); }

int sim_tag_kind(const char *kind, uint32_t *thType, int *trType)
{
    for (size_t i = 0; i < sizeof kinds / sizeof kinds[0]; i++)
        if (!strcmp(kinds[i].kind, kind)) {
            *thType = kinds[i].thType;
            *trType = kinds[i].trType;
            return 1;
        }
    return 0;
}

int sim_type_tr(uint32_t thType)
{
    for (size_t i = 0; i < sizeof kinds / sizeof kinds[0]; i++)
        if ((thType & kinds[i].mask) == (kinds[i].thType & kinds[i].mask))
            return kinds[i].trType;
    return -1;
}

size_t sim_hex(const char *s, uint8_t *out, size_t max)
{
    size_t n = 0;
    if (s[0] == '0' && (s[1] == 'x' || s[1] == 'X'))
        s += 2;
    for (; s[0] && s[1] && n < max; s += 2) {
        unsigned v;
        if (sscanf(s, "%2x", &v) != 1)
            break;
        out[n++] = (uint8_t)v;
    }
    return n;
}

void sim_hexstr(const uint8_t *b, size_t n, char *out, size_t size)
{
    size_t i = 0;
    for (; i < n && 2 * i + 2 < size; i++)
        sprintf(out + 2 * i, "%02X", b[i]);
    if (size)
        out[2 * i] = 0;
}

int sim_text(char *buf, size_t size, const char *s)
{
    if (!buf || !size)
        return SIM_ERR_POINTER;
    snprintf(buf, size, "%s", s);
    return strlen(s) < size ? SIM_OK : SIM_ERR_BUFFER_LENGTH;
}

const char *sim_get(const sim_rec *r, const char *key)
{
    for (size_t i = 0; i < r->nkv; i++)
        if (!strcmp(r->kv[i].key, key))
            return r->kv[i].val;
    return NULL;
}

static unsigned long num(const char *s, int hex)
{
    if (!s)
        return 0;
    return strtoul(s, NULL, hex || !strncmp(s, "0x", 2) || !strncmp(s, "0X", 2) ? 16 : 10);
}

sim_tag *sim_find_tag(const uint8_t *uid, size_t len)
{
    for (sim_tag *t = store; t; t = t->next)
        if (t->uidLen == len && !memcmp(t->uid, uid, len))
            return t;
    return NULL;
}

/* The store entry of a tag line: found by UID, or made from the line the first time. */
static sim_tag *storeTag(sim_rec *r)
{
    uint8_t uid[32];
    uint32_t thType;
    int trType;
    const char *u = sim_get(r, "uid") ? sim_get(r, "uid") : sim_get(r, "epc");
    size_t len = u ? sim_hex(u, uid, sizeof uid) : 0;
    if (!len || !sim_tag_kind(r->sub, &thType, &trType))
        return NULL;
    sim_tag *t = sim_find_tag(uid, len);
    if (t)
        return t;
    t = calloc(1, sizeof *t);
    snprintf(t->kind, sizeof t->kind, "%s", r->sub);
    memcpy(t->uid, uid, len);
    t->uidLen = len;
    t->thType = sim_get(r, "type") ? (uint32_t)num(sim_get(r, "type"), 1) : thType;
    t->trType = trType;
    t->dsfid = (uint8_t)num(sim_get(r, "dsfid"), 1);
    t->afi = (uint8_t)num(sim_get(r, "afi"), 1);
    t->blockSize = sim_get(r, "blocksize") ? num(sim_get(r, "blocksize"), 0) : 4;
    t->blockCount = sim_get(r, "blocks") ? num(sim_get(r, "blocks"), 0) : 8;
    t->data = calloc(t->blockSize * t->blockCount + 1, 1);
    t->locked = calloc(t->blockCount + 1, 1);
    if (sim_get(r, "data"))
        sim_hex(sim_get(r, "data"), t->data, t->blockSize * t->blockCount);
    t->next = store;
    store = t;
    return t;
}

static void freeRecs(void)
{
    for (size_t i = 0; i < sim_nrecs; i++) {
        for (size_t k = 0; k < sim_recs[i].nkv; k++) {
            free(sim_recs[i].kv[k].key);
            free(sim_recs[i].kv[k].val);
        }
        free(sim_recs[i].kv);
    }
    free(sim_recs);
    sim_recs = NULL;
    sim_nrecs = 0;
}

static void parseLine(char *line, int *reader)
{
    char *save, *w = strtok_r(line, " \t\r\n", &save);
    if (!w)
        return;
    sim_recs = realloc(sim_recs, (sim_nrecs + 1) * sizeof *sim_recs);
    sim_rec *r = memset(&sim_recs[sim_nrecs], 0, sizeof *r);
    snprintf(r->kind, sizeof r->kind, "%s", w);
    while ((w = strtok_r(NULL, " \t\r\n", &save))) {
        char *eq = strchr(w, '=');
        if (!eq && !r->nkv && !r->sub[0]) {
            snprintf(r->sub, sizeof r->sub, "%s", w);
            continue;
        }
        r->kv = realloc(r->kv, (r->nkv + 1) * sizeof *r->kv);
        r->kv[r->nkv].key = strndup(w, eq ? (size_t)(eq - w) : strlen(w));
        r->kv[r->nkv++].val = strdup(eq ? eq + 1 : "");
    }
    if (!strcmp(r->kind, "reader")) {
        const char *v;
        *reader = (int)sim_nrecs;
        r->owner = -1;
        if ((v = sim_get(r, "usb"))) {
            r->conn = SIM_CONN_USB;
            r->usbId = (uint32_t)num(v, 1);
        } else if ((v = sim_get(r, "tcp")) && strrchr(v, ':')) {
            r->conn = SIM_CONN_TCP;
            snprintf(r->host, sizeof r->host, "%.*s", (int)(strrchr(v, ':') - v), v);
            r->port = atoi(strrchr(v, ':') + 1);
        }
        r->type = (uint32_t)num(sim_get(r, "type"), 0);
        snprintf(r->serial, sizeof r->serial, "%s", sim_get(r, "serial") ? sim_get(r, "serial") : "");
    } else {
        r->owner = *reader;
        if (!strcmp(r->kind, "tag")) {
            r->tag = storeTag(r);
            r->antenna = sim_get(r, "antenna") ? atoi(sim_get(r, "antenna")) : 1;
            r->hasRssi = sim_get(r, "rssi") != NULL;
            r->rssi = r->hasRssi ? atoi(sim_get(r, "rssi")) : 0;
        }
    }
    sim_nrecs++;
}

int sim_sync(void)
{
    const char *path = getenv("NORTAVIO_FIELD_FILE");
    struct stat st;
    memset(&st, 0, sizeof st);
    if (!path || stat(path, &st))
        path = "";
    if (!strcmp(path, curPath) && st.st_ino == curStat.st_ino && st.st_size == curStat.st_size &&
        st.st_mtim.tv_sec == curStat.st_mtim.tv_sec && st.st_mtim.tv_nsec == curStat.st_mtim.tv_nsec &&
        st.st_ctim.tv_sec == curStat.st_ctim.tv_sec && st.st_ctim.tv_nsec == curStat.st_ctim.tv_nsec)
        return 0;
    snprintf(curPath, sizeof curPath, "%s", path);
    curStat = st;
    freeRecs();
    FILE *f = path[0] ? fopen(path, "r") : NULL;
    char line[65536];
    int reader = -1;
    while (f && fgets(line, sizeof line, f)) {
        char *hash = strchr(line, '#');
        if (hash)
            *hash = 0;
        parseLine(line, &reader);
    }
    if (f)
        fclose(f);
    /* a tag that left every field lost its power: it is back in the ready state */
    for (sim_tag *t = store; t; t = t->next) {
        size_t i = 0;
        while (i < sim_nrecs && sim_recs[i].tag != t)
            i++;
        if (i == sim_nrecs && t->state != SIM_GONE)
            t->state = SIM_READY;
    }
    return 1;
}

sim_rec *sim_find_reader(int conn, uint32_t usbId, const char *host, int port)
{
    for (size_t i = 0; i < sim_nrecs; i++) {
        sim_rec *r = &sim_recs[i];
        if (conn != SIM_CONN_USB && conn != SIM_CONN_TCP && !strcmp(r->kind, "reader") && sim_reader_at(r, conn, host, port))
            return r;
        if (strcmp(r->kind, "reader") || r->conn != conn)
            continue;
        if (conn == SIM_CONN_USB ? r->usbId == usbId : (!strcmp(r->host, host) && r->port == port))
            return r;
    }
    return NULL;
}
