/* Stand-in for the device's coredll.dll (libcoredll.so): what the core Symbol assembly calls, and what the other
   stand-ins share through coredll.h: handles, events (manual and auto reset), last error, a registry, message
   posting to the managed MessageWindow stand-in, LocalAlloc, platform info, the cursor.
   Reads: $DEVICE_STUB_DIR/registry.txt (regedit-style, read on the first registry call and on CE_ResetRegistry),
   $DEVICE_STUB_DIR/platform.txt and oeminfo.txt (one line each; defaults "PocketPC" and ""). */
#include "coredll.h"
#include <pthread.h>
#include <stdio.h>
#include <stdlib.h>
#include <string.h>
#include <strings.h>
#include <ctype.h>
#include <time.h>
#include <errno.h>
#include <unistd.h>

/* ---------- last error ---------- */
static __thread DWORD last_error;
EXPORT void ce_set_last_error(DWORD e) { last_error = e; }
EXPORT DWORD ce_get_last_error(void) { return last_error; }
EXPORT DWORD GetLastError(void) { return last_error; }

/* ---------- input files ---------- */
EXPORT const char *ce_stub_path(const char *name, char *buf, size_t size)
{
    const char *dir = getenv("DEVICE_STUB_DIR");
    snprintf(buf, size, "%s/%s", dir && *dir ? dir : ".", name);
    return buf;
}

static int read_line_file(const char *name, char *out, size_t size)
{
    char path[1024];
    FILE *f = fopen(ce_stub_path(name, path, sizeof path), "r");
    if (!f) return -1;
    if (!fgets(out, (int)size, f)) out[0] = 0;
    fclose(f);
    out[strcspn(out, "\r\n")] = 0;
    return 0;
}

/* ---------- UTF-16 ---------- */
EXPORT size_t ce_wcslen(const WCHAR *s) { size_t n = 0; if (s) while (s[n]) n++; return n; }

EXPORT void ce_utf8_to_wide(const char *s, WCHAR *out, size_t max_chars)
{
    size_t n = 0;
    const unsigned char *p = (const unsigned char *)(s ? s : "");
    while (*p && n + 1 < max_chars) {
        unsigned c = *p++;
        if (c >= 0xC0 && (*p & 0xC0) == 0x80) {
            if (c < 0xE0) c = ((c & 0x1F) << 6) | (*p++ & 0x3F);
            else if (c < 0xF0 && (p[1] & 0xC0) == 0x80) { c = ((c & 0x0F) << 12) | ((p[0] & 0x3F) << 6) | (p[1] & 0x3F); p += 2; }
        }
        out[n++] = (WCHAR)c;
    }
    if (max_chars) out[n] = 0;
}

EXPORT void ce_wide_to_utf8(const WCHAR *s, char *out, size_t size)
{
    size_t n = 0;
    for (; s && *s && n + 4 < size; s++) {
        unsigned c = *s;
        if (c < 0x80) out[n++] = (char)c;
        else if (c < 0x800) { out[n++] = (char)(0xC0 | (c >> 6)); out[n++] = (char)(0x80 | (c & 0x3F)); }
        else { out[n++] = (char)(0xE0 | (c >> 12)); out[n++] = (char)(0x80 | ((c >> 6) & 0x3F)); out[n++] = (char)(0x80 | (c & 0x3F)); }
    }
    if (size) out[n] = 0;
}

/* A string argument arrives as UTF-8 (no CharSet) or as UTF-16 (CharSet.Unicode); tell them apart. */
static void arg_string(const void *p, char *out, size_t size)
{
    const unsigned char *b = p;
    if (!b) { out[0] = 0; return; }
    if (b[0] && !b[1]) ce_wide_to_utf8((const WCHAR *)p, out, size);
    else snprintf(out, size, "%s", (const char *)p);
}

/* ---------- handles ---------- */
#define MAX_HANDLES 8192
#define HANDLE_BASE 0x100
typedef struct { int kind; void *obj; void (*close)(void *); } hslot;
static hslot handles[MAX_HANDLES];
static pthread_mutex_t handle_lock = PTHREAD_MUTEX_INITIALIZER;

EXPORT HANDLE ce_handle_new(int kind, void *obj, void (*close)(void *))
{
    pthread_mutex_lock(&handle_lock);
    for (int i = 0; i < MAX_HANDLES; i++)
        if (!handles[i].kind) {
            handles[i].kind = kind; handles[i].obj = obj; handles[i].close = close;
            pthread_mutex_unlock(&handle_lock);
            return (HANDLE)(intptr_t)(i + HANDLE_BASE);
        }
    pthread_mutex_unlock(&handle_lock);
    return NULL;
}

EXPORT void *ce_handle_get(HANDLE h, int kind)
{
    intptr_t i = (intptr_t)h - HANDLE_BASE;
    void *o = NULL;
    pthread_mutex_lock(&handle_lock);
    if (i >= 0 && i < MAX_HANDLES && handles[i].kind == kind) o = handles[i].obj;
    pthread_mutex_unlock(&handle_lock);
    return o;
}

EXPORT BOOL CloseHandle(HANDLE h)
{
    intptr_t i = (intptr_t)h - HANDLE_BASE;
    hslot s = { 0 };
    pthread_mutex_lock(&handle_lock);
    if (i >= 0 && i < MAX_HANDLES && handles[i].kind) { s = handles[i]; handles[i].kind = 0; }
    pthread_mutex_unlock(&handle_lock);
    if (!s.kind) { last_error = 6; return 0; } /* ERROR_INVALID_HANDLE */
    if (s.close) s.close(s.obj);
    return 1;
}

/* ---------- events: one lock and one condition for all, so a wait on several handles is simple ---------- */
typedef struct event { int manual, state, refs; char name[128]; } event;
static pthread_mutex_t ev_lock = PTHREAD_MUTEX_INITIALIZER;
static pthread_cond_t ev_cond = PTHREAD_COND_INITIALIZER;

static void event_close(void *o)
{
    event *e = o;
    pthread_mutex_lock(&ev_lock);
    int gone = --e->refs <= 0;
    if (gone) e->name[0] = 0;
    pthread_mutex_unlock(&ev_lock);
    /* The event memory is kept: a waiter on another thread may still hold it. */
}

#define MAX_NAMED 256
static event *named[MAX_NAMED];

EXPORT HANDLE ce_event_create(int manual, int initial)
{
    event *e = calloc(1, sizeof *e);
    e->manual = manual; e->state = initial ? 1 : 0; e->refs = 1;
    return ce_handle_new(CE_HANDLE_EVENT, e, event_close);
}

EXPORT HANDLE CreateEvent(void *attr, BOOL manual, BOOL initial, const void *name)
{
    char n[128];
    arg_string(name, n, sizeof n);
    if (n[0]) {
        pthread_mutex_lock(&ev_lock);
        for (int i = 0; i < MAX_NAMED; i++)
            if (named[i] && named[i]->refs > 0 && !strcmp(named[i]->name, n)) {
                event *e = named[i];
                e->refs++;
                pthread_mutex_unlock(&ev_lock);
                last_error = 183; /* ERROR_ALREADY_EXISTS */
                return ce_handle_new(CE_HANDLE_EVENT, e, event_close);
            }
        pthread_mutex_unlock(&ev_lock);
    }
    HANDLE h = ce_event_create(manual != 0, initial != 0);
    if (n[0]) {
        event *e = ce_handle_get(h, CE_HANDLE_EVENT);
        snprintf(e->name, sizeof e->name, "%s", n);
        pthread_mutex_lock(&ev_lock);
        for (int i = 0; i < MAX_NAMED; i++) if (!named[i] || named[i]->refs <= 0) { named[i] = e; break; }
        pthread_mutex_unlock(&ev_lock);
    }
    last_error = 0;
    return h;
}

static int event_modify(HANDLE h, int func)
{
    event *e = ce_handle_get(h, CE_HANDLE_EVENT);
    if (!e) { last_error = 6; return 0; }
    pthread_mutex_lock(&ev_lock);
    if (func == 2) e->state = 0;              /* EVENT_RESET */
    else {                                    /* EVENT_SET (3), EVENT_PULSE (1) */
        e->state = 1;
        pthread_cond_broadcast(&ev_cond);
        if (func == 1) {                      /* a pulse wakes those waiting now, then resets */
            pthread_mutex_unlock(&ev_lock);
            usleep(1000);
            pthread_mutex_lock(&ev_lock);
            e->state = 0;
        }
    }
    pthread_mutex_unlock(&ev_lock);
    return 1;
}

EXPORT BOOL EventModify(HANDLE h, DWORD func) { return event_modify(h, (int)func); }
EXPORT int ce_event_set(HANDLE h) { return event_modify(h, 3); }

static void deadline(struct timespec *ts, DWORD ms)
{
    clock_gettime(CLOCK_REALTIME, ts);
    ts->tv_sec += ms / 1000;
    ts->tv_nsec += (long)(ms % 1000) * 1000000L;
    if (ts->tv_nsec >= 1000000000L) { ts->tv_sec++; ts->tv_nsec -= 1000000000L; }
}

EXPORT DWORD WaitForMultipleObjects(DWORD n, const HANDLE *hs, BOOL all, DWORD ms)
{
    event *ev[64];
    if (n == 0 || n > 64) { last_error = 87; return WAIT_FAILED; }
    for (DWORD i = 0; i < n; i++)
        if (!(ev[i] = ce_handle_get(hs[i], CE_HANDLE_EVENT))) { last_error = 6; return WAIT_FAILED; }
    struct timespec ts;
    if (ms != INFINITE) deadline(&ts, ms);
    DWORD result = WAIT_TIMEOUT;
    pthread_mutex_lock(&ev_lock);
    for (;;) {
        if (all) {
            DWORD set = 0;
            for (DWORD i = 0; i < n; i++) set += ev[i]->state != 0;
            if (set == n) {
                for (DWORD i = 0; i < n; i++) if (!ev[i]->manual) ev[i]->state = 0;
                result = WAIT_OBJECT_0; break;
            }
        } else {
            DWORD i;
            for (i = 0; i < n && !ev[i]->state; i++) ;
            if (i < n) { if (!ev[i]->manual) ev[i]->state = 0; result = WAIT_OBJECT_0 + i; break; }
        }
        if (ms == 0) break;
        int rc = ms == INFINITE ? pthread_cond_wait(&ev_cond, &ev_lock) : pthread_cond_timedwait(&ev_cond, &ev_lock, &ts);
        if (rc == ETIMEDOUT) { ms = 0; }
    }
    pthread_mutex_unlock(&ev_lock);
    return result;
}

EXPORT DWORD WaitForSingleObject(HANDLE h, DWORD ms) { return WaitForMultipleObjects(1, &h, 0, ms); }

/* ---------- memory, time ---------- */
EXPORT void *LocalAlloc(DWORD flags, size_t n) { return (flags & 0x40) ? calloc(1, n ? n : 1) : malloc(n ? n : 1); }
EXPORT void *LocalFree(void *p) { free(p); return NULL; }
EXPORT BOOL QueryPerformanceFrequency(int64_t *f) { *f = 1000000; return 1; }
EXPORT BOOL QueryPerformanceCounter(int64_t *c)
{
    struct timespec ts; clock_gettime(CLOCK_MONOTONIC, &ts);
    *c = (int64_t)ts.tv_sec * 1000000 + ts.tv_nsec / 1000; return 1;
}

/* ---------- message windows: the managed MessageWindow stand-in registers the hook ---------- */
typedef int (*msg_hook)(intptr_t hwnd, int msg, intptr_t wparam, intptr_t lparam, int send);
static volatile msg_hook hook;
EXPORT void CE_SetMessageHook(msg_hook h) { hook = h; }
EXPORT int PostMessage(intptr_t hwnd, int msg, intptr_t w, intptr_t l) { msg_hook f = hook; return f ? f(hwnd, msg, w, l, 0) : 0; }
EXPORT intptr_t SendMessage(intptr_t hwnd, int msg, intptr_t w, intptr_t l) { msg_hook f = hook; return f ? f(hwnd, msg, w, l, 1) : 0; }
EXPORT int ce_post_message(intptr_t hwnd, int msg, intptr_t w, intptr_t l) { return PostMessage(hwnd, msg, w, l); }

/* ---------- platform, cursor ---------- */
EXPORT BOOL SystemParametersInfo(DWORD action, DWORD param, void *pv, DWORD ini)
{
    char s[512];
    if (action == 0x101) { if (read_line_file("platform.txt", s, sizeof s)) strcpy(s, "PocketPC"); }
    else if (action == 0x102) { if (read_line_file("oeminfo.txt", s, sizeof s)) s[0] = 0; }
    else { last_error = 87; return 0; }
    if (!pv) { last_error = 87; return 0; }
    ce_utf8_to_wide(s, pv, param ? param : 1);
    return 1;
}

static intptr_t cursor;
EXPORT intptr_t LoadCursor(intptr_t inst, intptr_t id) { return id == 32514 ? 0x7F02 : 0x7F00; }
EXPORT intptr_t SetCursor(intptr_t c) { intptr_t old = cursor; cursor = c; return old; }

/* ---------- registry: keys in a flat list by full path ("HKLM\\Software\\..."), matched case-insensitively ---------- */
typedef struct regval { char name[256]; DWORD type, size; unsigned char *data; struct regval *next; } regval;
typedef struct regkey { char path[1024]; regval *vals; struct regkey *next; } regkey;
typedef struct { regkey *key; } regopen;
static regkey *keys;
static int reg_seeded;
static pthread_mutex_t reg_lock = PTHREAD_MUTEX_INITIALIZER;
#define CE_HANDLE_REGKEY 2

static const char *root_name(uintptr_t h)
{
    switch ((uint32_t)h) {
    case 0x80000000u: return "HKCR";
    case 0x80000001u: return "HKCU";
    case 0x80000002u: return "HKLM";
    case 0x80000003u: return "HKU";
    }
    return NULL;
}

static void norm_join(const char *base, const char *sub, char *out, size_t size)
{
    char tmp[2048];
    snprintf(tmp, sizeof tmp, "%s\\%s", base, sub ? sub : "");
    size_t n = 0;
    for (const char *p = tmp; *p && n + 1 < size; p++) {
        char c = *p == '/' ? '\\' : *p;
        if (c == '\\' && (n == 0 || out[n - 1] == '\\')) continue;
        out[n++] = c;
    }
    while (n && out[n - 1] == '\\') n--;
    out[n] = 0;
}

static regkey *find_key(const char *path)
{
    for (regkey *k = keys; k; k = k->next) if (!strcasecmp(k->path, path)) return k;
    return NULL;
}

static regkey *make_key(const char *path, int *created)
{
    regkey *k = find_key(path);
    if (created) *created = !k;
    if (k) return k;
    char parent[1024];
    snprintf(parent, sizeof parent, "%s", path);
    char *slash = strrchr(parent, '\\');
    if (slash) { *slash = 0; make_key(parent, NULL); }
    k = calloc(1, sizeof *k);
    snprintf(k->path, sizeof k->path, "%s", path);
    regkey **t = &keys; while (*t) t = &(*t)->next; *t = k;   /* keep insertion order for enumeration */
    return k;
}

static regval *find_val(regkey *k, const char *name)
{
    for (regval *v = k->vals; v; v = v->next) if (!strcasecmp(v->name, name)) return v;
    return NULL;
}

static void set_val(regkey *k, const char *name, DWORD type, const void *data, DWORD size)
{
    regval *v = find_val(k, name);
    if (!v) { v = calloc(1, sizeof *v); snprintf(v->name, sizeof v->name, "%s", name); regval **t = &k->vals; while (*t) t = &(*t)->next; *t = v; }
    free(v->data);
    v->data = malloc(size ? size : 1);
    if (size) memcpy(v->data, data, size);
    v->type = type; v->size = size;
}

static void set_string_val(regkey *k, const char *name, const char *s)
{
    WCHAR w[1024];
    ce_utf8_to_wide(s, w, 1024);
    set_val(k, name, 1, w, (DWORD)((ce_wcslen(w) + 1) * 2));
}

/* registry.txt: [HKEY_LOCAL_MACHINE\Path] lines, then "Name"="text", "Name"=dword:hex or "Name"=hex:01,02 lines. */
static void seed_registry(void)
{
    char path[1024], line[2048];
    reg_seeded = 1;
    FILE *f = fopen(ce_stub_path("registry.txt", path, sizeof path), "r");
    if (!f) return;
    regkey *cur = NULL;
    while (fgets(line, sizeof line, f)) {
        line[strcspn(line, "\r\n")] = 0;
        char *p = line; while (isspace((unsigned char)*p)) p++;
        if (*p == '[') {
            char *e = strrchr(p, ']'); if (e) *e = 0; p++;
            const char *root = "HKLM";
            static const char *longn[] = { "HKEY_LOCAL_MACHINE", "HKEY_CURRENT_USER", "HKEY_CLASSES_ROOT", "HKEY_USERS", "HKLM", "HKCU", "HKCR", "HKU" };
            static const char *shortn[] = { "HKLM", "HKCU", "HKCR", "HKU", "HKLM", "HKCU", "HKCR", "HKU" };
            for (int i = 0; i < 8; i++) {
                size_t l = strlen(longn[i]);
                if (!strncasecmp(p, longn[i], l) && (p[l] == '\\' || !p[l])) { root = shortn[i]; p += l; break; }
            }
            char full[1024]; norm_join(root, p, full, sizeof full);
            cur = make_key(full, NULL);
        } else if (*p == '"' && cur) {
            char *q = strchr(p + 1, '"'); if (!q) continue;
            *q = 0; char *name = p + 1; char *v = q + 1;
            if (*v++ != '=') continue;
            if (*v == '"') { char *e = strrchr(v + 1, '"'); if (e) *e = 0; set_string_val(cur, name, v + 1); }
            else if (!strncasecmp(v, "dword:", 6)) { DWORD d = (DWORD)strtoul(v + 6, NULL, 16); set_val(cur, name, 4, &d, 4); }
            else if (!strncasecmp(v, "hex:", 4)) {
                unsigned char b[1024]; DWORD n = 0; char *s = v + 4;
                while (*s && n < sizeof b) { char *e; unsigned long x = strtoul(s, &e, 16); if (e == s) break; b[n++] = (unsigned char)x; s = *e == ',' ? e + 1 : e; }
                set_val(cur, name, 3, b, n);
            }
        }
    }
    fclose(f);
}

/* Clears the registry and reads registry.txt again (for tests that change $DEVICE_STUB_DIR). */
EXPORT void CE_ResetRegistry(void)
{
    pthread_mutex_lock(&reg_lock);
    while (keys) {
        regkey *k = keys; keys = k->next;
        while (k->vals) { regval *v = k->vals; k->vals = v->next; free(v->data); free(v); }
        free(k);
    }
    seed_registry();
    pthread_mutex_unlock(&reg_lock);
}

/* Path of an open key handle or a predefined root; NULL when the handle is unknown. Call under reg_lock. */
static const char *key_path(HANDLE h)
{
    if (!reg_seeded) seed_registry();
    const char *r = root_name((uintptr_t)h);
    if (r) return r;
    regopen *o = ce_handle_get(h, CE_HANDLE_REGKEY);
    return o ? o->key->path : NULL;
}

static HANDLE open_handle(regkey *k)
{
    regopen *o = malloc(sizeof *o); o->key = k;
    return ce_handle_new(CE_HANDLE_REGKEY, o, free);
}

EXPORT long RegOpenKeyEx(HANDLE h, const void *sub, DWORD opt, DWORD sam, HANDLE *out)
{
    char s[1024], full[1024];
    arg_string(sub, s, sizeof s);
    pthread_mutex_lock(&reg_lock);
    const char *base = key_path(h);
    long rc = 2;
    if (!base) rc = 6;
    else {
        norm_join(base, s, full, sizeof full);
        regkey *k = find_key(full);
        if (!k && root_name((uintptr_t)h) && !s[0]) k = make_key(full, NULL);
        if (k) { *out = open_handle(k); rc = 0; }
    }
    pthread_mutex_unlock(&reg_lock);
    if (rc) *out = NULL;
    return rc;
}

EXPORT long RegCreateKeyEx(HANDLE h, const void *sub, DWORD res, const void *cls, DWORD opt, DWORD sam, void *sec, HANDLE *out, DWORD *disp)
{
    char s[1024], full[1024];
    arg_string(sub, s, sizeof s);
    pthread_mutex_lock(&reg_lock);
    const char *base = key_path(h);
    long rc = 6;
    if (base) {
        int created;
        norm_join(base, s, full, sizeof full);
        regkey *k = make_key(full, &created);
        *out = open_handle(k);
        if (disp) *disp = created ? 1 : 2;
        rc = 0;
    }
    pthread_mutex_unlock(&reg_lock);
    return rc;
}

EXPORT long RegCloseKey(HANDLE h)
{
    if (root_name((uintptr_t)h)) return 0;
    return ce_handle_get(h, CE_HANDLE_REGKEY) && CloseHandle(h) ? 0 : 6;
}

EXPORT long RegSetValueEx(HANDLE h, const void *name, DWORD res, DWORD type, const void *data, DWORD size)
{
    char n[256];
    arg_string(name, n, sizeof n);
    pthread_mutex_lock(&reg_lock);
    const char *p = key_path(h);
    long rc = 6;
    if (p) { set_val(make_key(p, NULL), n, type, data, size); rc = 0; }
    pthread_mutex_unlock(&reg_lock);
    return rc;
}

EXPORT long RegQueryValueEx(HANDLE h, const void *name, DWORD *res, DWORD *type, void *data, DWORD *size)
{
    char n[256];
    arg_string(name, n, sizeof n);
    pthread_mutex_lock(&reg_lock);
    const char *p = key_path(h);
    long rc = 6;
    if (p) {
        regkey *k = find_key(p);
        regval *v = k ? find_val(k, n) : NULL;
        if (!v) rc = 2;
        else {
            if (type) *type = v->type;
            if (data && size && *size < v->size) rc = 234;   /* ERROR_MORE_DATA */
            else { if (data) memcpy(data, v->data, v->size); rc = 0; }
            if (size) *size = v->size;
        }
    }
    pthread_mutex_unlock(&reg_lock);
    return rc;
}

/* The direct subkeys of a key, in the order they were made. */
static regkey *nth_child(const char *path, DWORD index)
{
    size_t l = strlen(path);
    for (regkey *k = keys; k; k = k->next)
        if (!strncasecmp(k->path, path, l) && k->path[l] == '\\' && !strchr(k->path + l + 1, '\\') && index-- == 0) return k;
    return NULL;
}

EXPORT long RegEnumKeyEx(HANDLE h, DWORD index, WCHAR *name, DWORD *cch, DWORD *res, WCHAR *cls, DWORD *ccls, void *ft)
{
    pthread_mutex_lock(&reg_lock);
    const char *p = key_path(h);
    long rc = 6;
    if (p) {
        regkey *k = nth_child(p, index);
        if (!k) rc = 259;                           /* ERROR_NO_MORE_ITEMS */
        else {
            const char *leaf = strrchr(k->path, '\\') + 1;
            WCHAR w[256]; ce_utf8_to_wide(leaf, w, 256);
            size_t n = ce_wcslen(w);
            if (*cch <= n) { rc = 234; *cch = (DWORD)n + 1; }
            else { memcpy(name, w, (n + 1) * 2); *cch = (DWORD)n; rc = 0; }
            if (ccls) *ccls = 0;
        }
    }
    pthread_mutex_unlock(&reg_lock);
    return rc;
}

static int reg_get(const char *path, const char *value, DWORD *type, unsigned char *buf, DWORD *size)
{
    char full[1024];
    norm_join("", path, full, sizeof full);
    pthread_mutex_lock(&reg_lock);
    if (!reg_seeded) seed_registry();
    regkey *k = find_key(full);
    regval *v = k ? find_val(k, value) : NULL;
    int rc = -1;
    if (v && v->size <= *size) { memcpy(buf, v->data, v->size); *size = v->size; *type = v->type; rc = 0; }
    pthread_mutex_unlock(&reg_lock);
    return rc;
}

EXPORT int ce_reg_get_dword(const char *path, const char *value, DWORD *out)
{
    unsigned char b[8]; DWORD t, n = sizeof b;
    if (reg_get(path, value, &t, b, &n) || n < 4) return -1;
    memcpy(out, b, 4);
    return 0;
}

EXPORT int ce_reg_get_string(const char *path, const char *value, char *out, size_t size)
{
    unsigned char b[2048] = { 0 }; DWORD t, n = sizeof b - 2;
    if (reg_get(path, value, &t, b, &n)) return -1;
    ce_wide_to_utf8((WCHAR *)b, out, size);
    return 0;
}
