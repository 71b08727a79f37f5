/*
 * Stand-in for the reader vendor's nortavio-c-api (see README.md): the reader's key memory, where
 * tag authentication keys are written for later tag commands (sim_reader_key), and its WLAN
 * network key. Each kind of key has 16 places (Mifare Classic: addresses 0-15, the others: indexes
 * 0-15, EPC: one). A key written without persistent lasts for the RF session of the reader module
 * that wrote it, so only that module finds it; Mifare Classic keys are never persistent.
 */
#include "modules.h"
#include <stdio.h>
#include <string.h>

enum { PLACES = 16 };

typedef struct { int used, type, owner; uint8_t key[NORTAVIO_KEY_AES_LEN]; size_t len; } place;
typedef struct {
    place mem[SIM_KEY_EPC][PLACES];
    char wpa2[64], user[NORTAVIO_STRING_LEN], password[NORTAVIO_STRING_LEN];
    int wpa2Owner;
} keys;

/* Writes a key that fits (ok) into place index of memory kind */
static int put(int32_t handle, int kind, size_t index, const uint8_t *key, size_t len, int type, int persistent, int ok)
{
    sim_lock();
    sim_module *m;
    sim_rec *r = mod_reader(handle, &m);
    int st = !r ? SIM_ERR_READER_HANDLE : index >= PLACES ? SIM_ERR_INDEX : !ok ? SIM_ERR_COMMAND_PARAMETER : SIM_OK;
    if (!st) {
        place *p = &((keys *)sim_reader_state(r, "keys", sizeof(keys)))->mem[kind - 1][index];
        *p = (place){ 1, type, persistent ? 0 : m->handle, { 0 }, len };
        memcpy(p->key, key, len);
    }
    st = sim_module_status(m, st);
    sim_unlock();
    return st;
}

int sim_reader_key(sim_module *m, int kind, int index, uint8_t *out, size_t *len)
{
    sim_rec *r = sim_module_reader(m);
    if (!r || kind < SIM_KEY_MIFARE || kind > SIM_KEY_EPC || index < 0 || index >= PLACES)
        return -1;
    place *p = &((keys *)sim_reader_state(r, "keys", sizeof(keys)))->mem[kind - 1][index];
    if (!p->used || (p->owner && p->owner != m->handle))
        return -1;
    memcpy(out, p->key, p->len);
    *len = p->len;
    return p->type;
}

int32_t nortavio_keyMng_writeTagAuthentKeyMifare(int32_t handle, const Native_NORTAVIO_KeyMifareClassic *k, uint8_t addr)
{
    return put(handle, SIM_KEY_MIFARE, addr, k->m_key, NORTAVIO_KEY_MIFARE_CLASSIC_LEN, k->m_type, 0,
               k->m_type == 0 || k->m_type == 1);
}

/* Key lengths of KeyMifareDesfire.AuthenticationMode */
static const size_t desfireLen[] = { 16, 16, 8, 8, 24, 16 };

int32_t nortavio_keyMng_writeTagAuthentKeyIso14443(int32_t handle, const Native_NORTAVIO_KeyMifareDesfire *k,
                                                   uint8_t index, int32_t persistent)
{
    int ok = k->m_authMode >= 0 && k->m_authMode <= 5 && k->m_keyLen == desfireLen[k->m_authMode];
    return put(handle, SIM_KEY_ISO14443, index, k->m_key, ok ? k->m_keyLen : 0, k->m_authMode, persistent, ok);
}

/* UCODE DNA takes AES-128 keys */
int32_t nortavio_keyMng_writeTagAuthentKeyUcodeDna(int32_t handle, const Native_NORTAVIO_KeyAes *k, uint8_t index,
                                                   int32_t persistent)
{
    int ok = k->m_type == 0 && k->m_keyLen == 16;
    return put(handle, SIM_KEY_AES, index, k->m_key, ok ? 16 : 0, k->m_type, persistent, ok);
}

int32_t nortavio_keyMng_writeTagAuthentKeyEpc(int32_t handle, const Native_NORTAVIO_KeyEpc *k, int32_t persistent)
{
    return put(handle, SIM_KEY_EPC, 0, k->m_key, NORTAVIO_KEY_EPC_LEN, 0, persistent, 1);
}

/* WPA2 key of 8 to 63 printable ASCII characters, and the PEAP user name and password */
int32_t nortavio_keyMng_writeWpa2NetworkKey(int32_t handle, const char *wpa2Key, const char *username,
                                            const char *password, nortavio_bool persistent)
{
    sim_lock();
    sim_module *m;
    sim_rec *r = mod_reader(handle, &m);
    size_t n = wpa2Key ? strlen(wpa2Key) : 0;
    int st = !r ? SIM_ERR_READER_HANDLE : n < 8 || n > 63 ? SIM_ERR_COMMAND_PARAMETER : SIM_OK;
    for (size_t i = 0; !st && i < n; i++)
        if (wpa2Key[i] < 0x20 || wpa2Key[i] > 0x7E)
            st = SIM_ERR_COMMAND_PARAMETER;
    if (!st) {
        keys *k = sim_reader_state(r, "keys", sizeof *k);
        snprintf(k->wpa2, sizeof k->wpa2, "%s", wpa2Key);
        snprintf(k->user, sizeof k->user, "%s", username ? username : "");
        snprintf(k->password, sizeof k->password, "%s", password ? password : "");
        k->wpa2Owner = persistent ? 0 : m->handle;
    }
    st = sim_module_status(m, st);
    sim_unlock();
    return st;
}
