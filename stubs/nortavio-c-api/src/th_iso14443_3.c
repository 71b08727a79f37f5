/*
 * Stand-in for the reader vendor's nortavio-c-api (see README.md): the ISO 14443-3 chips' own
 * commands on the simulated tags: MIFARE Classic authentication (keys of the sector trailers, given
 * or from the reader's key memory) and value commands, MIFARE Plus SL1/SL2 AES authentication and
 * multi-block access, Ultralight (C) authentication and version, my-d authentication, my-d move
 * blocks, password and counter, and the ASK CTx codes.
 */
#include "th_iso14443.h"
#include <string.h>

/* Crypto1 authentication of the sector of block with key A (0) or B (1) of its trailer */
static int crypto1(c14 *c, size_t block, uint8_t keyType, const uint8_t *key, size_t len)
{
    sim_tag *t = c->tag;
    size_t tb = block < 128 ? block | 3 : block | 15;
    c->auth = 0;
    if (keyType > 1)
        return SIM_ERR_COMMAND_PARAMETER;
    if (tb >= t->blockCount || t->blockSize != 16)
        return SIM_ST_TAG_ADDR;
    if (len != 6 || memcmp(t->data + tb * 16 + (keyType ? 10 : 0), key, 6))
        return SIM_ST_TAG_AUTH;
    c->auth = (block < 128 ? (int)(block / 4) : 32 + (int)((block - 128) / 16)) + 1;
    c->key = keyType;
    c->hasReg = 0;
    return SIM_OK;
}

/* A MIFARE Plus in SL2 takes Crypto1 only after AES, one in SL3 not at all */
static int classicAuth(sim_th *th, size_t block, uint8_t keyType, const uint8_t *key, size_t len)
{
    int st;
    c14 *c = c14_begin(th, &st);
    if (c)
        st = c->tag->thType == 46 || c->tag->thType >= 53 ? SIM_ST_TAG_AUTH : crypto1(c, block, keyType, key, len);
    return c14_end(th, c, st);
}

int32_t nortavio_TagHandler_ThIso14443_3_NXP_MifareClassic_authenticateWithKey(sim_th *th, size_t firstDataBlock, uint8_t keyType,
                                                                               const uint8_t *key, size_t keyLen)
{
    return classicAuth(th, firstDataBlock, keyType, key, keyLen);
}

int32_t nortavio_TagHandler_ThIso14443_3_NXP_MifareClassic_authenticate(sim_th *th, size_t firstDataBlock, uint8_t keyType, size_t keyAddress)
{
    uint8_t key[32];
    sim_lock();
    size_t len = c14_readerKey(th, SIM_KEY_MIFARE, (int)keyAddress, key);
    sim_unlock();
    return classicAuth(th, firstDataBlock, keyType, key, len);
}

/* command 0xC1 increments, 0xC0 decrements, 0xC2 restores the source; the result goes to the destination */
int32_t nortavio_TagHandler_ThIso14443_3_NXP_MifareClassic_valueCommand(sim_th *th, uint8_t command, size_t src, uint32_t value, size_t dst)
{
    int st;
    c14 *c = c14_begin(th, &st);
    if (c)
        st = command < 0xC0 || command > 0xC2 ? SIM_ERR_COMMAND_PARAMETER : c14_value(c, command, src, value);
    if (c && !st)
        st = c14_transfer(c, dst);
    return c14_end(th, c, st);
}

int32_t nortavio_TagHandler_ThIso14443_3_NXP_MifarePlus_lastErrorSource(sim_th *th)
{
    int st;
    c14 *c = c14_begin(th, &st);
    int e = c ? c->errSource : st;
    sim_unlock();
    return e;
}

/* AES authentication with the reader's ISO 14443 key: every AES key of the card is the tag's aeskey */
static int aes(sim_th *th, c14 *c, int readerKeyIndex)
{
    uint8_t key[32];
    return c14_readerKey(th, SIM_KEY_ISO14443, readerKeyIndex, key) == 16 && !memcmp(key, c->aes, 16) ? SIM_OK : SIM_ST_TAG_AUTH;
}

int32_t nortavio_TagHandler_ThIso14443_3_NXP_MifarePlusSL1_aesAuthenticate(sim_th *th, uint8_t readerKeyIndex)
{
    int st;
    c14 *c = c14_begin(th, &st);
    if (c && !(st = aes(th, c, readerKeyIndex)))
        c->aesKey = 0x9004;
    return c14_end(th, c, st);
}

int32_t nortavio_TagHandler_ThIso14443_3_NXP_MifarePlusSL2_aesAndCrypto1Authenticate(sim_th *th, size_t dbAddr, uint8_t keyType, uint8_t keyNo,
                                                                                    uint8_t readerKeyIndex)
{
    uint8_t key[32];
    int st;
    c14 *c = c14_begin(th, &st);
    if (c && (st = aes(th, c, readerKeyIndex)))
        c->auth = 0;
    else if (c)
        st = crypto1(c, dbAddr, keyType, key, c14_readerKey(th, SIM_KEY_MIFARE, keyNo, key));
    return c14_end(th, c, st);
}

int32_t nortavio_TagHandler_ThIso14443_3_NXP_MifarePlusSL2_multiBlockRead(sim_th *th, size_t first, size_t n, sim_buffer *out)
{
    return c14_readCommand(th, first, n, out);
}

int32_t nortavio_TagHandler_ThIso14443_3_NXP_MifarePlusSL2_multiBlockWrite(sim_th *th, size_t first, size_t n, sim_buffer *in)
{
    int st;
    c14 *c = c14_begin(th, &st);
    if (c)
        st = in->size < n * c->tag->blockSize ? SIM_ERR_COMMAND_PARAMETER : c14_write(c, first, n, in->data);
    return c14_end(th, c, st);
}

/* Ultralight C: the 3DES key is pages 2C-2F; other Ultralights do not know the command */
int32_t nortavio_TagHandler_ThIso14443_3_NXP_MifareUltralight_authenticate(sim_th *th, uint8_t readerKeyIndex)
{
    uint8_t key[32];
    int st;
    c14 *c = c14_begin(th, &st);
    if (c && (c->tag->blockCount < 48 || c->tag->blockSize != 4))
        st = SIM_ST_ISO14443;
    else if (c) {
        c->keyAuth = c14_readerKey(th, SIM_KEY_ISO14443, readerKeyIndex, key) == 16 && !memcmp(key, c->tag->data + 0x2C * 4, 16);
        st = c->keyAuth ? SIM_OK : SIM_ST_TAG_AUTH;
    }
    return c14_end(th, c, st);
}

int32_t nortavio_TagHandler_ThIso14443_3_NXP_MifareUltralight_getVersion(sim_th *th, sim_buffer *out)
{
    int st;
    c14 *c = c14_begin(th, &st);
    if (c && !c->versionLen)
        st = SIM_ST_ISO14443;
    else if (c)
        sim_buf_set(out, c->version, c->versionLen);
    return c14_end(th, c, st);
}

/* my-d: the 8-byte key at keyTagAddress against the reader's ISO 14443 key keyAddressSam; every try
 * counts down the 16-bit counter (first two bytes of its block, high byte first), none when it is 0 */
int32_t nortavio_TagHandler_ThIso14443_3_Infineon_Myd_authentication(sim_th *th, size_t keyTagAddress, size_t counterAddress,
                                                                     int32_t entireCard, size_t keyAddressSam)
{
    uint8_t key[32];
    int st;
    (void)entireCard;
    c14 *c = c14_begin(th, &st);
    sim_tag *t = c ? c->tag : NULL;
    if (t && (keyTagAddress * t->blockSize + 8 > t->blockSize * t->blockCount || counterAddress >= t->blockCount || t->blockSize < 2))
        st = SIM_ST_TAG_ADDR;
    else if (t) {
        uint8_t *n = t->data + counterAddress * t->blockSize;
        unsigned left = n[0] << 8 | n[1];
        c->keyAuth = 0;
        if (left) {
            n[0] = (uint8_t)((left - 1) >> 8);
            n[1] = (uint8_t)(left - 1);
            c->keyAuth = c14_readerKey(th, SIM_KEY_ISO14443, (int)keyAddressSam, key) == 8 &&
                         !memcmp(key, t->data + keyTagAddress * t->blockSize, 8);
        }
        st = c->keyAuth ? SIM_OK : SIM_ST_TAG_AUTH;
    }
    return c14_end(th, c, st);
}

/* my-d move: blocks of 4 bytes */
static int mydWrite(sim_th *th, size_t address, size_t n, size_t size, const sim_buffer *in)
{
    int st;
    c14 *c = c14_begin(th, &st);
    if (c)
        st = in->size != size || c->tag->blockSize != 4 ? SIM_ERR_COMMAND_PARAMETER : c14_write(c, address, n, in->data);
    return c14_end(th, c, st);
}

int32_t nortavio_TagHandler_ThIso14443_3_Infineon_MydMove_read4Blocks(sim_th *th, size_t address, sim_buffer *data) { return c14_readCommand(th, address, 4, data); }
int32_t nortavio_TagHandler_ThIso14443_3_Infineon_MydMove_read2Blocks(sim_th *th, size_t address, sim_buffer *data) { return c14_readCommand(th, address, 2, data); }
int32_t nortavio_TagHandler_ThIso14443_3_Infineon_MydMove_write1Block(sim_th *th, size_t address, sim_buffer *data) { return mydWrite(th, address, 1, 4, data); }
int32_t nortavio_TagHandler_ThIso14443_3_Infineon_MydMove_write2Blocks(sim_th *th, size_t address, sim_buffer *data) { return mydWrite(th, address, 2, 8, data); }
/* sends 16 bytes, of which the block takes the first 4 */
int32_t nortavio_TagHandler_ThIso14443_3_Infineon_MydMove_compatibilityWriteCmd(sim_th *th, size_t address, sim_buffer *data) { return mydWrite(th, address, 1, 16, data); }

/* setPassword needs access when a password is set, and then asks for access again */
static int password(sim_th *th, const sim_buffer *pwd, int set)
{
    int st;
    c14 *c = c14_begin(th, &st);
    if (c && pwd->size != 4)
        st = SIM_ERR_COMMAND_PARAMETER;
    else if (c && c->hasPwd && (set ? !c->access : memcmp(pwd->data, c->pwd, 4) != 0))
        st = SIM_ST_TAG_AUTH;
    if (c)
        c->access = !st && !set;
    if (c && !st && set) {
        memcpy(c->pwd, pwd->data, 4);
        c->hasPwd = 1;
    }
    return c14_end(th, c, st);
}

int32_t nortavio_TagHandler_ThIso14443_3_Infineon_MydMove_setPassword(sim_th *th, sim_buffer *pwd) { return password(th, pwd, 1); }
int32_t nortavio_TagHandler_ThIso14443_3_Infineon_MydMove_access(sim_th *th, sim_buffer *pwd) { return password(th, pwd, 0); }

int32_t nortavio_TagHandler_ThIso14443_3_Infineon_MydMove_decrement(sim_th *th, size_t *counter)
{
    int st;
    c14 *c = c14_begin(th, &st);
    if (c && c->hasPwd && !c->access)
        st = SIM_ST_TAG_AUTH;
    else if (c && !c->counter)
        st = SIM_ST_TAG_WRITE;
    else if (c)
        c->counter--;
    *counter = c ? c->counter : 0;
    return c14_end(th, c, st);
}

/* ASK CTx: product, fab, app and embedder code are memory bytes 0-3 */
static int ctxCode(sim_th *th, int i, uint8_t *code)
{
    int st;
    c14 *c = c14_begin(th, &st);
    if (c && c->tag->blockSize * c->tag->blockCount < 4)
        st = SIM_ST_TAG_ADDR;
    else if (c)
        *code = c->tag->data[i];
    return c14_end(th, c, st);
}

int32_t nortavio_TagHandler_ThIso14443_3_ASK_CTx_productCode(sim_th *th, uint8_t *code) { return ctxCode(th, 0, code); }
int32_t nortavio_TagHandler_ThIso14443_3_ASK_CTx_fabCode(sim_th *th, uint8_t *code) { return ctxCode(th, 1, code); }
int32_t nortavio_TagHandler_ThIso14443_3_ASK_CTx_appCode(sim_th *th, uint8_t *code) { return ctxCode(th, 2, code); }
int32_t nortavio_TagHandler_ThIso14443_3_ASK_CTx_embedderCode(sim_th *th, uint8_t *code) { return ctxCode(th, 3, code); }
