/* Stand-in for the activator functions of EMDKServices.dll (libemdkservices.so): RegisterActivators,
   UnRegisterActivators, GetLastActivator, used by Symbol.Imaging (the Imaging component) and Symbol.Imaging2.
   While activators are registered, a watcher thread looks every 20 ms for $DEVICE_STUB_DIR/activator.txt, the
   press a person makes: "trigger N" (trigger N = 1..7, bit 0x100 << (N-1)) or "key K" (virtual key code, decimal
   or 0x hex). The file is consumed; a press that matches the registered trigger mask or key codes becomes the last
   activator and sets the registered event. */
#include "coredll.h"
#include <pthread.h>
#include <stdio.h>
#include <stdlib.h>
#include <string.h>
#include <unistd.h>

/* ACTIVATORS_INFO: {dwAllocated, dwUsed}, dwTriggerID, uKeyCodes[5], dwKeyCount, (pad), hCallbackEvent at +40. */
typedef struct { DWORD allocated, used, trigger_mask, keys[5], key_count; HANDLE event; } activators_info;

static pthread_mutex_t act_lock = PTHREAD_MUTEX_INITIALIZER;
static activators_info act;
static int act_registered, act_stop;
static pthread_t act_thread;
static BOOL last_is_trigger;
static DWORD last_code;

static void act_press(void)
{
    char path[1024], kind[16] = "";
    long n = 0;
    FILE *f = fopen(ce_stub_path("activator.txt", path, sizeof path), "r");
    if (!f) return;
    int got = fscanf(f, "%15s %li", kind, &n);
    fclose(f);
    unlink(path);
    if (got != 2) return;
    int trigger = !strcmp(kind, "trigger"), match = 0;
    DWORD code = trigger ? (n >= 1 && n <= 7 ? 0x100u << (n - 1) : 0) : (DWORD)n;
    if (trigger) match = code && (act.trigger_mask & code);
    else if (!strcmp(kind, "key"))
        for (DWORD i = 0; i < act.key_count && i < 5; i++) match |= act.keys[i] == code;
    if (!match) return;
    last_is_trigger = trigger;
    last_code = code;
    ce_event_set(act.event);
}

static void *act_watch(void *unused)
{
    for (;;) {
        pthread_mutex_lock(&act_lock);
        int stop = act_stop;
        if (!stop) act_press();
        pthread_mutex_unlock(&act_lock);
        if (stop) return NULL;
        usleep(20000);
    }
}

static void act_unregister(void)
{
    pthread_mutex_lock(&act_lock);
    int was = act_registered;
    act_registered = 0;
    act_stop = 1;
    pthread_mutex_unlock(&act_lock);
    if (was) pthread_join(act_thread, NULL);
}

EXPORT DWORD RegisterActivators(const activators_info *info)
{
    if (!info) return 87; /* ERROR_INVALID_PARAMETER */
    act_unregister();
    pthread_mutex_lock(&act_lock);
    act = *info;
    act_stop = 0;
    act_registered = 1;
    pthread_create(&act_thread, NULL, act_watch, NULL);
    pthread_mutex_unlock(&act_lock);
    return 0;
}

EXPORT DWORD UnRegisterActivators(void)
{
    act_unregister();
    return 0;
}

EXPORT DWORD GetLastActivator(BOOL *is_trigger, DWORD *code)
{
    pthread_mutex_lock(&act_lock);
    if (is_trigger) *is_trigger = last_is_trigger;
    if (code) *code = last_code;
    pthread_mutex_unlock(&act_lock);
    return 0;
}
