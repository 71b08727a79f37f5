/*
 * Stand-in for the reader vendor's nortavio-c-api (see README.md): MIFARE Plus at ISO 14443-4
 * (SL1, SL2, SL3) on the simulated tags. First and following AES authentication compare the reader's
 * ISO 14443 key with the card's AES key; an authenticated sector key opens its sector under the
 * access bits of its trailer. The SL3 reads, writes and value commands in every plain, encrypted
 * and MACed form act on the tag's memory once the session allows them.
 */
#include "th_iso14443.h"
#include <string.h>

/* Key numbers: sector keys 4000 + 2 * sector (+1 for key B), card keys 9000-9004 (SL1 only these) */
static int authent(sim_th *th, size_t keyNo, const sim_buffer *pcdCap2, int readerKeyIndex, int following)
{
    uint8_t key[32];
    int st;
    c14 *c = c14_begin(th, &st);
    sim_tag *t = c ? c->tag : NULL;
    int sector = keyNo >= 0x4000 && keyNo < 0x4000 + 2 * (size_t)(t ? c14_sectors(t) : 0) && t->thType != 52;
    if (t && pcdCap2 && pcdCap2->size > 6)
        st = SIM_ERR_COMMAND_PARAMETER;
    else if (t && !sector && (keyNo < 0x9000 || keyNo > 0x9004))
        st = SIM_ST_TAG_ADDR;
    else if (t && ((following && !c->aesKey) || c14_readerKey(th, SIM_KEY_ISO14443, readerKeyIndex, key) != 16 || memcmp(key, c->aes, 16)))
        st = SIM_ST_TAG_AUTH;
    if (t) {
        c->aesKey = st ? 0 : (int)keyNo;
        c->auth = !st && sector ? (int)(keyNo - 0x4000) / 2 + 1 : 0;
        c->key = (int)(keyNo & 1);
        c->hasReg = 0;
    }
    return c14_end(th, c, st);
}

int32_t nortavio_TagHandler_ThIso14443_4_NXP_MifarePlus_firstAuthent(sim_th *th, size_t keyNo, sim_buffer *pcdCap2, uint8_t readerKeyIndex)
{
    return authent(th, keyNo, pcdCap2, readerKeyIndex, 0);
}

int32_t nortavio_TagHandler_ThIso14443_4_NXP_MifarePlus_followingAuthent(sim_th *th, size_t keyNo, uint8_t readerKeyIndex)
{
    return authent(th, keyNo, NULL, readerKeyIndex, 1);
}

int32_t nortavio_TagHandler_ThIso14443_4_NXP_MifarePlus_lastErrorSource(sim_th *th)
{
    int st;
    c14 *c = c14_begin(th, &st);
    int e = c ? c->errSource : st;
    sim_unlock();
    return e;
}

int32_t nortavio_TagHandler_ThIso14443_4_NXP_MifarePlusSL3_resetAuthentication(sim_th *th)
{
    int st;
    c14 *c = c14_begin(th, &st);
    if (c)
        c->aesKey = c->auth = c->hasReg = 0;
    return c14_end(th, c, st);
}

static int sl3Write(sim_th *th, size_t first, size_t n, const sim_buffer *in)
{
    int st;
    c14 *c = c14_begin(th, &st);
    if (c)
        st = !n || in->size != n * c->tag->blockSize ? SIM_ERR_COMMAND_PARAMETER : c14_write(c, first, n, in->data);
    return c14_end(th, c, st);
}

/* op 0xC0 decrement, 0xC1 increment, 0xC2 restore of src into the register (src SIZE_MAX: none);
 * then, unless dst is SIZE_MAX, transfer of the register to dst */
static int value(sim_th *th, int op, size_t src, size_t dst, uint32_t v)
{
    int st;
    c14 *c = c14_begin(th, &st);
    if (c && src != SIZE_MAX)
        st = c14_value(c, op, src, v);
    if (c && !st && dst != SIZE_MAX)
        st = c14_transfer(c, dst);
    return c14_end(th, c, st);
}

#define SL3(name) nortavio_TagHandler_ThIso14443_4_NXP_MifarePlusSL3_##name
#define READ(name) int32_t SL3(name)(sim_th *th, size_t first, size_t n, sim_buffer *out) { return c14_readCommand(th, first, n, out); }
#define WRITE(name) int32_t SL3(name)(sim_th *th, size_t first, size_t n, sim_buffer *in) { return sl3Write(th, first, n, in); }
READ(readEncrypted) READ(readEncryptedMaced) READ(readEncryptedUnmaced) READ(readEncryptedUnmacedRespondMaced)
READ(readPlain) READ(readPlainMaced) READ(readPlainUnmaced) READ(readPlainUnmacedRespondMaced)
WRITE(writeEncrypted) WRITE(writeEncryptedMaced) WRITE(writePlain) WRITE(writePlainMaced)

int32_t SL3(incrementEncrypted)(sim_th *th, size_t src, uint32_t v) { return value(th, 0xC1, src, SIZE_MAX, v); }
int32_t SL3(incrementEncryptedMaced)(sim_th *th, size_t src, uint32_t v) { return value(th, 0xC1, src, SIZE_MAX, v); }
int32_t SL3(decrementEncrypted)(sim_th *th, size_t src, uint32_t v) { return value(th, 0xC0, src, SIZE_MAX, v); }
int32_t SL3(decrementEncryptedMaced)(sim_th *th, size_t src, uint32_t v) { return value(th, 0xC0, src, SIZE_MAX, v); }
int32_t SL3(incrementTransferEncrypted)(sim_th *th, size_t src, size_t dst, uint32_t v) { return value(th, 0xC1, src, dst, v); }
int32_t SL3(incrementTransferEncryptedMaced)(sim_th *th, size_t src, size_t dst, uint32_t v) { return value(th, 0xC1, src, dst, v); }
int32_t SL3(decrementTransferEncrypted)(sim_th *th, size_t src, size_t dst, uint32_t v) { return value(th, 0xC0, src, dst, v); }
int32_t SL3(decrementTransferEncryptedMaced)(sim_th *th, size_t src, size_t dst, uint32_t v) { return value(th, 0xC0, src, dst, v); }
int32_t SL3(restore)(sim_th *th, size_t src) { return value(th, 0xC2, src, SIZE_MAX, 0); }
int32_t SL3(restoreMaced)(sim_th *th, size_t src) { return value(th, 0xC2, src, SIZE_MAX, 0); }
int32_t SL3(transfer)(sim_th *th, size_t dst) { return value(th, 0, SIZE_MAX, dst, 0); }
int32_t SL3(transferMaced)(sim_th *th, size_t dst) { return value(th, 0, SIZE_MAX, dst, 0); }
