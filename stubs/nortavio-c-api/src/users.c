/*
 * Stand-in for the reader vendor's nortavio-c-api (see README.md): the users of a simulated
 * reader. It starts with one administrator, admin=<name>:<password> on its line (default
 * admin:admin), taken the first time the reader's users are asked for and then kept in memory. One
 * reader module at a time is logged in; an administrator (authentication level 15) adds, removes
 * and changes users, and every logged-in user may list them (without their passwords).
 */
#include "nortavio_sim.h"
#include <stdio.h>
#include <stdlib.h>
#include <string.h>

enum { LOGIN_BLOCKED = 76, LOGIN_REQUIRED = 77, LOGIN_ERROR = 78, LOGOUT_ERROR = 79 };   /* ReaderStatus.User* */
enum { LEVEL_ADMIN = 15 };
#define KEEP_FLAGS 0x80000000u   /* UserManagement.InvalidPermFlags */
#define S(x) ((x) ? (x) : "")

typedef struct { int init, session; char sessionUser[NORTAVIO_STRING_LEN]; Native_NORTAVIO_User *v; size_t n; } users;

static sim_module *mod;
static users *u;

/* Locks and finds the users of the module's reader; the status is -182 when none is connected */
static int begin(int32_t handle)
{
    sim_lock();
    sim_sync();
    mod = sim_module_get(handle);
    sim_rec *r = sim_module_reader(mod);
    u = r ? sim_reader_state(r, "users", sizeof *u) : NULL;
    if (u && !u->init) {
        const char *a = sim_get(r, "admin") ? sim_get(r, "admin") : "admin:admin";
        const char *colon = strchr(a, ':') ? strchr(a, ':') : a + strlen(a);
        u->v = calloc(1, sizeof *u->v);
        snprintf(u->v->m_username, sizeof u->v->m_username, "%.*s", (int)(colon - a), a);
        snprintf(u->v->m_password, sizeof u->v->m_password, "%s", *colon ? colon + 1 : "");
        u->v->m_authentLevel = LEVEL_ADMIN;
        u->v->m_permissionFlags = 0x7FFFFFFFu;
        u->n = u->init = 1;
    }
    return u ? SIM_OK : SIM_ERR_READER_HANDLE;
}

static int end(int st)
{
    st = sim_module_status(mod, st);
    sim_unlock();
    return st;
}

static Native_NORTAVIO_User *find(const char *name)
{
    for (size_t i = 0; i < u->n; i++)
        if (!strcmp(u->v[i].m_username, S(name)))
            return &u->v[i];
    return NULL;
}

/* The user this module is logged in as, or NULL */
static Native_NORTAVIO_User *current(void)
{
    return u->session == mod->handle ? find(u->sessionUser) : NULL;
}

/* OK when the module is logged in as an administrator */
static int admin(void)
{
    Native_NORTAVIO_User *x = current();
    return x && x->m_authentLevel == LEVEL_ADMIN ? SIM_OK : LOGIN_REQUIRED;
}

int32_t nortavio_userMng_readerLogin(int32_t handle, const char *name, const char *password, nortavio_bool force)
{
    int st = begin(handle);
    Native_NORTAVIO_User *x = st ? NULL : find(name);
    if (!st && (!x || strcmp(x->m_password, S(password))))
        st = LOGIN_ERROR;
    else if (!st && u->session && u->session != mod->handle && !force)
        st = LOGIN_BLOCKED;
    else if (!st) {
        u->session = mod->handle;
        snprintf(u->sessionUser, sizeof u->sessionUser, "%s", x->m_username);
    }
    return end(st);
}

int32_t nortavio_userMng_readerLogout(int32_t handle)
{
    int st = begin(handle);
    if (!st && u->session != mod->handle)
        st = LOGOUT_ERROR;
    else if (!st)
        u->session = 0;
    return end(st);
}

int32_t nortavio_userMng_addUser(int32_t handle, const Native_NORTAVIO_User *user)
{
    int st = begin(handle);
    if (!st)
        st = admin();
    if (!st && (!user->m_username[0] || find(user->m_username)))
        st = SIM_ERR_COMMAND_PARAMETER;
    if (!st) {
        u->v = realloc(u->v, (u->n + 1) * sizeof *u->v);
        u->v[u->n++] = *user;
    }
    return end(st);
}

int32_t nortavio_userMng_removeUser(int32_t handle, const char *name)
{
    int st = begin(handle);
    if (!st)
        st = admin();
    Native_NORTAVIO_User *x = st ? NULL : find(name);
    if (!st && !x)
        st = SIM_ERR_COMMAND_PARAMETER;
    if (!st)
        memmove(x, x + 1, (--u->n - (size_t)(x - u->v)) * sizeof *x);
    return end(st);
}

int32_t nortavio_userMng_changeUser(int32_t handle, const char *name, const char *password, uint32_t flags)
{
    int st = begin(handle);
    if (!st)
        st = admin();
    Native_NORTAVIO_User *x = st ? NULL : find(name);
    if (!st && !x)
        st = SIM_ERR_COMMAND_PARAMETER;
    if (!st) {
        snprintf(x->m_password, sizeof x->m_password, "%s", S(password));
        if (flags != KEEP_FLAGS)
            x->m_permissionFlags = flags;
    }
    return end(st);
}

int32_t nortavio_userMng_getUsers(int32_t handle, void **array, int32_t *count)
{
    int st = begin(handle);
    if (!st && !current())
        st = LOGIN_REQUIRED;
    *array = NULL;
    *count = 0;
    if (!st) {
        Native_NORTAVIO_User *v = calloc(u->n + 1, sizeof *v);
        for (size_t i = 0; i < u->n; i++) {
            v[i] = u->v[i];
            memset(v[i].m_password, 0, sizeof v[i].m_password);
        }
        *array = v;
        *count = (int32_t)u->n;
    }
    return end(st);
}

void nortavio_userMng_freeUserArray(void *array) { free(array); }
