/* Stand-in for MPS_API.dll, the driver of the RD5000's motion and proximity sensor. Proximity and motion events
   registered by the caller are events (coredll.h) that a watcher thread signals when a new reading is given.
   Reads: $DEVICE_STUB_DIR/proximity.txt (one number, 0-4095) and motion.txt ("x y z"), each read when the raw
   value is asked for; writing new content to a file is a new reading and signals the enabled, registered event. */
#include "coredll.h"
#include <pthread.h>
#include <stdio.h>
#include <stdlib.h>
#include <string.h>
#include <unistd.h>

#define CE_HANDLE_MPS 0x4D50

BOOL CloseHandle(HANDLE h);

typedef struct {
    pthread_mutex_t lock;
    pthread_t watcher;
    volatile int running;
    int prox_enabled, motion_enabled;
    HANDLE prox_event, motion_event;
    uint16_t prox_mask, motion_threshold[3];
    char prox_seen[128], motion_seen[128];
} mps_device;

static void read_text(const char *name, char *out, size_t size)
{
    char path[1024];
    out[0] = 0;
    FILE *f = fopen(ce_stub_path(name, path, sizeof path), "r");
    if (!f) return;
    size_t n = fread(out, 1, size - 1, f);
    out[n] = 0;
    fclose(f);
}

/* Signals an event when its file holds something other than what was last seen. */
static void watch(mps_device *d, const char *name, char *seen, int enabled, HANDLE ev)
{
    char now[128];
    read_text(name, now, sizeof now);
    if (strcmp(now, seen)) {
        snprintf(seen, 128, "%s", now);
        if (enabled && ev && now[0]) ce_event_set(ev);
    }
}

static void *watcher(void *o)
{
    mps_device *d = o;
    while (d->running) {
        pthread_mutex_lock(&d->lock);
        watch(d, "proximity.txt", d->prox_seen, d->prox_enabled, d->prox_event);
        watch(d, "motion.txt", d->motion_seen, d->motion_enabled, d->motion_event);
        pthread_mutex_unlock(&d->lock);
        usleep(20000);
    }
    return NULL;
}

static void mps_free(void *o)
{
    mps_device *d = o;
    d->running = 0;
    pthread_join(d->watcher, NULL);
    free(d);
}

static mps_device *dev(HANDLE h)
{
    mps_device *d = ce_handle_get(h, CE_HANDLE_MPS);
    if (!d) ce_set_last_error(6);
    return d;
}

EXPORT HANDLE MPS_Open(DWORD index)
{
    if (index != 0) { ce_set_last_error(2); return NULL; }
    mps_device *d = calloc(1, sizeof *d);
    pthread_mutex_init(&d->lock, NULL);
    read_text("proximity.txt", d->prox_seen, sizeof d->prox_seen);
    read_text("motion.txt", d->motion_seen, sizeof d->motion_seen);
    d->running = 1;
    pthread_create(&d->watcher, NULL, watcher, d);
    ce_set_last_error(0);
    return ce_handle_new(CE_HANDLE_MPS, d, mps_free);
}

EXPORT BOOL MPS_Close(HANDLE h)
{
    return dev(h) ? CloseHandle(h) : 0;
}

/* Creates the auto-reset event the driver signals and writes its handle to *phEvent. */
static BOOL register_event(HANDLE h, HANDLE *slot_of(mps_device *), HANDLE *phEvent)
{
    mps_device *d = dev(h);
    if (!d || !phEvent) return 0;
    pthread_mutex_lock(&d->lock);
    HANDLE *slot = slot_of(d);
    if (!*slot) *slot = ce_event_create(0, 0);
    *phEvent = *slot;
    pthread_mutex_unlock(&d->lock);
    return 1;
}

/* Wakes whoever waits on the event, as closing it does, and closes it. */
static BOOL unregister_event(HANDLE h, HANDLE *slot_of(mps_device *), HANDLE *phEvent)
{
    mps_device *d = dev(h);
    if (!d) return 0;
    pthread_mutex_lock(&d->lock);
    HANDLE *slot = slot_of(d);
    HANDLE ev = *slot;
    *slot = NULL;
    pthread_mutex_unlock(&d->lock);
    if (!ev) { ce_set_last_error(6); return 0; }
    ce_event_set(ev);
    CloseHandle(ev);
    if (phEvent) *phEvent = NULL;
    return 1;
}

static HANDLE *prox_slot(mps_device *d) { return &d->prox_event; }
static HANDLE *motion_slot(mps_device *d) { return &d->motion_event; }

EXPORT BOOL MPS_ProxEventsRegister(HANDLE h, uint16_t mask, HANDLE *phEvent)
{
    mps_device *d = dev(h);
    if (d) d->prox_mask = mask;
    return register_event(h, prox_slot, phEvent);
}

EXPORT BOOL MPS_ProxEventsUnRegister(HANDLE h, HANDLE *phEvent) { return unregister_event(h, prox_slot, phEvent); }

EXPORT BOOL MPS_ProxEnable(HANDLE h) { mps_device *d = dev(h); if (d) d->prox_enabled = 1; return d != NULL; }
EXPORT BOOL MPS_ProxDisable(HANDLE h) { mps_device *d = dev(h); if (d) d->prox_enabled = 0; return d != NULL; }

EXPORT BOOL MPS_ProxRawRead(HANDLE h, uint16_t *proximity)
{
    char text[128];
    unsigned v;
    if (!dev(h)) return 0;
    read_text("proximity.txt", text, sizeof text);
    if (sscanf(text, "%u", &v) != 1 || v > 4095) { ce_set_last_error(13); return 0; } /* ERROR_INVALID_DATA */
    *proximity = (uint16_t)v;
    return 1;
}

EXPORT BOOL MPS_MotionEventsRegister(HANDLE h, const uint16_t *threshold, HANDLE *phEvent)
{
    mps_device *d = dev(h);
    if (d && threshold) memcpy(d->motion_threshold, threshold, sizeof d->motion_threshold);
    return register_event(h, motion_slot, phEvent);
}

EXPORT BOOL MPS_MotionEventsUnRegister(HANDLE h, HANDLE *phEvent) { return unregister_event(h, motion_slot, phEvent); }

EXPORT BOOL MPS_MotionEnable(HANDLE h) { mps_device *d = dev(h); if (d) d->motion_enabled = 1; return d != NULL; }
EXPORT BOOL MPS_MotionDisable(HANDLE h) { mps_device *d = dev(h); if (d) d->motion_enabled = 0; return d != NULL; }

EXPORT BOOL MPS_MotionRawRead(HANDLE h, uint16_t *x, uint16_t *y, uint16_t *z)
{
    char text[128];
    unsigned a, b, c;
    if (!dev(h)) return 0;
    read_text("motion.txt", text, sizeof text);
    if (sscanf(text, "%u %u %u", &a, &b, &c) != 3) { ce_set_last_error(13); return 0; }
    *x = (uint16_t)a; *y = (uint16_t)b; *z = (uint16_t)c;
    return 1;
}

/* Keeps the thresholds, which the RD5000 code sends as detection, start, recalibration and misc words. */
EXPORT BOOL MPS_MotionSetThreshold(HANDLE h, HANDLE ev, const uint16_t *threshold)
{
    mps_device *d = dev(h);
    if (!d || !threshold) return 0;
    pthread_mutex_lock(&d->lock);
    memcpy(d->motion_threshold, threshold, sizeof d->motion_threshold);
    pthread_mutex_unlock(&d->lock);
    return 1;
}
