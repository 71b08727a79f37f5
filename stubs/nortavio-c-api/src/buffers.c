/*
 * Stand-in for the reader vendor's nortavio-c-api (see README.md): the data buffer
 * (DataBuffer), string buffer, string list and output setting list handles, and the item queues
 * of a ReaderModule.
 */
#include "nortavio_sim.h"
#include <stdlib.h>
#include <string.h>

void sim_buf_set(sim_buffer *b, const void *data, size_t n)
{
    b->size = 0;
    sim_buf_append(b, data, n);
}

void sim_buf_append(sim_buffer *b, const void *data, size_t n)
{
    if (b->size + n > b->cap) {
        b->cap = b->size + n;
        b->data = realloc(b->data, b->cap);
    }
    if (n)
        memcpy(b->data + b->size, data, n);
    b->size += n;
}

void *nortavio_createBuffer(void) { return calloc(1, sizeof(sim_buffer)); }

void nortavio_destroyBuffer(void *h)
{
    if (h)
        free(((sim_buffer *)h)->data);
    free(h);
}

size_t nortavio_Buffer_size(void *h) { return h ? ((sim_buffer *)h)->size : 0; }

void nortavio_Buffer_clear(void *h)
{
    if (h)
        ((sim_buffer *)h)->size = 0;
}

void nortavio_Buffer_fill(void *h, const uint8_t *data, size_t n)
{
    if (h)
        sim_buf_set(h, data, n);
}

size_t nortavio_Buffer_getData(void *h, const uint8_t **data)
{
    *data = h ? ((sim_buffer *)h)->data : NULL;
    return h ? ((sim_buffer *)h)->size : 0;
}

int sim_str_set(sim_strbuf *b, const char *s)
{
    if (!b)
        return SIM_ERR_POINTER;
    free(b->s);
    b->s = strdup(s);
    return SIM_OK;
}

void *nortavio_createStringBuffer(void) { return calloc(1, sizeof(sim_strbuf)); }

void nortavio_destroyStringBuffer(void *h)
{
    if (h)
        free(((sim_strbuf *)h)->s);
    free(h);
}

const char *nortavio_StringBuffer_get(void *h)
{
    return h && ((sim_strbuf *)h)->s ? ((sim_strbuf *)h)->s : "";
}

void sim_strlist_add(sim_strlist *l, const char *s)
{
    l->v = realloc(l->v, (l->n + 1) * sizeof *l->v);
    l->v[l->n++] = strdup(s);
}

void *nortavio_createStringList(void) { return calloc(1, sizeof(sim_strlist)); }

void nortavio_destroyStringList(void *h)
{
    sim_strlist *l = h;
    for (size_t i = 0; l && i < l->n; i++)
        free(l->v[i]);
    if (l)
        free(l->v);
    free(l);
}

size_t nortavio_StringList_size(void *h) { return h ? ((sim_strlist *)h)->n : 0; }

const char *nortavio_StringList_get(void *h, size_t index)
{
    sim_strlist *l = h;
    return l && index < l->n ? l->v[index] : NULL;
}

void *nortavio_createOutputSettingList(void) { return calloc(1, sizeof(sim_outlist)); }

void nortavio_destroyOutputSettingList(void *h)
{
    if (h)
        free(((sim_outlist *)h)->v);
    free(h);
}

void nortavio_OutputSettingList_add(void *h, const Native_NORTAVIO_OutputSetting *s)
{
    sim_outlist *l = h;
    if (!l)
        return;
    l->v = realloc(l->v, (l->n + 1) * sizeof *l->v);
    l->v[l->n++] = *s;
}

int sim_queue_push(sim_queue *q, const void *item)
{
    if (q->n >= q->max)
        return 0;
    q->v = realloc(q->v, (q->n + 1) * q->size);
    memcpy(q->v + q->n++ * q->size, item, q->size);
    return 1;
}

int sim_queue_pop(sim_queue *(*of)(int), int handle, void *item)
{
    sim_lock();
    sim_queue *q = of(handle);
    int st = !q ? SIM_ERR_READER_HANDLE : q->n ? 1 : 0;
    if (st == 1) {
        memcpy(item, q->v, q->size);
        memmove(q->v, q->v + q->size, --q->n * q->size);
    }
    sim_unlock();
    return st;
}

int sim_queue_call(sim_queue *(*of)(int), int handle, int op, size_t *value)
{
    sim_lock();
    sim_queue *q = of(handle);
    if (op == SIM_Q_COUNT || op == SIM_Q_MAX)
        *value = !q ? 0 : op == SIM_Q_COUNT ? q->n : q->max;
    else if (q && op == SIM_Q_SET_MAX)
        q->max = *value;
    else if (q)
        q->n = 0;
    sim_unlock();
    return q ? SIM_OK : SIM_ERR_READER_HANDLE;
}
