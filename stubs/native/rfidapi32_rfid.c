/* Stand-in for the older RfidApi32.dll that Symbol.RFID (022) calls: a reader on a serial port, with tags in its
   field. It keeps per reader the capability values, power state, tag mask and tag inventory, and per tag what
   program/erase/lock/kill did to it. Shares librfidapi32.so with the RFID3 functions (rfidapi32_rfid3.c).
   Reads, at the time of each call, from $DEVICE_STUB_DIR:
     rfid_devices.txt  readers attached, one a line: "<port name> <port number>", e.g. "COM1: 1"
     rfid_reader.txt   the attached reader's data, "firmware=...", "date=...", "serial=..." lines
     rfid_tags.txt     tags in the field, one a line: "<hex tag id> [C0|C0+|C1|G2] [antenna]" (default G2, 1);
                       the id names the physical tag, and what program/erase/lock/kill did to it is kept
     rfid_trigger.txt  trigger presses, one a line as they happen: "press" (both stages), "stage1", "release" */
#include "coredll.h"
#include <pthread.h>
#include <stdio.h>
#include <stdlib.h>
#include <string.h>
#include <strings.h>
#include <ctype.h>
#include <time.h>
#include <unistd.h>

enum { R_SUCCESS = 0, R_PORT_OPEN_ERROR = 1, R_PARAM_ERROR = 2, R_CANNOT_ALLOC = 4, R_MAX_TAGS_EXCEEDED = 8, R_PORT_NOT_OPEN = 13,
       R_FIND_COMPLETE = 16, R_INVALID_HANDLE = 17, R_CAPNOTSUPPORTED = 20, R_CAPREADONLY = 21,
       R_CMD_NOTAG = 0x86, R_CMD_TAGLOCK = 0x89, R_CMD_KILLFAIL = 0x8A, R_CMD_LOCKFAIL = 0x8B };

#define ID_LEN 17
#define CAP_SIZE 32
#define CAP_SLOTS (37 + 17)          /* caps 0..36 and the internal caps 0x800000..0x800010 */
#define MASK_SIZE 99                 /* bit length, bit start offset, 17 id bytes, 80 reserved */
#define MAX_INV 512
#define MAX_READERS 16

typedef struct { uint8_t id[ID_LEN]; int len, type, ant; uint32_t reads; struct tm seen; int ms; } inv_tag;

typedef struct reader {
    intptr_t handle;                 /* never reused, so a stale handle is refused */
    int port;                        /* -1: port closed */
    uint8_t caps[CAP_SLOTS][CAP_SIZE];
    int32_t power;
    uint8_t mask[MASK_SIZE];
    inv_tag inv[MAX_INV];
    int ninv;
    uint32_t total_reads, seq;
    /* trigger messages */
    intptr_t trig_handle, hwnd;
    uint32_t msg, trig_mask, trig_state;
    int trig_run, trig_done;         /* trig_done: lines of rfid_trigger.txt already taken */
    char trig_file[1024];
    pthread_t trig_thread;
} reader;

/* A physical tag in a field file, found by the file and the id it was listed with. */
typedef struct tag {
    char file[1024], key[64];
    uint8_t id[ID_LEN];
    int len, type, ant, locked, killed;
    uint32_t lock_code;
    struct tag *next;
} tag;

static pthread_mutex_t rf_lock = PTHREAD_MUTEX_INITIALIZER;
static reader *rf_readers[MAX_READERS];
static intptr_t rf_next_handle = 0x5100;
static tag *rf_tags;

static reader *rf_get(intptr_t h)
{
    for (int i = 0; i < MAX_READERS; i++)
        if (rf_readers[i] && rf_readers[i]->handle == h) return rf_readers[i];
    return NULL;
}

static int rf_cap_slot(uint32_t id)
{
    if (id <= 36) return (id == 3 || (id >= 12 && id <= 23)) ? -1 : (int)id;  /* 3 is no longer supported */
    if (id >= 0x800000 && id <= 0x800010) return 37 + (int)(id - 0x800000);
    return -1;
}

static FILE *rf_open_input(const char *name)
{
    char path[1024];
    return fopen(ce_stub_path(name, path, sizeof path), "r");
}

static void rf_trim(char *s)
{
    s[strcspn(s, "\r\n")] = 0;
}

/* ---------- devices ---------- */
typedef struct { char name[16]; int port; } rf_device;

static int rf_devices(rf_device *out, int max)
{
    FILE *f = rf_open_input("rfid_devices.txt");
    char line[256];
    int n = 0;
    if (!f) return 0;
    while (n < max && fgets(line, sizeof line, f)) {
        rf_device d;
        if (sscanf(line, "%15s %d", d.name, &d.port) == 2 && d.name[0] != '#') out[n++] = d;
    }
    fclose(f);
    return n;
}

typedef struct { rf_device dev[16]; int n, next; } rf_find;

static void rf_write_find(uint8_t *info, const rf_device *d, int index)
{
    memset(info, 0, 48);
    uint32_t u = (uint32_t)index;
    memcpy(info, &u, 4);
    u = (uint32_t)d->port;
    memcpy(info + 4, &u, 4);
    ce_utf8_to_wide(d->name, (WCHAR *)(info + 8), 8);
    u = 0x52464944;                  /* magic */
    memcpy(info + 24, &u, 4);
}

EXPORT uint32_t RFID_FindFirst(intptr_t hLib, uint8_t *info, intptr_t *find)
{
    rf_find *f = calloc(1, sizeof *f);
    f->n = rf_devices(f->dev, 16);
    if (f->n == 0) { free(f); *find = 0; return R_FIND_COMPLETE; }
    rf_write_find(info, &f->dev[0], 0);
    f->next = 1;
    *find = (intptr_t)f;
    return R_SUCCESS;
}

EXPORT uint32_t RFID_FindNext(intptr_t hLib, uint8_t *info, intptr_t find)
{
    rf_find *f = (rf_find *)find;
    if (!f) return R_INVALID_HANDLE;
    if (f->next >= f->n) return R_FIND_COMPLETE;
    rf_write_find(info, &f->dev[f->next], f->next);
    f->next++;
    return R_SUCCESS;
}

EXPORT uint32_t RFID_FindClose(intptr_t hLib, intptr_t find)
{
    free((rf_find *)find);
    return R_SUCCESS;
}

/* ---------- library handle and port ---------- */
EXPORT uint32_t RFID_Open(intptr_t *h)
{
    reader *r = calloc(1, sizeof *r);
    r->port = -1;
    r->caps[8][1] = r->caps[8][2] = r->caps[8][3] = r->caps[8][4] = 1;   /* enabled tag types */
    r->caps[7][1] = r->caps[7][2] = r->caps[7][3] = r->caps[7][4] = 1;   /* supported tag types */
    r->caps[5][0] = 4;                                                   /* tag type: Gen2 */
    r->power = 1;
    pthread_mutex_lock(&rf_lock);
    for (int i = 0; i < MAX_READERS; i++)
        if (!rf_readers[i]) {
            r->handle = rf_next_handle++;
            rf_readers[i] = r;
            break;
        }
    pthread_mutex_unlock(&rf_lock);
    if (!r->handle) { free(r); return R_PORT_OPEN_ERROR; }
    *h = r->handle;
    return R_SUCCESS;
}

static void rf_trigger_stop(reader *r)
{
    if (!r->trig_run) return;
    r->trig_run = 0;
    pthread_join(r->trig_thread, NULL);
    r->trig_handle = 0;
}

EXPORT uint32_t RFID_Close(intptr_t *h)
{
    reader *r = NULL;
    pthread_mutex_lock(&rf_lock);
    for (int i = 0; i < MAX_READERS; i++)
        if (rf_readers[i] && rf_readers[i]->handle == *h) { r = rf_readers[i]; rf_readers[i] = NULL; }
    pthread_mutex_unlock(&rf_lock);
    if (!r) return R_INVALID_HANDLE;
    rf_trigger_stop(r);
    free(r);
    *h = 0;
    return R_SUCCESS;
}

EXPORT uint32_t RFID_OpenReader(intptr_t h, int32_t port)
{
    rf_device d[16];
    int n = rf_devices(d, 16), rc = R_PORT_OPEN_ERROR;
    pthread_mutex_lock(&rf_lock);
    reader *r = rf_get(h);
    if (!r) rc = R_INVALID_HANDLE;
    else
        for (int i = 0; i < n; i++)
            if (d[i].port == port) { r->port = port; rc = R_SUCCESS; }
    pthread_mutex_unlock(&rf_lock);
    return rc;
}

EXPORT uint32_t RFID_CloseReader(intptr_t h)
{
    int rc = R_SUCCESS;
    pthread_mutex_lock(&rf_lock);
    reader *r = rf_get(h);
    if (!r) rc = R_INVALID_HANDLE;
    else if (r->port < 0) rc = R_PORT_NOT_OPEN;
    else r->port = -1;
    pthread_mutex_unlock(&rf_lock);
    return rc;
}

/* Looks up the reader under rf_lock; returns the error code, or 0 with the lock held. */
static int rf_enter(intptr_t h, int need_port, reader **out)
{
    pthread_mutex_lock(&rf_lock);
    reader *r = rf_get(h);
    int rc = !r ? R_INVALID_HANDLE : (need_port && r->port < 0) ? R_PORT_NOT_OPEN : R_SUCCESS;
    if (rc) pthread_mutex_unlock(&rf_lock);
    *out = r;
    return rc;
}

/* ---------- status text (UTF-16, owned here) ---------- */
static const struct { int code; const char *text; } rf_texts[] = {
    { 0, "Success" }, { -1, "Unknown error" }, { 1, "Unable to open the port" }, { 2, "Invalid parameter" },
    { 3, "CRC error" }, { 4, "Unable to allocate memory" }, { 5, "Port write error" }, { 6, "Port read error" },
    { 7, "Unknown error" }, { 8, "Maximum number of tags exceeded" }, { 9, "Command timed out" },
    { 10, "Upload OK" }, { 11, "Upload end" }, { 12, "Reader engine busy" }, { 13, "Port not open" },
    { 14, "Unknown communication type" }, { 15, "Buffer too small" }, { 16, "Find complete" },
    { 17, "Invalid handle" }, { 18, "No device power" }, { 19, "Invalid flash file" },
    { 20, "Capability not supported" }, { 21, "Capability is read only" }, { 22, "Tag detected" },
    { 23, "Tag type disabled" }, { 24, "Tag type not supported" }, { 0x86, "No tag in the field" },
    { 0x87, "Erase failed" }, { 0x88, "Program failed" }, { 0x89, "Tag is locked" }, { 0x8A, "Kill failed" },
    { 0x8B, "Lock failed" },
};
static WCHAR rf_wtexts[sizeof rf_texts / sizeof rf_texts[0]][48];
static WCHAR rf_wunknown[48];
static pthread_once_t rf_texts_once = PTHREAD_ONCE_INIT;

static void rf_texts_init(void)
{
    for (size_t i = 0; i < sizeof rf_texts / sizeof rf_texts[0]; i++) ce_utf8_to_wide(rf_texts[i].text, rf_wtexts[i], 48);
    ce_utf8_to_wide("Unknown status", rf_wunknown, 48);
}

EXPORT const WCHAR *RFID_GetCommandStatusText(intptr_t h, int32_t stat)
{
    pthread_once(&rf_texts_once, rf_texts_init);
    for (size_t i = 0; i < sizeof rf_texts / sizeof rf_texts[0]; i++)
        if (rf_texts[i].code == stat) return rf_wtexts[i];
    return rf_wunknown;
}

/* ---------- capabilities, power, mask ---------- */
EXPORT uint32_t RFID_GetCapCurrValue(intptr_t h, uint32_t cap, uint32_t *items, uint32_t size, void *buf)
{
    reader *r;
    int rc = rf_enter(h, 0, &r), slot = rf_cap_slot(cap);
    if (rc) return rc;
    if (slot < 0) rc = R_CAPNOTSUPPORTED;
    else if (!buf || size > CAP_SIZE) rc = R_PARAM_ERROR;
    else memcpy(buf, r->caps[slot], size);
    pthread_mutex_unlock(&rf_lock);
    return rc;
}

EXPORT uint32_t RFID_SetCapCurrValue(intptr_t h, uint32_t cap, uint32_t *items, uint32_t size, const void *buf)
{
    reader *r;
    int rc = rf_enter(h, 0, &r), slot = rf_cap_slot(cap);
    if (rc) return rc;
    if (slot < 0) rc = R_CAPNOTSUPPORTED;
    else if (cap == 0 || cap == 7) rc = R_CAPREADONLY;
    else if (!buf || size > CAP_SIZE) rc = R_PARAM_ERROR;
    else {
        memset(r->caps[slot], 0, CAP_SIZE);
        memcpy(r->caps[slot], buf, size);
    }
    pthread_mutex_unlock(&rf_lock);
    return rc;
}

EXPORT uint32_t RFID_GetPowerState(intptr_t h, int32_t *state)
{
    reader *r;
    int rc = rf_enter(h, 0, &r);
    if (rc) return rc;
    *state = r->power;
    pthread_mutex_unlock(&rf_lock);
    return R_SUCCESS;
}

EXPORT uint32_t RFID_SetPowerState(intptr_t h, int32_t state)
{
    reader *r;
    int rc = rf_enter(h, 0, &r);
    if (rc) return rc;
    r->power = state != 0;
    pthread_mutex_unlock(&rf_lock);
    return R_SUCCESS;
}

EXPORT uint32_t RFID_GetTagMask(intptr_t h, uint8_t *mask)
{
    reader *r;
    int rc = rf_enter(h, 0, &r);
    if (rc) return rc;
    memcpy(mask, r->mask, MASK_SIZE);
    pthread_mutex_unlock(&rf_lock);
    return R_SUCCESS;
}

EXPORT uint32_t RFID_SetTagMask(intptr_t h, const uint8_t *mask)
{
    reader *r;
    int rc = rf_enter(h, 0, &r);
    if (rc) return rc;
    if (mask[0] > ID_LEN * 8 || mask[0] + mask[1] > ID_LEN * 8) rc = R_PARAM_ERROR;
    else memcpy(r->mask, mask, MASK_SIZE);
    pthread_mutex_unlock(&rf_lock);
    return rc;
}

EXPORT uint32_t RFID_GetCaps(intptr_t h, uint8_t *caps)
{
    reader *r;
    char line[256], firmware[20] = "", date[20] = "", serial[20] = "";
    FILE *f = rf_open_input("rfid_reader.txt");
    while (f && fgets(line, sizeof line, f)) {
        rf_trim(line);
        if (!strncmp(line, "firmware=", 9)) snprintf(firmware, sizeof firmware, "%.19s", line + 9);
        else if (!strncmp(line, "date=", 5)) snprintf(date, sizeof date, "%.19s", line + 5);
        else if (!strncmp(line, "serial=", 7)) snprintf(serial, sizeof serial, "%.19s", line + 7);
    }
    if (f) fclose(f);
    int rc = rf_enter(h, 1, &r);
    if (rc) return rc;
    memset(caps, 0, 692);
    ce_utf8_to_wide("1.6.1", (WCHAR *)caps, 20);          /* the version of this API */
    ce_utf8_to_wide(firmware, (WCHAR *)(caps + 40), 20);
    ce_utf8_to_wide(date, (WCHAR *)(caps + 80), 20);
    ce_utf8_to_wide(serial, (WCHAR *)(caps + 120), 20);
    pthread_mutex_unlock(&rf_lock);
    return R_SUCCESS;
}

/* ---------- tags in the field ---------- */
static int rf_hex(const char *s, uint8_t *out)
{
    int n = 0;
    while (isxdigit((unsigned char)s[0]) && isxdigit((unsigned char)s[1]) && n < ID_LEN) {
        unsigned v;
        sscanf(s, "%2x", &v);
        out[n++] = (uint8_t)v;
        s += 2;
    }
    return n;
}

static int rf_type(const char *s)
{
    if (!strcasecmp(s, "C0")) return 1;
    if (!strcasecmp(s, "C0+")) return 2;
    if (!strcasecmp(s, "C1")) return 3;
    return 4;
}

/* Lists the tags in the field that the reader sees (not killed, type enabled, matching the mask). Lock held. */
static int rf_field(reader *r, tag **out, int max)
{
    char path[1024], line[256], key[64], type[8];
    FILE *f = fopen(ce_stub_path("rfid_tags.txt", path, sizeof path), "r");
    int n = 0;
    if (!f) return 0;
    while (n < max && fgets(line, sizeof line, f)) {
        int ant = 1;
        type[0] = 0;
        if (sscanf(line, "%63s %7s %d", key, type, &ant) < 1 || key[0] == '#') continue;
        tag *t;
        for (t = rf_tags; t && (strcmp(t->file, path) || strcasecmp(t->key, key)); t = t->next) ;
        if (!t) {
            t = calloc(1, sizeof *t);
            snprintf(t->file, sizeof t->file, "%s", path);
            snprintf(t->key, sizeof t->key, "%s", key);
            t->len = rf_hex(key, t->id);
            t->next = rf_tags;
            rf_tags = t;
        }
        t->type = rf_type(type);
        t->ant = ant;
        if (t->killed || !r->caps[8][t->type]) continue;
        int bits = r->mask[0], start = r->mask[1], match = 1;
        for (int i = 0; i < bits && match; i++) {
            int tb = (t->id[(start + i) / 8] >> (7 - (start + i) % 8)) & 1;
            int mb = (r->mask[2 + i / 8] >> (7 - i % 8)) & 1;
            match = tb == mb;
        }
        if (match) out[n++] = t;
    }
    fclose(f);
    return n;
}

EXPORT uint32_t RFID_ReadTagInventoryArray(intptr_t h, uint8_t *list, int32_t clear, uint8_t in_count, const uint8_t *in_array)
{
    reader *r;
    struct timespec t0, t1;
    clock_gettime(CLOCK_MONOTONIC, &t0);
    int rc = rf_enter(h, 1, &r);
    if (rc) return rc;
    tag *seen[MAX_INV];
    int n = rf_field(r, seen, MAX_INV), fresh = 0;
    if (clear) { r->ninv = 0; r->total_reads = 0; }
    struct timespec now;
    clock_gettime(CLOCK_REALTIME, &now);
    for (int i = 0; i < n; i++) {
        tag *t = seen[i];
        int k;
        for (k = 0; k < r->ninv && (r->inv[k].len != t->len || memcmp(r->inv[k].id, t->id, ID_LEN)); k++) ;
        if (k == r->ninv) {
            if (k == MAX_INV) continue;
            memset(&r->inv[k], 0, sizeof r->inv[k]);
            memcpy(r->inv[k].id, t->id, ID_LEN);
            r->inv[k].len = t->len;
            r->ninv++;
            fresh++;
        }
        r->inv[k].type = t->type;
        r->inv[k].ant = t->ant;
        r->inv[k].reads++;
        localtime_r(&now.tv_sec, &r->inv[k].seen);
        r->inv[k].ms = (int)(now.tv_nsec / 1000000);
        r->total_reads++;
    }
    uint32_t max, hdr[5];
    memcpy(&max, list + 20, 4);
    clock_gettime(CLOCK_MONOTONIC, &t1);
    hdr[0] = (uint32_t)(r->ninv < (int)max ? r->ninv : (int)max);
    hdr[1] = r->total_reads;
    hdr[2] = (uint32_t)fresh;
    hdr[3] = (uint32_t)((t1.tv_sec - t0.tv_sec) * 1000 + (t1.tv_nsec - t0.tv_nsec) / 1000000);
    hdr[4] = ++r->seq;
    memcpy(list, hdr, sizeof hdr);
    for (uint32_t i = 0; i < hdr[0]; i++) {
        uint8_t *p = list + 100 + 64 * i;
        inv_tag *v = &r->inv[i];
        uint16_t st[8] = { (uint16_t)(v->seen.tm_year + 1900), (uint16_t)(v->seen.tm_mon + 1), (uint16_t)v->seen.tm_wday,
                           (uint16_t)v->seen.tm_mday, (uint16_t)v->seen.tm_hour, (uint16_t)v->seen.tm_min,
                           (uint16_t)v->seen.tm_sec, (uint16_t)v->ms };
        uint32_t count = v->reads, type = (uint32_t)v->type;
        memset(p, 0, 64);
        p[0] = 0;                    /* RFID_GETTAG_OK */
        p[1] = (uint8_t)v->ant;
        p[2] = (uint8_t)v->len;
        memcpy(p + 3, v->id, ID_LEN);
        memcpy(p + 20, st, 16);
        memcpy(p + 36, &count, 4);
        memcpy(p + 40, &type, 4);
    }
    rc = r->ninv > (int)max ? R_MAX_TAGS_EXCEEDED : R_SUCCESS;
    pthread_mutex_unlock(&rf_lock);
    return rc;
}

/* ---------- program, erase, lock, kill ---------- */
EXPORT uint32_t RFID_ProgramTags(intptr_t h, const uint8_t *id, uint8_t len, uint8_t verify, uint8_t erase, uint8_t prog)
{
    reader *r;
    tag *seen[MAX_INV];
    int rc = rf_enter(h, 1, &r);
    if (rc) return rc;
    int n = rf_field(r, seen, MAX_INV);
    if (!id || len == 0 || len > ID_LEN) rc = R_PARAM_ERROR;
    else if (n == 0) rc = R_CMD_NOTAG;
    for (int i = 0; i < n && !rc; i++) if (seen[i]->locked) rc = R_CMD_TAGLOCK;
    for (int i = 0; i < n && !rc; i++) {
        memset(seen[i]->id, 0, ID_LEN);
        memcpy(seen[i]->id, id, len);
        seen[i]->len = len;
    }
    pthread_mutex_unlock(&rf_lock);
    return rc;
}

EXPORT uint32_t RFID_EraseTag(intptr_t h, uint8_t verify, uint8_t erase)
{
    reader *r;
    tag *seen[MAX_INV];
    int rc = rf_enter(h, 1, &r);
    if (rc) return rc;
    int n = rf_field(r, seen, MAX_INV);
    if (n == 0) rc = R_CMD_NOTAG;
    for (int i = 0; i < n && !rc; i++) if (seen[i]->locked) rc = R_CMD_TAGLOCK;
    for (int i = 0; i < n && !rc; i++) memset(seen[i]->id, 0, ID_LEN);
    pthread_mutex_unlock(&rf_lock);
    return rc;
}

EXPORT uint32_t RFID_LockTag(intptr_t h, uint8_t len, uint8_t verify, uint8_t attempts, uint8_t code)
{
    reader *r;
    tag *seen[MAX_INV];
    int rc = rf_enter(h, 1, &r);
    if (rc) return rc;
    int n = rf_field(r, seen, MAX_INV);
    if (n == 0) rc = R_CMD_NOTAG;
    for (int i = 0; i < n && !rc; i++) if (seen[i]->locked) rc = R_CMD_LOCKFAIL;
    for (int i = 0; i < n && !rc; i++) { seen[i]->locked = 1; seen[i]->lock_code = code; }
    pthread_mutex_unlock(&rf_lock);
    return rc;
}

EXPORT uint32_t RFID_KillTag(intptr_t h, const uint8_t *id, uint8_t len, uint8_t verify, uint8_t attempts, uint8_t code)
{
    reader *r;
    tag *seen[MAX_INV], *t = NULL;
    int rc = rf_enter(h, 1, &r);
    if (rc) return rc;
    int n = rf_field(r, seen, MAX_INV);
    for (int i = 0; i < n && id; i++)
        if (seen[i]->len == len && !memcmp(seen[i]->id, id, len)) t = seen[i];
    if (!t) rc = R_CMD_NOTAG;
    else if (t->locked && t->lock_code != code) rc = R_CMD_KILLFAIL;
    else t->killed = 1;
    pthread_mutex_unlock(&rf_lock);
    return rc;
}

/* ---------- trigger ---------- */
/* Takes the complete lines of the trigger file after the first r->trig_done; posts a message for each change. */
static void rf_trigger_poll(reader *r, int post)
{
    char path[1024], line[64];
    FILE *f = fopen(ce_stub_path("rfid_trigger.txt", path, sizeof path), "r");
    int n = 0;
    if (strcmp(path, r->trig_file)) { snprintf(r->trig_file, sizeof r->trig_file, "%s", path); r->trig_done = 0; }
    while (f && fgets(line, sizeof line, f)) {
        if (!strchr(line, '\n')) break;                     /* the line is still being written */
        if (n++ < r->trig_done) continue;
        r->trig_done = n;
        if (!post) continue;
        rf_trim(line);
        uint32_t state = !strcasecmp(line, "press") ? 0xFFFF : !strcasecmp(line, "stage1") ? 0x00FF : 0;
        uint32_t prev = r->trig_state;
        r->trig_state = state;
        if ((state & r->trig_mask) != (prev & r->trig_mask))
            ce_post_message(r->hwnd, (int)r->msg, (intptr_t)state, (intptr_t)prev);
    }
    if (f) fclose(f);
    else r->trig_done = 0;
}

static void *rf_trigger_watch(void *arg)
{
    reader *r = arg;
    while (r->trig_run) {
        rf_trigger_poll(r, 1);
        usleep(20000);
    }
    return NULL;
}

EXPORT uint32_t RFID_EnableTriggerMessage(intptr_t *trig, intptr_t h, int32_t flag, intptr_t hwnd, uint32_t msg, uint32_t mask)
{
    reader *r;
    int rc = rf_enter(h, 0, &r);
    if (rc) return rc;
    pthread_mutex_unlock(&rf_lock);
    if (!flag) {
        if (r->trig_handle != *trig) return R_INVALID_HANDLE;
        rf_trigger_stop(r);
        *trig = 0;
        return R_SUCCESS;
    }
    rf_trigger_stop(r);
    r->hwnd = hwnd;
    r->msg = msg;
    r->trig_mask = mask;
    r->trig_file[0] = 0;
    rf_trigger_poll(r, 0);                                  /* presses before now are not news */
    r->trig_run = 1;
    if (pthread_create(&r->trig_thread, NULL, rf_trigger_watch, r)) { r->trig_run = 0; return R_CANNOT_ALLOC; }
    r->trig_handle = r->handle + 0x10000;
    *trig = r->trig_handle;
    return R_SUCCESS;
}
