/* Stand-in for the device's Lal.dll (Locate and Launch): geofence actions that fire when the GPS position enters
   or leaves their range, signalling the event handed in at registration and queuing a result for GetResults.
   Reads: $DEVICE_STUB_DIR/gps.txt, the current position as "latitude longitude" in degrees on its first line,
   read every 50 ms while the service is open. Ranges are in metres.
   Buffers are the hand-packed ones of the managed side: LAL_REGISTER 1140 bytes, LAL_RESULT 2160 bytes
   (32-bit handles, unaligned doubles, UTF-16 strings). */
#include "coredll.h"
#include <math.h>
#include <pthread.h>
#include <stdio.h>
#include <stdlib.h>
#include <string.h>
#include <unistd.h>

enum { LAL_SUCCESS = 0, LAL_ERROR_GPS_NOT_OPENED = 0x68, LAL_ERROR_ACTION_NOT_FOUND = 0x6A,
       LAL_ERROR_INVALID_STRUCT_INFO = 0x6B, LAL_ERROR_NULL_HANDLE = 0x6F, LAL_ERROR_DUPLICATE_FRIENDLYNAME = 0x70 };
enum { WHEN_IN = 1, WHEN_OUT = 3 };
enum { RESULT_COMPLETED = 1 };
#define REGISTER_SIZE 1140
#define RESULT_SIZE 2160

typedef struct action {
    uint32_t handle, event;
    double lat, lon, range;
    int32_t when, id;
    uint16_t text[512], name[32];
    uint32_t delay, count, fired;
    int inside;
    struct action *next;
} action;

typedef struct result { action a; double lat, lon; struct result *next; } result;

static pthread_mutex_t lock = PTHREAD_MUTEX_INITIALIZER;
static action *actions;
static result *results;
static uint32_t next_handle = 1;
static int opened;
static pthread_t monitor;

static double distance(double lat1, double lon1, double lat2, double lon2)
{
    const double r = 6371000.0, d = M_PI / 180.0;
    double a = pow(sin((lat2 - lat1) * d / 2), 2) + cos(lat1 * d) * cos(lat2 * d) * pow(sin((lon2 - lon1) * d / 2), 2);
    return 2 * r * asin(sqrt(a));
}

static int read_position(double *lat, double *lon)
{
    char path[1024];
    FILE *f = fopen(ce_stub_path("gps.txt", path, sizeof path), "r");
    if (!f) return 0;
    int ok = fscanf(f, "%lf %lf", lat, lon) == 2;
    fclose(f);
    return ok;
}

static void *monitor_thread(void *arg)
{
    for (;;) {
        double lat, lon;
        pthread_mutex_lock(&lock);
        if (!opened) { pthread_mutex_unlock(&lock); return NULL; }
        if (read_position(&lat, &lon))
            for (action *a = actions; a; a = a->next) {
                int inside = distance(a->lat, a->lon, lat, lon) <= a->range;
                int fire = inside != a->inside && (inside ? a->when == WHEN_IN : a->when == WHEN_OUT);
                a->inside = inside;
                if (!fire || (a->count && a->fired >= a->count)) continue;
                a->fired++;
                result *r = calloc(1, sizeof *r), **t = &results;
                r->a = *a; r->lat = lat; r->lon = lon;
                while (*t) t = &(*t)->next;
                *t = r;
                ce_event_set((HANDLE)(uintptr_t)a->event);
            }
        pthread_mutex_unlock(&lock);
        usleep(50000);
    }
}

EXPORT uint32_t Open(HANDLE location, HANDLE status)
{
    pthread_mutex_lock(&lock);
    if (!opened) { opened = 1; pthread_create(&monitor, NULL, monitor_thread, NULL); }
    pthread_mutex_unlock(&lock);
    return LAL_SUCCESS;
}

EXPORT uint32_t Close(void)
{
    pthread_mutex_lock(&lock);
    int was = opened;
    opened = 0;
    pthread_mutex_unlock(&lock);
    if (was) pthread_join(monitor, NULL);
    return LAL_SUCCESS;
}

static uint32_t rd32(const unsigned char *b, int off) { uint32_t v; memcpy(&v, b + off, 4); return v; }
static double rdd(const unsigned char *b, int off) { double v; memcpy(&v, b + off, 8); return v; }

EXPORT uint32_t Register(intptr_t *out, const unsigned char *b)
{
    if (!b || rd32(b, 0) != REGISTER_SIZE) return LAL_ERROR_INVALID_STRUCT_INFO;
    if (!rd32(b, 8)) return LAL_ERROR_NULL_HANDLE;
    action *a = calloc(1, sizeof *a);
    a->event = rd32(b, 8);
    a->lat = rdd(b, 12); a->lon = rdd(b, 20); a->range = rdd(b, 28);
    a->when = (int32_t)rd32(b, 36); a->id = (int32_t)rd32(b, 40);
    memcpy(a->text, b + 44, 1024); a->text[511] = 0;
    a->delay = rd32(b, 1068); a->count = rd32(b, 1072);
    memcpy(a->name, b + 1076, 64); a->name[31] = 0;
    pthread_mutex_lock(&lock);
    uint32_t rc = LAL_SUCCESS;
    if (!opened) rc = LAL_ERROR_GPS_NOT_OPENED;
    for (action *x = actions; x && !rc; x = x->next) if (!memcmp(x->name, a->name, sizeof a->name)) rc = LAL_ERROR_DUPLICATE_FRIENDLYNAME;
    if (!rc) { a->handle = next_handle++; a->next = actions; actions = a; *out = a->handle; }
    pthread_mutex_unlock(&lock);
    if (rc) free(a);
    return rc;
}

EXPORT uint32_t Unregister(intptr_t h)
{
    uint32_t rc = LAL_ERROR_ACTION_NOT_FOUND;
    pthread_mutex_lock(&lock);
    for (action **t = &actions; *t; t = &(*t)->next)
        if ((*t)->handle == (uint32_t)h) { action *a = *t; *t = a->next; free(a); rc = LAL_SUCCESS; break; }
    pthread_mutex_unlock(&lock);
    return rc;
}

EXPORT uint32_t UnregisterAll(void)
{
    pthread_mutex_lock(&lock);
    while (actions) { action *a = actions; actions = a->next; free(a); }
    pthread_mutex_unlock(&lock);
    return LAL_SUCCESS;
}

static void wr32(unsigned char *b, int off, uint32_t v) { memcpy(b + off, &v, 4); }
static void wrd(unsigned char *b, int off, double v) { memcpy(b + off, &v, 8); }

/* With no buffer, the count of results waiting; else up to *count results, taken off the queue. */
EXPORT uint32_t GetResults(unsigned char *buf, uint32_t *count)
{
    pthread_mutex_lock(&lock);
    uint32_t n = 0;
    for (result *r = results; r; r = r->next) n++;
    if (buf) {
        uint32_t i = 0;
        for (; i < *count && results; i++) {
            result *r = results; results = r->next;
            unsigned char *b = buf + (size_t)i * RESULT_SIZE;
            char where[128];
            memset(b, 0, RESULT_SIZE);
            wr32(b, 0, r->a.handle);
            wrd(b, 4, r->a.lat); wrd(b, 12, r->a.lon); wrd(b, 20, r->a.range);
            wr32(b, 28, (uint32_t)r->a.when); wr32(b, 32, (uint32_t)r->a.id);
            memcpy(b + 36, r->a.text, 1024);
            wr32(b, 1060, r->a.delay); wr32(b, 1064, r->a.count);
            memcpy(b + 1068, r->a.name, 64);
            wr32(b, 1132, RESULT_COMPLETED);
            snprintf(where, sizeof where, "%.6f %.6f", r->lat, r->lon);
            ce_utf8_to_wide(where, (uint16_t *)(b + 1136), 512);
            free(r);
        }
        n = i;
    }
    *count = n;
    pthread_mutex_unlock(&lock);
    return LAL_SUCCESS;
}

EXPORT uint32_t ClearResults(void)
{
    pthread_mutex_lock(&lock);
    while (results) { result *r = results; results = r->next; free(r); }
    pthread_mutex_unlock(&lock);
    return LAL_SUCCESS;
}
