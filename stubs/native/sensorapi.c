/* Stand-in for SensorAPI.dll, the sensor framework that Symbol.Sensor (028) calls: the sensors of the device, their
   properties (kept per sensor; a master handle owns them), sampling at the sample rate into a buffer per handle,
   data notification at the notify threshold and property-change notification, both through coredll events.
   Reads, at the time of each call, from $DEVICE_STUB_DIR:
     sensors.txt          the sensors, one a line: "TYPE;name;vendor[;min;max;scale factor]", TYPE as in SENSOR_TYPE
                          (ACCELEROMETER, TEMPERATURE, ...); the line number (from 1) is the sensor's UID
     sensor<UID>.txt      the sensor's readings in the order they happen, one a line: "x y z" or a single value;
                          the last line is the present reading, sampling takes them in turn
     sensor_versions.txt  component versions, "micro|firmware|vp|hal|driver|api|service=major.minor.build" lines */
#include "coredll.h"
#include <pthread.h>
#include <stdio.h>
#include <stdlib.h>
#include <string.h>
#include <strings.h>
#include <time.h>
#include <unistd.h>

#define S_OK 0u
#define E_UNSUPPORTED 0xE0000001u
#define E_INVALID_PARAMETER 0xE0000004u
#define E_INVALID_HANDLE 0xE0000007u
#define E_SAMPLING_IN_PROGRESS 0xE0000008u
#define E_NOT_FOUND 0xE000000Cu
#define E_NO_MORE_ITEMS 0xE000000Du
#define E_MASTER_ALREADY_USED 0xE000000Eu
#define E_SETTING_PARAMS 0xE0000010u
#define E_READ_ONLY 0xE0000011u
#define E_NO_DATA 0xE0000012u

#define INFO_SIZE 288
#define MAX_SENSORS 32
#define MAX_STATES 512
#define MAX_HANDLES 32
#define MAX_PROPS 9               /* CONFIG_TYPE_INTERNAL 1..8 */
#define MAX_CHANGES 64

typedef struct { uint32_t allocated, used; } struct_info;

typedef struct {
    struct_info si;
    uint32_t uid, type, context, connection, sampling, unit;
    char name[128], vendor[128];
} sensor_info;

typedef struct {
    struct_info si;
    uint32_t type, timestamp;
    int32_t v[3];
} sample;                         /* SensorDataGeneric, 28 bytes */

/* A sensor of a sensors.txt file, found by the file and the UID. */
typedef struct { char file[1024]; uint32_t uid; int32_t props[MAX_PROPS]; int master; } sensor_state;

typedef struct handle {
    intptr_t id;
    uint32_t uid;
    sensor_state *state;
    int master, on_rate;
    sample *buf;
    uint32_t size, count, drops;
    HANDLE data_event, prop_event;
    uint32_t threshold;
    int32_t changes[MAX_CHANGES][2];
    int nchanges;
    int sampling, consumed;
    sample last;
    int has_last;
    pthread_t thread;
} handle;

static pthread_mutex_t s_lock = PTHREAD_MUTEX_INITIALIZER;
static handle *s_handles[MAX_HANDLES];
static sensor_state s_states[MAX_STATES];
static intptr_t s_next_id = 0x6100;

static const struct { const char *name; uint32_t type, unit, sampling, context; } s_types[] = {
    { "ACCELEROMETER", 1, 1, 2, 1 }, { "ORIENTATION", 2, 0, 1, 1 }, { "TILT_ANGLE", 3, 3, 2, 1 },
    { "MOTION", 4, 0, 1, 1 }, { "ECOMPASS", 5, 3, 2, 1 }, { "AMBIENT_LIGHT", 8, 2, 1, 2 },
    { "PROXIMITY", 9, 0, 1, 1 }, { "TEMPERATURE", 12, 6, 2, 2 }, { "HUMIDITY", 13, 8, 2, 2 },
};

typedef struct { sensor_info info; int32_t min, max, scale; } sensor_def;

static FILE *s_open_input(const char *name)
{
    char path[1024];
    return fopen(ce_stub_path(name, path, sizeof path), "r");
}

/* Reads sensors.txt; returns the number of sensors. */
static int s_sensors(sensor_def *out, int max)
{
    FILE *f = s_open_input("sensors.txt");
    char line[512];
    int n = 0, uid = 0;
    if (!f) return 0;
    while (n < max && fgets(line, sizeof line, f)) {
        line[strcspn(line, "\r\n")] = 0;
        uid++;
        char *field[6] = { 0 };
        int k = 0;
        for (char *p = line, *s; k < 6 && (s = strsep(&p, ";")); ) field[k++] = s;
        if (!field[0] || !*field[0] || field[0][0] == '#') continue;
        sensor_def *d = &out[n];
        memset(d, 0, sizeof *d);
        size_t t;
        for (t = 0; t < sizeof s_types / sizeof s_types[0] && strcasecmp(s_types[t].name, field[0]); t++) ;
        if (t == sizeof s_types / sizeof s_types[0]) continue;
        d->info.si.allocated = d->info.si.used = INFO_SIZE;
        d->info.uid = (uint32_t)uid;
        d->info.type = s_types[t].type;
        d->info.unit = s_types[t].unit;
        d->info.sampling = s_types[t].sampling;
        d->info.context = s_types[t].context;
        d->info.connection = 1;   /* internal */
        snprintf(d->info.name, sizeof d->info.name, "%s", field[1] ? field[1] : "");
        snprintf(d->info.vendor, sizeof d->info.vendor, "%s", field[2] ? field[2] : "");
        d->min = field[3] ? atoi(field[3]) : 0;
        d->max = field[4] ? atoi(field[4]) : 0;
        d->scale = field[5] ? atoi(field[5]) : 1;
        n++;
    }
    fclose(f);
    return n;
}

static int s_find_def(uint32_t uid, sensor_def *out)
{
    sensor_def d[MAX_SENSORS];
    int n = s_sensors(d, MAX_SENSORS);
    for (int i = 0; i < n; i++) if (d[i].info.uid == uid) { *out = d[i]; return 1; }
    return 0;
}

/* The kept state of a sensor; created with the defaults from sensors.txt. Lock held. */
static sensor_state *s_state(const sensor_def *d)
{
    char path[1024];
    ce_stub_path("sensors.txt", path, sizeof path);
    for (int i = 0; i < MAX_STATES; i++)
        if (s_states[i].uid == d->info.uid && !strcmp(s_states[i].file, path)) return &s_states[i];
    for (int i = 0; i < MAX_STATES; i++)
        if (!s_states[i].uid) {
            sensor_state *s = &s_states[i];
            memset(s, 0, sizeof *s);
            snprintf(s->file, sizeof s->file, "%s", path);
            s->uid = d->info.uid;
            s->props[1] = d->min; s->props[2] = d->max; s->props[3] = d->max;
            s->props[4] = d->min; s->props[5] = d->max; s->props[6] = 10; s->props[8] = d->scale;
            return s;
        }
    return NULL;
}

static handle *s_get(intptr_t id)
{
    for (int i = 0; i < MAX_HANDLES; i++) if (s_handles[i] && s_handles[i]->id == id) return s_handles[i];
    return NULL;
}

/* ---------- version ---------- */
EXPORT uint32_t SENSOR_GetVersion(uint32_t component, uint8_t *v)
{
    static const struct { uint32_t id; const char *key; } keys[] = {
        { 1, "micro" }, { 2, "firmware" }, { 10, "vp" }, { 11, "hal" }, { 12, "driver" }, { 13, "api" }, { 14, "service" } };
    const char *key = NULL;
    for (size_t i = 0; i < sizeof keys / sizeof keys[0]; i++) if (keys[i].id == component) key = keys[i].key;
    if (!key) return E_INVALID_PARAMETER;
    FILE *f = s_open_input("sensor_versions.txt");
    char line[256];
    uint32_t rc = E_UNSUPPORTED;
    size_t kl = strlen(key);
    while (f && fgets(line, sizeof line, f)) {
        line[strcspn(line, "\r\n")] = 0;
        if (strncasecmp(line, key, kl) || line[kl] != '=') continue;
        uint32_t ver[3] = { 0, 0, 0 };
        sscanf(line + kl + 1, "%u.%u.%u", &ver[0], &ver[1], &ver[2]);
        ((struct_info *)v)->used = 148;
        memcpy(v + 8, ver, 12);
        snprintf((char *)v + 20, 128, "%s", line + kl + 1);
        rc = S_OK;
    }
    if (f) fclose(f);
    return rc;
}

/* ---------- finding sensors ---------- */
typedef struct { sensor_def defs[MAX_SENSORS]; int n, next; uint32_t type; } finder;

static uint32_t s_next(finder *f, sensor_info *info, uint32_t none)
{
    while (f->next < f->n) {
        sensor_def *d = &f->defs[f->next++];
        if (f->type != 9999 && f->type != d->info.type) continue;
        if (info->si.allocated < INFO_SIZE) return E_INVALID_PARAMETER;
        uint32_t allocated = info->si.allocated;
        *info = d->info;
        info->si.allocated = allocated;
        return S_OK;
    }
    return none;
}

EXPORT uint32_t SENSOR_FindFirst(sensor_info *info, intptr_t *find)
{
    finder *f = calloc(1, sizeof *f);
    f->n = s_sensors(f->defs, MAX_SENSORS);
    f->type = info->type;
    uint32_t rc = s_next(f, info, E_NOT_FOUND);
    if (rc != S_OK) { free(f); *find = 0; return rc; }
    *find = (intptr_t)f;
    return S_OK;
}

EXPORT uint32_t SENSOR_FindNext(intptr_t find, sensor_info *info)
{
    return find ? s_next((finder *)find, info, E_NO_MORE_ITEMS) : E_INVALID_HANDLE;
}

EXPORT uint32_t SENSOR_FindClose(intptr_t find)
{
    if (!find) return E_INVALID_HANDLE;
    free((finder *)find);
    return S_OK;
}

/* ---------- open and close ---------- */
EXPORT uint32_t SENSOR_Open(uint32_t mode, sensor_info *info, intptr_t *out)
{
    sensor_def d;
    if (!s_find_def(info->uid, &d) || d.info.type != info->type) return E_NOT_FOUND;
    uint32_t rc = S_OK;
    pthread_mutex_lock(&s_lock);
    sensor_state *s = s_state(&d);
    int slot = -1;
    for (int i = 0; i < MAX_HANDLES && slot < 0; i++) if (!s_handles[i]) slot = i;
    if (!s || slot < 0) rc = E_INVALID_PARAMETER;
    else if (mode == 1 && s->master) rc = E_MASTER_ALREADY_USED;
    else {
        handle *h = calloc(1, sizeof *h);
        h->id = s_next_id++;
        h->uid = d.info.uid;
        h->state = s;
        h->master = mode == 1;
        h->on_rate = d.info.sampling == 2;
        h->size = 1;
        h->buf = calloc(1, sizeof(sample));
        if (h->master) s->master = 1;
        s_handles[slot] = h;
        *out = h->id;
    }
    pthread_mutex_unlock(&s_lock);
    return rc;
}

static void s_stop_sampling(handle *h)
{
    if (!h->sampling) return;
    h->sampling = 0;
    pthread_mutex_unlock(&s_lock);
    pthread_join(h->thread, NULL);
    pthread_mutex_lock(&s_lock);
}

EXPORT uint32_t SENSOR_Close(intptr_t id)
{
    pthread_mutex_lock(&s_lock);
    handle *h = s_get(id);
    if (!h) { pthread_mutex_unlock(&s_lock); return E_INVALID_HANDLE; }
    s_stop_sampling(h);
    for (int i = 0; i < MAX_HANDLES; i++) if (s_handles[i] == h) s_handles[i] = NULL;
    if (h->master) h->state->master = 0;
    pthread_mutex_unlock(&s_lock);
    free(h->buf);
    free(h);
    return S_OK;
}

/* Looks up the handle and its sensor state; returns 0 with the lock held. */
static uint32_t s_enter(intptr_t id, handle **h, sensor_state **s)
{
    pthread_mutex_lock(&s_lock);
    *h = s_get(id);
    if (!*h) { pthread_mutex_unlock(&s_lock); return E_INVALID_HANDLE; }
    *s = (*h)->state;
    return S_OK;
}

/* ---------- properties ---------- */
EXPORT uint32_t SENSOR_GetProperty(intptr_t id, uint32_t prop, int32_t *value)
{
    handle *h;
    sensor_state *s;
    uint32_t rc = s_enter(id, &h, &s);
    if (rc) return rc;
    if (prop < 1 || prop >= MAX_PROPS) rc = E_UNSUPPORTED;
    else *value = s->props[prop];
    pthread_mutex_unlock(&s_lock);
    return rc;
}

EXPORT uint32_t SENSOR_SetProperty(intptr_t id, uint32_t prop, int32_t value)
{
    handle *h;
    sensor_state *s;
    uint32_t rc = s_enter(id, &h, &s);
    if (rc) return rc;
    if (prop < 1 || prop >= MAX_PROPS) rc = E_UNSUPPORTED;
    else if (prop == 1 || prop == 2 || prop == 8) rc = E_READ_ONLY;
    else if (s->master && !h->master) rc = E_SETTING_PARAMS;
    else if ((prop == 4 && value > s->props[5]) || (prop == 5 && value < s->props[4])) rc = E_INVALID_PARAMETER;
    else if (prop == 6 && !(value == 1 || value == 2 || value == 5 || value == 10 || value == 20 || value == 50 ||
                            value == 100 || value == 200 || value == 400)) rc = E_INVALID_PARAMETER;
    else if (s->props[prop] != value) {
        s->props[prop] = value;
        for (int i = 0; i < MAX_HANDLES; i++) {
            handle *o = s_handles[i];
            if (!o || o == h || o->state != s || !o->prop_event || o->nchanges == MAX_CHANGES) continue;
            o->changes[o->nchanges][0] = (int32_t)prop;
            o->changes[o->nchanges][1] = value;
            o->nchanges++;
            ce_event_set(o->prop_event);
        }
    }
    pthread_mutex_unlock(&s_lock);
    return rc;
}

EXPORT uint32_t SENSOR_RegisterPropertyNotification(intptr_t id, uint32_t type, HANDLE event)
{
    handle *h;
    sensor_state *s;
    uint32_t rc = s_enter(id, &h, &s);
    if (rc) return rc;
    if (type != 1 || !event) rc = E_INVALID_PARAMETER;
    else { h->prop_event = event; h->nchanges = 0; }
    pthread_mutex_unlock(&s_lock);
    return rc;
}

EXPORT uint32_t SENSOR_DeregisterPropertyNotification(intptr_t id)
{
    handle *h;
    sensor_state *s;
    uint32_t rc = s_enter(id, &h, &s);
    if (rc) return rc;
    h->prop_event = NULL;
    pthread_mutex_unlock(&s_lock);
    return S_OK;
}

EXPORT uint32_t SENSOR_GetChangedProperty(intptr_t id, int32_t *prop, int32_t *value)
{
    handle *h;
    sensor_state *s;
    uint32_t rc = s_enter(id, &h, &s);
    if (rc) return rc;
    if (!h->nchanges) rc = E_NO_DATA;
    else {
        *prop = h->changes[0][0];
        *value = h->changes[0][1];
        memmove(h->changes, h->changes + 1, sizeof h->changes[0] * (size_t)--h->nchanges);
        if (h->nchanges && h->prop_event) ce_event_set(h->prop_event);   /* the event resets itself */
    }
    pthread_mutex_unlock(&s_lock);
    return rc;
}

/* ---------- readings ---------- */
static uint32_t s_ticks(void)
{
    struct timespec t;
    clock_gettime(CLOCK_MONOTONIC, &t);
    return (uint32_t)(t.tv_sec * 1000 + t.tv_nsec / 1000000);
}

static int s_parse(const char *line, sample *out)
{
    int32_t v[3];
    int n = sscanf(line, "%d %d %d", &v[0], &v[1], &v[2]);
    if (n != 1 && n != 3) return 0;
    memset(out, 0, sizeof *out);
    out->si.allocated = out->si.used = sizeof *out;
    out->type = n == 3 ? 1 : 2;   /* vector, scalar */
    out->timestamp = s_ticks();
    memcpy(out->v, v, sizeof(int32_t) * (size_t)n);
    return 1;
}

/* Reading number `index` (from 0) of the sensor, or the last one when index < 0; returns 0 when there is none. */
static int s_reading(uint32_t uid, int index, sample *out)
{
    char name[64], line[256];
    snprintf(name, sizeof name, "sensor%u.txt", uid);
    FILE *f = s_open_input(name);
    int n = 0, found = 0;
    while (f && fgets(line, sizeof line, f)) {
        if (!strchr(line, '\n')) break;                     /* still being written */
        sample s;
        if (!s_parse(line, &s)) continue;
        if (index < 0 || n == index) { *out = s; found = 1; }
        if (n++ == index) break;
    }
    if (f) fclose(f);
    return found;
}

EXPORT uint32_t SENSOR_GetSensorData(intptr_t id, sample *out)
{
    handle *h;
    sensor_state *s;
    uint32_t rc = s_enter(id, &h, &s);
    if (rc) return rc;
    uint32_t uid = h->uid;
    pthread_mutex_unlock(&s_lock);
    sample r;
    if (!s_reading(uid, -1, &r)) { out->si.used = 0; return E_NO_DATA; }
    uint32_t allocated = out->si.allocated;
    if (allocated < sizeof r) return E_INVALID_PARAMETER;
    *out = r;
    out->si.allocated = allocated;
    return S_OK;
}

/* Adds a sample to the handle's buffer (dropping the oldest when full) and signals at the threshold. Lock held. */
static void s_push(handle *h, const sample *r)
{
    if (h->count == h->size) {
        memmove(h->buf, h->buf + 1, sizeof(sample) * (h->size - 1));
        h->count--;
        h->drops++;
    }
    h->buf[h->count++] = *r;
    if (h->data_event && h->threshold && h->count >= h->threshold) ce_event_set(h->data_event);
}

static void *s_sampler(void *arg)
{
    handle *h = arg;
    for (;;) {
        pthread_mutex_lock(&s_lock);
        if (!h->sampling) { pthread_mutex_unlock(&s_lock); break; }
        int rate = h->state->props[6] > 0 ? h->state->props[6] : 10;
        sample r;
        if (s_reading(h->uid, h->consumed, &r)) {
            h->consumed++;
            h->last = r;
            h->has_last = 1;
            s_push(h, &r);
        } else if (h->on_rate && h->has_last) {
            r = h->last;
            r.timestamp = s_ticks();
            s_push(h, &r);
        }
        pthread_mutex_unlock(&s_lock);
        usleep(1000000 / (useconds_t)rate);
    }
    return NULL;
}

EXPORT uint32_t SENSOR_StartSampling(intptr_t id)
{
    handle *h;
    sensor_state *s;
    uint32_t rc = s_enter(id, &h, &s);
    if (rc) return rc;
    if (h->sampling) rc = E_SAMPLING_IN_PROGRESS;
    else {
        h->sampling = 1;
        h->consumed = 0;
        h->has_last = 0;
        if (pthread_create(&h->thread, NULL, s_sampler, h)) { h->sampling = 0; rc = E_INVALID_PARAMETER; }
    }
    pthread_mutex_unlock(&s_lock);
    return rc;
}

EXPORT uint32_t SENSOR_StopSampling(intptr_t id)
{
    handle *h;
    sensor_state *s;
    uint32_t rc = s_enter(id, &h, &s);
    if (rc) return rc;
    s_stop_sampling(h);
    pthread_mutex_unlock(&s_lock);
    return S_OK;
}

EXPORT uint32_t SENSOR_SetBufferSize(intptr_t id, uint32_t size)
{
    handle *h;
    sensor_state *s;
    uint32_t rc = s_enter(id, &h, &s);
    if (rc) return rc;
    if (size == 0 || (h->data_event && h->threshold > size)) rc = E_INVALID_PARAMETER;
    else {
        sample *b = calloc(size, sizeof(sample));
        uint32_t keep = h->count < size ? h->count : size;
        memcpy(b, h->buf + (h->count - keep), sizeof(sample) * keep);
        h->drops += h->count - keep;
        free(h->buf);
        h->buf = b;
        h->size = size;
        h->count = keep;
    }
    pthread_mutex_unlock(&s_lock);
    return rc;
}

EXPORT uint32_t SENSOR_ClearBuffer(intptr_t id)
{
    handle *h;
    sensor_state *s;
    uint32_t rc = s_enter(id, &h, &s);
    if (rc) return rc;
    h->count = h->drops = 0;
    pthread_mutex_unlock(&s_lock);
    return S_OK;
}

EXPORT uint32_t SENSOR_GetBufferData(intptr_t id, sample *out, uint32_t *count, uint32_t *drops)
{
    handle *h;
    sensor_state *s;
    uint32_t rc = s_enter(id, &h, &s);
    if (rc) return rc;
    if (!out) *count = h->count;
    else {
        uint32_t n = *count < h->count ? *count : h->count;
        memcpy(out, h->buf, sizeof(sample) * n);
        memmove(h->buf, h->buf + n, sizeof(sample) * (h->count - n));
        h->count -= n;
        *count = n;
        *drops = h->drops;
        h->drops = 0;
        if (h->data_event && h->threshold && h->count >= h->threshold) ce_event_set(h->data_event);
    }
    if (*count == 0) rc = E_NO_DATA;
    pthread_mutex_unlock(&s_lock);
    return rc;
}

EXPORT uint32_t SENSOR_RegisterDataNotification(intptr_t id, uint32_t type, HANDLE event, uint32_t threshold)
{
    handle *h;
    sensor_state *s;
    uint32_t rc = s_enter(id, &h, &s);
    if (rc) return rc;
    if (type != 1 || !event || threshold > h->size) rc = E_INVALID_PARAMETER;
    else {
        h->data_event = event;
        h->threshold = threshold;
        if (threshold && h->count >= threshold) ce_event_set(event);
    }
    pthread_mutex_unlock(&s_lock);
    return rc;
}

EXPORT uint32_t SENSOR_DeregisterDataNotification(intptr_t id)
{
    handle *h;
    sensor_state *s;
    uint32_t rc = s_enter(id, &h, &s);
    if (rc) return rc;
    h->data_event = NULL;
    h->threshold = 0;
    pthread_mutex_unlock(&s_lock);
    return S_OK;
}
