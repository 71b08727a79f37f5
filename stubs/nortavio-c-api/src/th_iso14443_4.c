/*
 * Stand-in for the reader vendor's nortavio-c-api (see README.md): ISO 14443-4 (ThIso14443_4) and
 * Innovatron commands on the simulated tags. APDUs act on one transparent elementary file, the
 * tag's memory (file id from the tag line): SELECT by file id, READ BINARY and UPDATE BINARY; other
 * instructions answer 6D00. Transponder info comes from the tag's ATS; CID and NAD settings, ping,
 * deselect and the Innovatron session commands act on the tag's state.
 */
#include "th_iso14443.h"
#include <string.h>

typedef Native_NORTAVIO_TagHandler_ThIso14443_4_Iso14443_4_TransponderInfo Info;

static void apdu(c14 *c, const uint8_t *a, size_t n, sim_buffer *resp)
{
    sim_tag *t = c->tag;
    size_t size = t->blockSize * t->blockCount, off = n >= 4 ? (size_t)(a[2] & 0x7F) << 8 | a[3] : 0, lc = n > 4 ? a[4] : 0;
    unsigned sw = 0x9000;
    sim_buf_set(resp, NULL, 0);
    if (n < 4)
        sw = 0x6700;
    else if (a[0] != 0x00)
        sw = 0x6E00;
    else if (a[1] == 0xA4) {                                    /* SELECT by file id */
        unsigned fid = n >= 7 ? (unsigned)(a[5] << 8 | a[6]) : 0;
        if (a[2] != 0x00 && a[2] != 0x02)
            sw = 0x6A86;
        else if (n < 7 || lc != 2)
            sw = 0x6700;
        else if (fid == 0x3F00 && !a[2])
            c->efSelected = 0;
        else if (fid == (unsigned)c->fileId)
            c->efSelected = 1;
        else
            sw = 0x6A82;
    } else if (a[1] == 0xB0 || a[1] == 0xD6) {                  /* READ BINARY, UPDATE BINARY */
        if (!c->efSelected)
            sw = 0x6986;
        else if (a[2] & 0x80)
            sw = 0x6A86;
        else if (off >= size)
            sw = 0x6B00;
        else if (a[1] == 0xB0) {
            size_t le = n == 5 ? (lc ? lc : 256) : 0, k = le < size - off ? le : size - off;
            if (!le)
                sw = 0x6700;
            sim_buf_set(resp, t->data + off, k);
            if (k < le)
                sw = 0x6282;
        } else if (!lc || n != 5 + lc || lc > size - off)
            sw = 0x6700;
        else
            memcpy(t->data + off, a + 5, lc);
    } else
        sw = 0x6D00;
    uint8_t s[2] = { (uint8_t)(sw >> 8), (uint8_t)sw };
    sim_buf_append(resp, s, 2);
}

static int exchange(sim_th *th, const sim_buffer *req, sim_buffer *resp)
{
    int st;
    c14 *c = c14_begin(th, &st);
    if (c)
        apdu(c, req->data, req->size, resp);
    return c14_end(th, c, st);
}

int32_t nortavio_TagHandler_ThIso14443_4_apdu(sim_th *th, sim_buffer *req, sim_buffer *resp) { return exchange(th, req, resp); }
int32_t nortavio_TagHandler_ThIso14443_Innovatron_apdu(sim_th *th, sim_buffer *req, sim_buffer *resp) { return exchange(th, req, resp); }

int32_t nortavio_TagHandler_ThIso14443_4_getTransponderInfo(sim_th *th, Info *info)
{
    int st;
    c14 *c = c14_begin(th, &st);
    if (c)
        c14_ats(c, info);
    return c14_end(th, c, st);
}

/* CID (nad 0) or NAD (nad 1): set the number, enable (not when the ATS says the card lacks it), get them */
enum { SET, ENABLE, GET, ENABLED };
static int setting(sim_th *th, int nad, int op, int value, void *out)
{
    int st;
    Info i;
    c14 *c = c14_begin(th, &st);
    if (c) {
        int *num = nad ? &c->nad : &c->cid, *on = nad ? &c->nadOn : &c->cidOn;
        c14_ats(c, &i);
        if (op == SET)
            *num = value;
        else if (op == ENABLE && value && !(nad ? i.m_nadSupport : i.m_cidSupport))
            st = SIM_ERR_COMMAND_PARAMETER;
        else if (op == ENABLE)
            *on = value != 0;
        else if (op == GET)
            *(uint8_t *)out = (uint8_t)*num;
        else
            *(int32_t *)out = *on;
    }
    return c14_end(th, c, st);
}

void nortavio_TagHandler_ThIso14443_4_setCid(sim_th *th, uint8_t cid) { setting(th, 0, SET, cid, NULL); }
void nortavio_TagHandler_ThIso14443_4_setNad(sim_th *th, uint8_t nad) { setting(th, 1, SET, nad, NULL); }
int32_t nortavio_TagHandler_ThIso14443_4_enableCid(sim_th *th, int32_t enable) { return setting(th, 0, ENABLE, enable, NULL); }
int32_t nortavio_TagHandler_ThIso14443_4_enableNad(sim_th *th, int32_t enable) { return setting(th, 1, ENABLE, enable, NULL); }
int32_t nortavio_TagHandler_ThIso14443_4_cid(sim_th *th, uint8_t *cid) { return setting(th, 0, GET, 0, cid); }
int32_t nortavio_TagHandler_ThIso14443_4_nad(sim_th *th, uint8_t *nad) { return setting(th, 1, GET, 0, nad); }
int32_t nortavio_TagHandler_ThIso14443_4_isCidEnabled(sim_th *th, int32_t *yes) { return setting(th, 0, ENABLED, 0, yes); }
int32_t nortavio_TagHandler_ThIso14443_4_isNadEnabled(sim_th *th, int32_t *yes) { return setting(th, 1, ENABLED, 0, yes); }

/* ping and the Innovatron information commands answer while the tag is in session; deselect and
 * discard end the session (the tag is halted until it leaves the field) */
static int session(sim_th *th, int end)
{
    int st;
    c14 *c = c14_begin(th, &st);
    if (c && end)
        c14_halt(c);
    return c14_end(th, c, st);
}

int32_t nortavio_TagHandler_ThIso14443_4_ping(sim_th *th) { return session(th, 0); }
int32_t nortavio_TagHandler_ThIso14443_4_deselect(sim_th *th) { return session(th, 1); }
int32_t nortavio_TagHandler_ThIso14443_Innovatron_getCardInfo(sim_th *th) { return session(th, 0); }
int32_t nortavio_TagHandler_ThIso14443_Innovatron_getVerlog(sim_th *th) { return session(th, 0); }
int32_t nortavio_TagHandler_ThIso14443_Innovatron_getConfig(sim_th *th) { return session(th, 0); }
int32_t nortavio_TagHandler_ThIso14443_Innovatron_discard(sim_th *th) { return session(th, 1); }

/* the Innovatron card's answer to reset is the tag line's ats */
int32_t nortavio_TagHandler_ThIso14443_Innovatron_getAtr(sim_th *th, sim_buffer *atr)
{
    int st;
    c14 *c = c14_begin(th, &st);
    if (c)
        sim_buf_set(atr, c->ats, c->atsLen);
    return c14_end(th, c, st);
}
