/*
 * Stand-in for the reader vendor's nortavio-funit-c-api (see README.md): the tree of function
 * units an extension module builds on its reader's RF channels, and the units' commands. A command
 * reaches the unit that the field file puts at the element's position ("unit <kind> path=..."
 * under the reader line) when DC power reaches it; static antennas and splitters never answer.
 */
#include "nortavio_funit_sim.h"
#include <stdio.h>
#include <stdlib.h>
#include <string.h>

enum { MUX = 1, DUAL = 2, SPLITTER = 3, DYNAMIC = 4, STATIC = 5, UHF_MUX = 10, UHF_ANT = 11 };
static const struct { const char *name, *text; int type, outputs, swType, uhf; } kinds[] = {
    { "hf-mux-single-1to8", "HF multiplexer 1:8", MUX, 8, 10, 0 },
    { "hf-mux-single-1to5", "HF multiplexer 1:5", MUX, 5, 16, 0 },
    { "hf-mux-dual-1to4", "HF multiplexer dual 1:4", DUAL, 8, 10, 0 },
    { "hf-pwr-splitter", "HF power splitter", SPLITTER, 2, -1, 0 },
    { "hf-ant-dynamic", "HF antenna with dynamic tuner", DYNAMIC, 0, 11, 0 },
    { "hf-ant-static", "HF antenna", STATIC, 0, -1, 0 },
    { "uhf-mux-single-1to8", "UHF multiplexer 1:8", UHF_MUX, 8, 12, 1 },
    { "uhf-ant-static", "UHF antenna", UHF_ANT, 0, -1, 1 },
};
#define KIND(n) kinds[(n)->kind]
enum { DEPTH = 64 };   /* units from a reader channel to the deepest one */

static fu_node *node(fu_module *m, void *p)
{
    for (size_t i = 0; m && p && i < m->nnodes; i++)
        if (m->nodes[i] == p)
            return p;
    return NULL;
}

static fu_node *childAt(fu_module *m, fu_node *parent, size_t ch)
{
    for (size_t i = 0; i < m->nnodes; i++)
        if (m->nodes[i]->parent == parent && m->nodes[i]->channel == ch)
            return m->nodes[i];
    return NULL;
}

/* The channels from the reader to n (at most DEPTH): reader channel, then the output of each unit on the way */
static size_t channels(fu_node *n, size_t *ch)
{
    size_t k = 0, i;
    for (fu_node *p = n; p; p = p->parent)
        k++;
    i = k;
    for (fu_node *p = n; p; p = p->parent)
        ch[--i] = p->channel;
    return k;
}

static void pathText(const size_t *ch, size_t k, char *out, size_t size)
{
    out[0] = 0;
    for (size_t i = 0; i < k; i++)
        snprintf(out + strlen(out), size - strlen(out), i ? ".%zu" : "%zu", ch[i]);
}

static sim_rec *unitLine(sim_rec *r, const char *path)
{
    for (size_t i = 0; i < sim_nrecs; i++)
        if (sim_recs[i].owner == r - sim_recs && !strcmp(sim_recs[i].kind, "unit") && sim_get(&sim_recs[i], "path") &&
            !strcmp(sim_get(&sim_recs[i], "path"), path))
            return &sim_recs[i];
    return NULL;
}

static int kindOf(const char *name)
{
    for (size_t i = 0; i < sizeof kinds / sizeof kinds[0]; i++)
        if (!strcmp(kinds[i].name, name))
            return (int)i;
    return -1;
}

/* The unit's own state, made from its line the first time */
static fu_hw *hwOf(sim_module *rm, const char *path, sim_rec *l)
{
    int created;
    fu_hw *h = fu_hw_get(rm, path, l->sub, &created);
    if (created) {
        unsigned c[2] = { 128, 128 };
        fu_nums(l, "ideal", c, 2);
        fu_nums(l, "cap", c, 2);
        h->c1 = h->s1 = c[0];
        h->c2 = h->s2 = c[1];
        h->tuner = fu_num(l, "tuner", 1);
        if (sim_get(l, "config"))
            sim_hex(sim_get(l, "config"), &h->config[0][0], sizeof h->config);
    }
    return h;
}

/* Talks to the unit at n: its state (and field line) when it answers, else NULL with the call's
 * status in *st */
static fu_hw *reach(fu_module *m, fu_node *n, int *st, sim_rec **line)
{
    sim_module *rm;
    sim_rec *r = fu_reader(m, &rm), *l;
    size_t ch[DEPTH], k = channels(n, ch);
    char path[256];
    int created;
    if (!r) {
        *st = SIM_ERR_READER_HANDLE;
        return NULL;
    }
    for (size_t j = 0; j < k; j++) {   /* DC power on the reader channel and each output on the way */
        pathText(ch, j, path, sizeof path);
        l = j ? unitLine(r, path) : NULL;
        fu_hw *h = !j ? fu_hw_get(rm, "", "reader", &created) : l && kindOf(l->sub) >= 0 ? hwOf(rm, path, l) : NULL;
        if (h && ch[j] < 32 && (h->dcOff >> ch[j] & 1)) {
            *st = fu_unit(m, FU_UNIT_NO_ANSWER);
            return NULL;
        }
    }
    pathText(ch, k, path, sizeof path);
    l = unitLine(r, path);
    int kind = l ? kindOf(l->sub) : -1;
    if (kind < 0 || kinds[kind].swType < 0) {
        *st = fu_unit(m, FU_UNIT_NO_ANSWER);
        return NULL;
    }
    if (kind != n->kind) {
        *st = FU_UNEXPECTED_UNIT_TYPE;
        return NULL;
    }
    fu_hw *h = hwOf(rm, path, l);
    if (line)
        *line = l;
    if (KIND(n).type == DYNAMIC && h->tuner != n->tuner) {
        *st = fu_unit(m, FU_UNIT_NO_ANSWER);
        return NULL;
    }
    *st = SIM_OK;
    return h;
}

/* Starts a call on an element of the given type; talk: the unit must answer (returns its state) */
static fu_hw *begin(int32_t h, void *e, int type, int talk, fu_module **m, fu_node **n, int *st)
{
    static fu_hw none;
    sim_lock();
    *m = fu_get(h);
    *n = node(*m, e);
    *st = !*m ? SIM_ERR_READER_HANDLE : !*n ? SIM_ERR_POINTER : KIND(*n).type != type ? FU_UNEXPECTED_UNIT_TYPE : SIM_OK;
    if (*st)
        return NULL;
    return talk ? reach(*m, *n, st, NULL) : &none;
}

static int end(fu_module *m, int st)
{
    fu_status(m, st);
    sim_unlock();
    return st;
}

static void *endPtr(fu_module *m, int st, void *p)
{
    end(m, st);
    return p;
}

static void *create(int32_t h, size_t ch, void *parent, int kind)
{
    sim_lock();
    fu_module *m = fu_get(h);
    fu_node *p = node(m, parent), *n = NULL;
    sim_module *rm;
    sim_rec *r = m ? fu_reader(m, &rm) : NULL;
    int st = SIM_OK;
    size_t depth = 1;
    for (fu_node *q = p; q; q = q->parent)
        depth++;
    if (!r)
        st = SIM_ERR_READER_HANDLE;
    else if (parent && !p)
        st = SIM_ERR_POINTER;
    else if (depth > DEPTH)
        st = FU_INVALID_PARENT_TYPE;
    else if (p ? !KIND(p).outputs || KIND(p).uhf != kinds[kind].uhf
               : (nortavio_ReaderType_isUhfReader(r->type) != 0) != kinds[kind].uhf)
        st = FU_INVALID_PARENT_TYPE;
    else if (ch < 1 || ch > (p ? (size_t)KIND(p).outputs : fu_num(r, "channels", 1)))
        st = FU_INVALID_PARENT_CHANNEL;
    else if (childAt(m, p, ch))
        st = FU_CHANNEL_OCCUPIED;
    else {
        n = calloc(1, sizeof *n);
        n->parent = p;
        n->kind = kind;
        n->channel = ch;
        n->tuner = 1;
        m->nodes = realloc(m->nodes, (m->nnodes + 1) * sizeof *m->nodes);
        m->nodes[m->nnodes++] = n;
    }
    return endPtr(m, st, n);
}

void *nortavio_FunctionUnit_Funit_createHfMuxSingle_1to8(int32_t h, size_t ch, void *p) { return create(h, ch, p, 0); }
void *nortavio_FunctionUnit_Funit_createHfMuxSingle_1to5(int32_t h, size_t ch, void *p) { return create(h, ch, p, 1); }
void *nortavio_FunctionUnit_Funit_createHfMuxDual_1to4(int32_t h, size_t ch, void *p) { return create(h, ch, p, 2); }
void *nortavio_FunctionUnit_Funit_createHfPwrSplitter(int32_t h, size_t ch, void *p) { return create(h, ch, p, 3); }
void *nortavio_FunctionUnit_Funit_createHfAntDynamic(int32_t h, size_t ch, void *p) { return create(h, ch, p, 4); }
void *nortavio_FunctionUnit_Funit_createHfAntStatic(int32_t h, size_t ch, void *p) { return create(h, ch, p, 5); }
void *nortavio_FunctionUnit_Funit_createUhfMuxSingle_1to8(int32_t h, size_t ch, void *p) { return create(h, ch, p, 6); }
void *nortavio_FunctionUnit_Funit_createUhfAntStatic(int32_t h, size_t ch, void *p) { return create(h, ch, p, 7); }

/* The units under parent (NULL: the whole tree) in tree order: by channel, each before its children */
static void treeOrder(fu_module *m, fu_node *parent, fu_list *out)
{
    size_t max = parent ? (size_t)KIND(parent).outputs : 255;
    for (size_t ch = 1; ch <= max; ch++) {
        fu_node *c = childAt(m, parent, ch);
        if (c) {
            fu_list_add(out, c);
            treeOrder(m, c, out);
        }
    }
}

static int32_t listOf(int32_t h, fu_list *list, int antennas, int firstParents)
{
    sim_lock();
    fu_module *m = fu_get(h);
    fu_list all = { 0 };
    int st = !m ? SIM_ERR_READER_HANDLE : !list ? SIM_ERR_POINTER : SIM_OK;
    if (!st) {
        treeOrder(m, NULL, &all);
        for (size_t i = 0; i < all.n; i++) {
            fu_node *n = all.v[i];
            if ((!antennas || KIND(n).outputs == 0) && (!firstParents || !n->parent))
                fu_list_add(list, n);
        }
        free(all.v);
    }
    return end(m, st);
}

int32_t nortavio_FunctionUnit_Funit_allAntennas(int32_t h, fu_list *l) { return listOf(h, l, 1, 0); }
int32_t nortavio_FunctionUnit_Funit_allFirstParents(int32_t h, fu_list *l) { return listOf(h, l, 0, 1); }

void *nortavio_FunctionUnit_Funit_firstParent(int32_t h, size_t ch)
{
    sim_lock();
    fu_module *m = fu_get(h);
    return endPtr(m, m ? SIM_OK : SIM_ERR_READER_HANDLE, m ? childAt(m, NULL, ch) : NULL);
}

int32_t nortavio_FunctionUnit_Funit_removeAllUnits(int32_t h)
{
    sim_lock();
    fu_module *m = fu_get(h);
    if (m) {
        for (size_t i = 0; i < m->nnodes; i++)
            free(m->nodes[i]);
        m->nnodes = 0;
        m->selected = NULL;
    }
    return end(m, m ? SIM_OK : SIM_ERR_READER_HANDLE);
}

int32_t nortavio_FunctionUnit_Funit_readerRfChannelCount(int32_t h)
{
    sim_lock();
    fu_module *m = fu_get(h);
    sim_module *rm;
    sim_rec *r = m ? fu_reader(m, &rm) : NULL;
    int st = r ? (int)fu_num(r, "channels", 1) : SIM_ERR_READER_HANDLE;
    end(m, st < 0 ? st : SIM_OK);
    return st;
}

int32_t nortavio_FunctionUnit_Funit_setReaderRfChannelDcPowerSupply(int32_t h, int32_t ch, int32_t on)
{
    sim_lock();
    fu_module *m = fu_get(h);
    sim_module *rm;
    sim_rec *r = m ? fu_reader(m, &rm) : NULL;
    int st = !r ? SIM_ERR_READER_HANDLE : ch < 1 || ch > 31 || (unsigned long)ch > fu_num(r, "channels", 1) ? FU_COMMAND_PARAMETER : SIM_OK;
    if (!st) {
        int created;
        fu_hw *hw = fu_hw_get(rm, "", "reader", &created);
        hw->dcOff = on ? hw->dcOff & ~(1u << ch) : hw->dcOff | 1u << ch;
    }
    return end(m, st);
}

int32_t nortavio_FunctionUnit_funit_summary(int32_t h, sim_strbuf *s)
{
    sim_lock();
    fu_module *m = fu_get(h);
    int st = !m ? SIM_ERR_READER_HANDLE : !s ? SIM_ERR_POINTER : SIM_OK;
    if (!st) {
        fu_list all = { 0 };
        size_t ch[DEPTH], k, len = 0;
        char *t = calloc(1, 1), path[256];
        treeOrder(m, NULL, &all);
        for (size_t i = 0; i < all.n; i++) {
            fu_node *n = all.v[i];
            k = channels(n, ch);
            pathText(ch, k, path, sizeof path);
            t = realloc(t, len + 2 * k + 384);
            len += sprintf(t + len, "%*s%s: %s", (int)(2 * k - 2), "", path, KIND(n).text);
            if (KIND(n).type == DYNAMIC)
                len += sprintf(t + len, ", tuner address %zu", n->tuner);
            len += sprintf(t + len, "%s\n", n == m->selected ? " (selected)" : "");
        }
        sim_str_set(s, all.n ? t : "No function units\n");
        free(t);
        free(all.v);
    }
    return end(m, st);
}

int32_t nortavio_FunctionUnit_FunitAddress_toString(const Native_NORTAVIO_FunctionUnit_FunitAddress *a, sim_strbuf *s)
{
    char t[6000];
    size_t k = a->m_channelsSize < 255 ? a->m_channelsSize : 255;
    pathText(a->m_channels, k, t, sizeof t);
    return sim_str_set(s, t);
}

int32_t nortavio_FunctionUnit_FunitElement_address(int32_t h, void *e, Native_NORTAVIO_FunctionUnit_FunitAddress *a)
{
    fu_module *m;
    fu_node *n;
    int st;
    sim_lock();
    m = fu_get(h);
    n = node(m, e);
    st = !m ? SIM_ERR_READER_HANDLE : !n ? SIM_ERR_POINTER : SIM_OK;
    if (!st) {
        char *d = a->m_description;
        size_t size = sizeof a->m_description;
        size_t ch[DEPTH], k = channels(n, ch), max = sizeof a->m_channels / sizeof a->m_channels[0];
        a->m_channelsSize = k < max ? k : max;
        memcpy(a->m_channels, ch, a->m_channelsSize * sizeof *ch);
        a->m_idx = (size_t)-1;
        snprintf(d, size, "%s on RF channel %zu", KIND(n).text, a->m_channels[0]);
        for (size_t i = 1; i < a->m_channelsSize; i++)
            snprintf(d + strlen(d), size - strlen(d), ", output %zu", a->m_channels[i]);
    }
    return end(m, st);
}

int32_t nortavio_FunctionUnit_FunitElement_elementPath(int32_t h, void *e, fu_list *list)
{
    fu_module *m;
    fu_node *n, *way[DEPTH];
    int st;
    size_t k = 0;
    sim_lock();
    m = fu_get(h);
    n = node(m, e);
    st = !m ? SIM_ERR_READER_HANDLE : !n || !list ? SIM_ERR_POINTER : SIM_OK;
    for (fu_node *p = st ? NULL : n; p; p = p->parent)
        way[k++] = p;
    while (k)
        fu_list_add(list, way[--k]);
    return end(m, st);
}

int32_t nortavio_FunctionUnit_FunitElement_parentChannel(int32_t h, void *e)
{
    sim_lock();
    fu_module *m = fu_get(h);
    fu_node *n = node(m, e);
    int st = !m ? SIM_ERR_READER_HANDLE : !n ? SIM_ERR_POINTER : SIM_OK;
    end(m, st);
    return st ? st : (int)n->channel;
}

void *nortavio_FunctionUnit_FunitElement_parentElement(int32_t h, void *e)
{
    sim_lock();
    fu_module *m = fu_get(h);
    fu_node *n = node(m, e);
    return endPtr(m, !m ? SIM_ERR_READER_HANDLE : !n ? SIM_ERR_POINTER : SIM_OK, n ? n->parent : NULL);
}

int32_t nortavio_FunctionUnit_FunitElement_type(int32_t h, void *e)
{
    sim_lock();
    fu_module *m = fu_get(h);
    fu_node *n = node(m, e);
    int st = !m ? SIM_ERR_READER_HANDLE : !n ? SIM_ERR_POINTER : SIM_OK;
    end(m, st);
    return st ? st : KIND(n).type;
}

int32_t nortavio_FunctionUnit_FunitElement_typeToString(int32_t h, void *e, char *buf, size_t size)
{
    sim_lock();
    fu_module *m = fu_get(h);
    fu_node *n = node(m, e);
    int st = !m ? SIM_ERR_READER_HANDLE : !n ? SIM_ERR_POINTER : sim_text(buf, size, KIND(n).text);
    return end(m, st);
}

/* Firmware */
static const char *swTypeText(int swType)
{
    switch (swType) {
    case 10: return "HF multiplexer";
    case 16: return "HF multiplexer M5";
    case 11: return "HF antenna tuner";
    case 12: return "UHF multiplexer";
    default: return "Unknown";
    }
}

int32_t nortavio_FunctionUnit_FunitFirmwareVersion_swTypeToString(const Native_NORTAVIO_FunctionUnit_FunitFirmwareVersion *v, sim_strbuf *s)
{
    return sim_str_set(s, swTypeText(v->m_swType));
}

int32_t nortavio_FunctionUnit_FunitFirmwareVersion_toString(const Native_NORTAVIO_FunctionUnit_FunitFirmwareVersion *v, sim_strbuf *s)
{
    char t[256];
    snprintf(t, sizeof t, "%s firmware %d.%d, hardware revision %d, DIP switches 0x%02X", swTypeText(v->m_swType),
             v->m_fwMajorRevision, v->m_fwMinorRevision, v->m_hwRevision, v->m_dipSwitches);
    return sim_str_set(s, t);
}

static int32_t firmware(int32_t h, void *e, int type, Native_NORTAVIO_FunctionUnit_FunitFirmwareVersion *v)
{
    fu_module *m;
    fu_node *n;
    sim_rec *l;
    int st;
    if (begin(h, e, type, 0, &m, &n, &st) && reach(m, n, &st, &l)) {
        unsigned fw[2] = { 1, 0 };
        fu_nums(l, "fw", fw, 2);
        v->m_swType = KIND(n).swType;
        v->m_fwMajorRevision = (int)fw[0];
        v->m_fwMinorRevision = (int)fw[1];
        v->m_hwRevision = (int)fu_num(l, "hw", 1);
        v->m_dipSwitches = (int)fu_num(l, "dip", 0);
    }
    return end(m, st);
}

int32_t nortavio_FunctionUnit_FunitHfMuxSingle_firmwareVersion(int32_t h, void *e, Native_NORTAVIO_FunctionUnit_FunitFirmwareVersion *v) { return firmware(h, e, MUX, v); }
int32_t nortavio_FunctionUnit_FunitHfMuxDual_firmwareVersion(int32_t h, void *e, Native_NORTAVIO_FunctionUnit_FunitFirmwareVersion *v) { return firmware(h, e, DUAL, v); }
int32_t nortavio_FunctionUnit_FunitHfAntDynamic_firmwareVersion(int32_t h, void *e, Native_NORTAVIO_FunctionUnit_FunitFirmwareVersion *v) { return firmware(h, e, DYNAMIC, v); }
int32_t nortavio_FunctionUnit_FunitUhfMuxSingle_firmwareVersion(int32_t h, void *e, Native_NORTAVIO_FunctionUnit_FunitFirmwareVersion *v) { return firmware(h, e, UHF_MUX, v); }

/* Outputs of multiplexers and splitters */
static void *child(int32_t h, void *e, int type, size_t ch)
{
    fu_module *m;
    fu_node *n;
    int st;
    if (begin(h, e, type, 0, &m, &n, &st) && (ch < 1 || ch > (size_t)KIND(n).outputs))
        st = FU_COMMAND_PARAMETER;
    return endPtr(m, st, st ? NULL : childAt(m, n, ch));
}

void *nortavio_FunctionUnit_FunitHfMuxSingle_child(int32_t h, void *e, size_t ch) { return child(h, e, MUX, ch); }
void *nortavio_FunctionUnit_FunitHfMuxDual_child(int32_t h, void *e, size_t ch) { return child(h, e, DUAL, ch); }
void *nortavio_FunctionUnit_FunitHfPwrSplitter_child(int32_t h, void *e, size_t ch) { return child(h, e, SPLITTER, ch); }
void *nortavio_FunctionUnit_FunitUhfMuxSingle_child(int32_t h, void *e, size_t ch) { return child(h, e, UHF_MUX, ch); }

static int32_t outCount(int32_t h, void *e, int type, size_t *count, size_t per)
{
    fu_module *m;
    fu_node *n;
    int st;
    if (begin(h, e, type, 0, &m, &n, &st))
        *count = (size_t)KIND(n).outputs / per;
    return end(m, st);
}

int32_t nortavio_FunctionUnit_FunitHfMuxSingle_outChannelCount(int32_t h, void *e, size_t *c) { return outCount(h, e, MUX, c, 1); }
int32_t nortavio_FunctionUnit_FunitHfMuxDual_outChannelPairCount(int32_t h, void *e, size_t *c) { return outCount(h, e, DUAL, c, 2); }
int32_t nortavio_FunctionUnit_FunitUhfMuxSingle_outChannelCount(int32_t h, void *e, size_t *c) { return outCount(h, e, UHF_MUX, c, 1); }

/* The output a multiplexer is switched to; a dual one switches a pair (second: +1) */
static int32_t current(int32_t h, void *e, int type, size_t *ch, size_t second)
{
    fu_module *m;
    fu_node *n;
    int st;
    fu_hw *hw = begin(h, e, type, 1, &m, &n, &st);
    if (hw)
        *ch = hw->current ? hw->current + second : 0;
    return end(m, st);
}

int32_t nortavio_FunctionUnit_FunitHfMuxSingle_currentOutChannel(int32_t h, void *e, size_t *c) { return current(h, e, MUX, c, 0); }
int32_t nortavio_FunctionUnit_FunitHfMuxDual_currentOutChannel1(int32_t h, void *e, size_t *c) { return current(h, e, DUAL, c, 0); }
int32_t nortavio_FunctionUnit_FunitHfMuxDual_currentOutChannel2(int32_t h, void *e, size_t *c) { return current(h, e, DUAL, c, 1); }
int32_t nortavio_FunctionUnit_FunitUhfMuxSingle_currentOutChannel(int32_t h, void *e, size_t *c) { return current(h, e, UHF_MUX, c, 0); }

/* detect: the unit at the element's position answers and is of the element's kind */
static int32_t detect(int32_t h, void *e, int type)
{
    fu_module *m;
    fu_node *n;
    int st;
    begin(h, e, type, 1, &m, &n, &st);
    return end(m, st);
}

int32_t nortavio_FunctionUnit_FunitHfMuxSingle_detect(int32_t h, void *e) { return detect(h, e, MUX); }
int32_t nortavio_FunctionUnit_FunitHfMuxDual_detect(int32_t h, void *e) { return detect(h, e, DUAL); }
int32_t nortavio_FunctionUnit_FunitHfAntDynamic_detect(int32_t h, void *e) { return detect(h, e, DYNAMIC); }

/* resetCpu: a multiplexer switches all outputs off, a tuner takes its stored settings */
static int32_t resetCpu(int32_t h, void *e, int type)
{
    fu_module *m;
    fu_node *n;
    int st;
    fu_hw *hw = begin(h, e, type, 1, &m, &n, &st);
    if (hw) {
        hw->current = 0;
        hw->c1 = hw->s1;
        hw->c2 = hw->s2;
        hw->outputs = hw->sOutputs;
        hw->mode = hw->sMode;
    }
    return end(m, st);
}

int32_t nortavio_FunctionUnit_FunitHfMuxSingle_resetCpu(int32_t h, void *e) { return resetCpu(h, e, MUX); }
int32_t nortavio_FunctionUnit_FunitHfMuxDual_resetCpu(int32_t h, void *e) { return resetCpu(h, e, DUAL); }
int32_t nortavio_FunctionUnit_FunitHfAntDynamic_resetCpu(int32_t h, void *e) { return resetCpu(h, e, DYNAMIC); }
int32_t nortavio_FunctionUnit_FunitUhfMuxSingle_resetCpu(int32_t h, void *e) { return resetCpu(h, e, UHF_MUX); }

/* Configuration pages of an HF multiplexer: 4 pages of 16 bytes */
int32_t nortavio_FunctionUnit_FunitHfMuxSingle_readConfig(int32_t h, void *e, size_t page, sim_buffer *data)
{
    fu_module *m;
    fu_node *n;
    int st;
    fu_hw *hw = begin(h, e, MUX, 1, &m, &n, &st);
    if (hw && !data)
        st = SIM_ERR_POINTER;
    else if (hw && page >= 4)
        st = fu_unit(m, FU_UNIT_PARAMETER);
    else if (hw)
        sim_buf_set(data, hw->config[page], 16);
    return end(m, st);
}

int32_t nortavio_FunctionUnit_FunitHfMuxSingle_writeConfig(int32_t h, void *e, size_t page, sim_buffer *data)
{
    fu_module *m;
    fu_node *n;
    int st;
    fu_hw *hw = begin(h, e, MUX, 1, &m, &n, &st);
    if (hw && !data)
        st = SIM_ERR_POINTER;
    else if (hw && data->size != 16)
        st = FU_PAYLOAD_LENGTH;
    else if (hw && page >= 4)
        st = fu_unit(m, FU_UNIT_PARAMETER);
    else if (hw)
        memcpy(hw->config[page], data->data, 16);
    return end(m, st);
}

/* selectAntenna: every unit with a CPU on the way answers, and the multiplexers switch to it */
static int32_t selectAntenna(int32_t h, void *e, int type)
{
    fu_module *m;
    fu_node *n, *way[DEPTH];
    fu_hw *hw[DEPTH];
    sim_module *rm;
    int st;
    size_t k = 0;
    if (begin(h, e, type, 0, &m, &n, &st) && !fu_reader(m, &rm))
        st = SIM_ERR_READER_HANDLE;
    if (st)
        return end(m, st);
    for (fu_node *p = n; p; p = p->parent, k++) {
        way[k] = p;
        hw[k] = KIND(p).swType < 0 ? NULL : reach(m, p, &st, NULL);
        if (st)
            return end(m, st);
    }
    for (size_t i = 1; i < k; i++)
        if (hw[i] && KIND(way[i]).outputs)
            hw[i]->current = KIND(way[i]).type == DUAL ? (way[i - 1]->channel + 1) / 2 * 2 - 1 : way[i - 1]->channel;
    m->selected = n;
    return end(m, st);
}

int32_t nortavio_FunctionUnit_FunitHfAntStatic_selectAntenna(int32_t h, void *e) { return selectAntenna(h, e, STATIC); }
int32_t nortavio_FunctionUnit_FunitHfAntDynamic_selectAntenna(int32_t h, void *e) { return selectAntenna(h, e, DYNAMIC); }
int32_t nortavio_FunctionUnit_FunitUhfAntStatic_selectAntenna(int32_t h, void *e) { return selectAntenna(h, e, UHF_ANT); }

/* HF antenna with dynamic tuner. A capacitor is OK within 2 steps of the antenna's ideal value,
 * a warning within 10, else it needs tuning; retune only corrects capacitors that need no tuning. */
static int capState(uint32_t c, unsigned ideal)
{
    unsigned d = c > ideal ? c - ideal : ideal - c;
    return d <= 2 ? 0 : d <= 10 ? 1 : 2;
}

void nortavio_FunctionUnit_FunitHfAntDynamic_useTunerAddress(int32_t h, void *e, size_t addr)
{
    fu_module *m;
    fu_node *n;
    int st;
    if (begin(h, e, DYNAMIC, 0, &m, &n, &st))
        n->tuner = addr;
    end(m, st);
}

int32_t nortavio_FunctionUnit_FunitHfAntDynamic_tunerAddress(int32_t h, void *e, size_t *addr)
{
    fu_module *m;
    fu_node *n;
    int st;
    if (begin(h, e, DYNAMIC, 0, &m, &n, &st))
        *addr = n->tuner;
    return end(m, st);
}

int32_t nortavio_FunctionUnit_FunitHfAntDynamic_changeTunerAddress(int32_t h, void *e, size_t addr)
{
    fu_module *m;
    fu_node *n;
    int st;
    fu_hw *hw = begin(h, e, DYNAMIC, 0, &m, &n, &st);
    if (hw && (addr < 1 || addr > 15))
        st = FU_INVALID_UNIT_ADDRESS;
    else if (hw && (hw = reach(m, n, &st, NULL)))
        hw->tuner = n->tuner = addr;
    return end(m, st);
}

int32_t nortavio_FunctionUnit_FunitHfAntDynamic_setCapacities(int32_t h, void *e, uint32_t c1, uint32_t c2)
{
    fu_module *m;
    fu_node *n;
    int st;
    fu_hw *hw = begin(h, e, DYNAMIC, 1, &m, &n, &st);
    if (hw && (c1 > 255 || c2 > 255))
        st = fu_unit(m, FU_UNIT_PARAMETER);
    else if (hw) {
        hw->c1 = c1;
        hw->c2 = c2;
    }
    return end(m, st);
}

int32_t nortavio_FunctionUnit_FunitHfAntDynamic_getAntennaValues(int32_t h, void *e, Native_NORTAVIO_FunctionUnit_FunitHfAntValues *v)
{
    fu_module *m;
    fu_node *n;
    int st;
    sim_rec *l;
    unsigned ideal[2] = { 128, 128 };
    fu_hw *hw = begin(h, e, DYNAMIC, 0, &m, &n, &st) ? reach(m, n, &st, &l) : NULL;
    if (hw) {
        fu_nums(l, "ideal", ideal, 2);
        int s1 = capState(hw->c1, ideal[0]), s2 = capState(hw->c2, ideal[1]);
        v->m_c1 = hw->c1;
        v->m_c2 = hw->c2;
        v->m_r = 50 + 2 * (hw->c1 > ideal[0] ? hw->c1 - ideal[0] : ideal[0] - hw->c1);
        v->m_phi = 3 * (hw->c2 > ideal[1] ? hw->c2 - ideal[1] : ideal[1] - hw->c2);
        v->m_tuningState = s1 | s2 << 2 | (s1 == 2 ? 0x10 : 0) | (s2 == 2 ? 0x20 : 0);
    }
    return end(m, st);
}

static int32_t tune(int32_t h, void *e, int full)
{
    fu_module *m;
    fu_node *n;
    int st;
    sim_rec *l;
    unsigned ideal[2] = { 128, 128 };
    fu_hw *hw = begin(h, e, DYNAMIC, 0, &m, &n, &st) ? reach(m, n, &st, &l) : NULL;
    if (hw)
        fu_nums(l, "ideal", ideal, 2);
    if (hw && !full && (capState(hw->c1, ideal[0]) == 2 || capState(hw->c2, ideal[1]) == 2))
        st = fu_unit(m, FU_UNIT_TUNING_FAILED);
    else if (hw) {
        hw->c1 = ideal[0];
        hw->c2 = ideal[1];
    }
    return end(m, st);
}

int32_t nortavio_FunctionUnit_FunitHfAntDynamic_retune(int32_t h, void *e) { return tune(h, e, 0); }
int32_t nortavio_FunctionUnit_FunitHfAntDynamic_startTuning(int32_t h, void *e) { return tune(h, e, 1); }

int32_t nortavio_FunctionUnit_FunitHfAntDynamic_setOutputs(int32_t h, void *e, uint32_t outputs)
{
    fu_module *m;
    fu_node *n;
    int st;
    fu_hw *hw = begin(h, e, DYNAMIC, 1, &m, &n, &st);
    if (hw && outputs > 0x0F)
        st = fu_unit(m, FU_UNIT_PARAMETER);
    else if (hw)
        hw->outputs = outputs;
    return end(m, st);
}

int32_t nortavio_FunctionUnit_FunitHfAntDynamic_setMode(int32_t h, void *e, int32_t mode)
{
    fu_module *m;
    fu_node *n;
    int st;
    fu_hw *hw = begin(h, e, DYNAMIC, 1, &m, &n, &st);
    if (hw && (mode < 0 || mode > 3))
        st = fu_unit(m, FU_UNIT_PARAMETER);
    else if (hw)
        hw->mode = mode;
    return end(m, st);
}

int32_t nortavio_FunctionUnit_FunitHfAntDynamic_storeSettings(int32_t h, void *e)
{
    fu_module *m;
    fu_node *n;
    int st;
    fu_hw *hw = begin(h, e, DYNAMIC, 1, &m, &n, &st);
    if (hw) {
        hw->s1 = hw->c1;
        hw->s2 = hw->c2;
        hw->sOutputs = hw->outputs;
        hw->sMode = hw->mode;
    }
    return end(m, st);
}

/* UHF multiplexer: DC power on its outputs; power measured on the output switched to, reflected
 * by the antenna there ("reflected", default 10) or wholly when none is attached (error flag 1) */
int32_t nortavio_FunctionUnit_FunitUhfMuxSingle_setDcPowerSupply(int32_t h, void *e, size_t ch, int32_t on)
{
    fu_module *m;
    fu_node *n;
    int st;
    fu_hw *hw = begin(h, e, UHF_MUX, 1, &m, &n, &st);
    if (hw && (ch < 1 || ch > 8))
        st = FU_COMMAND_PARAMETER;
    else if (hw)
        hw->dcOff = on ? hw->dcOff & ~(1u << ch) : hw->dcOff | 1u << ch;
    return end(m, st);
}

int32_t nortavio_FunctionUnit_FunitUhfMuxSingle_getPower(int32_t h, void *e, Native_NORTAVIO_FunctionUnit_FunitUhfPower *p)
{
    fu_module *m;
    fu_node *n;
    int st;
    sim_rec *l, *ant;
    fu_hw *hw = begin(h, e, UHF_MUX, 0, &m, &n, &st) ? reach(m, n, &st, &l) : NULL;
    if (hw) {
        char path[256];
        snprintf(path, sizeof path, "%s.%zu", sim_get(l, "path"), hw->current);
        ant = unitLine(&sim_recs[l->owner], path);
        p->m_powerForward = hw->current ? (uint32_t)fu_num(l, "forward", 1000) : 0;
        p->m_powerReflected = !hw->current ? 0 : ant ? (uint32_t)fu_num(ant, "reflected", 10) : p->m_powerForward;
        p->m_errorFlags = hw->current && !ant ? 1 : 0;
    }
    return end(m, st);
}
