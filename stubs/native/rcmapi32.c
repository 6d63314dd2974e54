/* Stand-in for the device's RcmAPI32.dll (resource coordinator: terminal configuration, unit id, ESN, smart battery,
   version, and the triggers). rcm2api32.c builds the same code as Rcm2API32.dll, which adds
   RCM_Open/RCM_Close; the two libraries keep their own state.
   Reads, at the time of each call, from $DEVICE_STUB_DIR:
     terminal.txt  the terminal's data, "name=value" lines: the configuration items by their ConfigType name
                   (scanner, display, keyboard, uart, terminal, trigger, audio, touch, bluetooth, usb, dsp, wlan,
                   camera, wan, flashsize, ramsize, decoder, config_param_data_offset, locale, gps; numbers, 0x hex
                   allowed), uuid=<hex bytes>, esn=<text>, battery.serial=, battery.part=,
                   battery.cycles=, battery.capacity=, battery.date=YYYY-MM-DD, battery.health=<0..100>.
                   A value that is not there is not supported by the terminal (E_RCM_NOTSUPPORTED).
     trigger.txt   trigger presses, one a line as they happen: "<trigger> stage1|stage2|release", trigger 1..7 or
                   8 (external); stage2 is the full press (both stages held). Each new line changes the trigger
                   status word (stage 1 of trigger n = bit n-1, stage 2 = bit n+7) and is posted as the registered
                   message to every window registered for a changed bit (wParam = new status, lParam = previous).
   Return codes as RCMResults: 0 = success, 0xA00000nn errors. */
#include "coredll.h"
#include <pthread.h>
#include <stdio.h>
#include <stdlib.h>
#include <string.h>
#include <strings.h>
#include <unistd.h>

#define E_RCM_SUCCESS         0x00000000u
#define E_RCM_NOTINITIALIZED  0xA0000005u
#define E_RCM_NULLPTR         0xA000000Bu
#define E_RCM_BADSTRUCTINFO   0xA000000Cu
#define E_RCM_BUFFERTOOSMALL  0xA000000Eu
#define E_RCM_INVALIDHANDLE   0xA0000010u
#define E_RCM_INVALIDPARAM    0xA0000011u
#define E_RCM_TRIGGERINUSE    0xA0000013u
#define E_RCM_NOTSUPPORTED    0xA0000015u
#define E_RCM_INVALIDCONFIGTYPE 0xA0000016u

#define RCM_CAPI_VERSION    0x00020001u     /* 2.1 */
#define RCM_RESCOORD_VERSION 0x00020000u
#define RCM_UUID_VERSION    0x00010002u
#define RCM_TEMP_VERSION    0x00010000u

typedef struct { DWORD allocated, used; } STRUCT_INFO;

static const char *config_names[] = { "scanner", "display", "keyboard", "uart", "terminal", "trigger", "audio", "touch",
    "bluetooth", "usb", "dsp", "wlan", "camera", "wan", "flashsize", "ramsize", "decoder", "config_param_data_offset",
    "locale", "gps" };
#define CONFIG_COUNT (sizeof config_names / sizeof *config_names)

/* The value of "key=" in terminal.txt; 0 when the file or the key is not there. */
static int terminal_value(const char *key, char *out, size_t size)
{
    char path[1024], line[512];
    FILE *f = fopen(ce_stub_path("terminal.txt", path, sizeof path), "r");
    int found = 0;
    if (!f) return 0;
    size_t n = strlen(key);
    while (!found && fgets(line, sizeof line, f)) {
        line[strcspn(line, "\r\n")] = 0;
        if (!strncasecmp(line, key, n) && line[n] == '=') { snprintf(out, size, "%s", line + n + 1); found = 1; }
    }
    fclose(f);
    return found;
}

static int terminal_number(const char *key, DWORD *out)
{
    char v[64];
    if (!terminal_value(key, v, sizeof v)) return 0;
    *out = (DWORD)strtoul(v, NULL, 0);
    return 1;
}

/* A caller's buffer: its STRUCT_INFO must say at least `need` bytes are allocated. */
static DWORD check_buffer(void *p, DWORD need)
{
    if (!p) return E_RCM_NULLPTR;
    STRUCT_INFO *si = p;
    if (si->allocated < sizeof(STRUCT_INFO)) return E_RCM_BADSTRUCTINFO;
    if (si->allocated < need) return E_RCM_BUFFERTOOSMALL;
    return E_RCM_SUCCESS;
}

static void put_wide(uint8_t *at, const char *s, size_t chars)
{
    WCHAR w[64] = { 0 };
    ce_utf8_to_wide(s, w, chars < 64 ? chars : 64);
    memcpy(at, w, chars * 2);
}

EXPORT DWORD RCM_GetConfigurationData(DWORD type, DWORD *data)
{
    if (!data) return E_RCM_NULLPTR;
    if (type >= CONFIG_COUNT) return E_RCM_INVALIDCONFIGTYPE;
    return terminal_number(config_names[type], data) ? E_RCM_SUCCESS : E_RCM_NOTSUPPORTED;
}

/* UUID: STRUCT_INFO, then the id bytes; dwUsed tells how many there are. */
EXPORT DWORD RCM_GetUniqueUnitIdEx(void *p)
{
    char hex[256];
    DWORD rc = check_buffer(p, sizeof(STRUCT_INFO));
    if (rc) return rc;
    if (!terminal_value("uuid", hex, sizeof hex)) return E_RCM_NOTSUPPORTED;
    STRUCT_INFO *si = p;
    uint8_t *out = (uint8_t *)p + sizeof *si;
    DWORD n = 0, room = si->allocated - sizeof *si;
    for (const char *h = hex; h[0] && h[1]; h += 2) {
        unsigned b;
        if (sscanf(h, "%2x", &b) != 1) break;
        if (n == room) return E_RCM_BUFFERTOOSMALL;
        out[n++] = (uint8_t)b;
    }
    si->used = sizeof *si + n;
    return E_RCM_SUCCESS;
}

/* ESN: STRUCT_INFO, dwAvailableSlots, dwError, WCHAR szESN[18] (52 bytes). */
EXPORT DWORD RCM_GetESN(void *p)
{
    char esn[64];
    DWORD rc = check_buffer(p, 52);
    if (rc) return rc;
    if (!terminal_value("esn", esn, sizeof esn)) return E_RCM_NOTSUPPORTED;
    uint8_t *b = p;
    DWORD slots = 1, err = 0;
    memcpy(b + 8, &slots, 4);
    memcpy(b + 12, &err, 4);
    put_wide(b + 16, esn, 18);
    ((STRUCT_INFO *)p)->used = 52;
    return E_RCM_SUCCESS;
}

/* Smart battery: STRUCT_INFO, WCHAR serial[17], WCHAR part[19], WORD cycles, WORD capacity, DWORD date
   (month | day << 8 | year << 16), 27 reserved bytes, BYTE state of health (116 bytes). */
EXPORT DWORD RCM_GetSmartBatteryStatus(void *p)
{
    char serial[64], part[64], date[32] = "";
    DWORD cycles = 0, capacity = 0, health = 0;
    DWORD rc = check_buffer(p, 116);
    if (rc) return rc;
    if (!terminal_value("battery.serial", serial, sizeof serial)) return E_RCM_NOTSUPPORTED;
    if (!terminal_value("battery.part", part, sizeof part)) part[0] = 0;
    terminal_number("battery.cycles", &cycles);
    terminal_number("battery.capacity", &capacity);
    terminal_number("battery.health", &health);
    terminal_value("battery.date", date, sizeof date);
    unsigned y = 0, m = 0, d = 0;
    sscanf(date, "%u-%u-%u", &y, &m, &d);
    uint8_t *b = p;
    memset(b + 8, 0, 116 - 8);
    put_wide(b + 8, serial, 17);
    put_wide(b + 42, part, 19);
    uint16_t w = (uint16_t)cycles; memcpy(b + 80, &w, 2);
    w = (uint16_t)capacity; memcpy(b + 82, &w, 2);
    DWORD packed = (m & 0xFF) | (d & 0xFF) << 8 | (y & 0xFFFF) << 16;
    memcpy(b + 84, &packed, 4);
    b[115] = (uint8_t)health;
    ((STRUCT_INFO *)p)->used = 116;
    return E_RCM_SUCCESS;
}

/* Version: STRUCT_INFO, then the C API, resource coordinator, UUID and temperature versions (high word major). */
EXPORT DWORD RCM_GetVersion(void *p)
{
    DWORD rc = check_buffer(p, 24);
    if (rc) return rc;
    DWORD v[4] = { RCM_CAPI_VERSION, RCM_RESCOORD_VERSION, RCM_UUID_VERSION, RCM_TEMP_VERSION };
    memcpy((uint8_t *)p + 8, v, sizeof v);
    ((STRUCT_INFO *)p)->used = 24;
    return E_RCM_SUCCESS;
}

/* ---------- triggers ---------- */
#define MAX_REGS 32
typedef struct { intptr_t handle; DWORD mask; int exclusive; intptr_t hwnd; DWORD msg; } trig_reg;

static pthread_mutex_t trig_lock = PTHREAD_MUTEX_INITIALIZER;
static trig_reg regs[MAX_REGS];
static int nregs, watching;
static pthread_t watcher;
static intptr_t next_handle = 0x7C000;
static DWORD status;
static char seen_path[1024];
static long seen_offset;

/* Takes the lines of trigger.txt not yet seen (a new input folder starts with all triggers released). */
static void trig_poll(void)
{
    char path[1024], line[128];
    ce_stub_path("trigger.txt", path, sizeof path);
    if (strcmp(path, seen_path)) { snprintf(seen_path, sizeof seen_path, "%s", path); seen_offset = 0; status = 0; }
    FILE *f = fopen(path, "r");
    if (!f) return;
    if (fseek(f, seen_offset, SEEK_SET)) { fclose(f); return; }
    while (fgets(line, sizeof line, f)) {
        size_t len = strlen(line);
        if (!len || line[len - 1] != '\n') break;           /* a line still being written */
        seen_offset += (long)len;
        unsigned n = 0; char what[16] = "";
        if (sscanf(line, "%u %15s", &n, what) != 2 || n < 1 || n > 8) continue;
        DWORD s1 = 1u << (n - 1), s2 = s1 << 8, prev = status;
        if (!strcasecmp(what, "stage1")) status = (status & ~s2) | s1;
        else if (!strcasecmp(what, "stage2")) status |= s1 | s2;
        else if (!strcasecmp(what, "release")) status &= ~(s1 | s2);
        DWORD changed = prev ^ status;
        for (int i = 0; i < nregs; i++)
            if (regs[i].mask & changed) ce_post_message(regs[i].hwnd, (int)regs[i].msg, (intptr_t)status, (intptr_t)prev);
    }
    fclose(f);
}

/* Runs until the last registration is removed or a newer watcher takes over; that removal joins it. */
static void *trig_watch(void *unused)
{
    for (;;) {
        pthread_mutex_lock(&trig_lock);
        if (!watching || !pthread_equal(watcher, pthread_self())) { pthread_mutex_unlock(&trig_lock); return NULL; }
        trig_poll();
        pthread_mutex_unlock(&trig_lock);
        usleep(20000);
    }
}

EXPORT DWORD RCM_GetTriggerStatus(DWORD *out)
{
    if (!out) return E_RCM_NULLPTR;
    pthread_mutex_lock(&trig_lock);
    trig_poll();
    *out = status;
    pthread_mutex_unlock(&trig_lock);
    return E_RCM_SUCCESS;
}

/* The bits registered for by any application. */
EXPORT DWORD RCM_GetTriggerRegistration(DWORD *out)
{
    if (!out) return E_RCM_NULLPTR;
    pthread_mutex_lock(&trig_lock);
    DWORD m = 0;
    for (int i = 0; i < nregs; i++) m |= regs[i].mask;
    *out = m;
    pthread_mutex_unlock(&trig_lock);
    return E_RCM_SUCCESS;
}

EXPORT DWORD RCM_RegisterTriggerMessage(DWORD mask, DWORD exclusive, intptr_t hwnd, DWORD msg, intptr_t *handle)
{
    if (!handle) return E_RCM_NULLPTR;
    if (!mask || !hwnd) return E_RCM_INVALIDPARAM;
    pthread_mutex_lock(&trig_lock);
    DWORD rc = E_RCM_SUCCESS;
    for (int i = 0; i < nregs; i++)
        if ((regs[i].mask & mask) && (regs[i].exclusive || exclusive)) rc = E_RCM_TRIGGERINUSE;
    if (!rc && nregs == MAX_REGS) rc = E_RCM_INVALIDPARAM;
    if (!rc) {
        trig_poll();                                        /* presses before now are not news */
        trig_reg r = { next_handle++, mask, exclusive != 0, hwnd, msg };
        regs[nregs++] = r;
        *handle = r.handle;
        if (!watching) watching = !pthread_create(&watcher, NULL, trig_watch, NULL);
    }
    pthread_mutex_unlock(&trig_lock);
    return rc;
}

EXPORT DWORD RCM_DeregisterTrigger(intptr_t handle)
{
    DWORD rc = E_RCM_INVALIDHANDLE;
    int last = 0;
    pthread_t t;
    pthread_mutex_lock(&trig_lock);
    for (int i = 0; i < nregs; i++)
        if (regs[i].handle == handle) { regs[i] = regs[--nregs]; rc = E_RCM_SUCCESS; break; }
    if (rc == E_RCM_SUCCESS && !nregs && watching) { watching = 0; last = 1; t = watcher; }
    pthread_mutex_unlock(&trig_lock);
    if (last) pthread_join(t, NULL);                        /* outside the lock: a new registration starts its own watcher */
    return rc;
}

#ifdef RCM2
/* ---------- Rcm2API32 only: the driver is opened and closed (counted) ---------- */
static int opens;

EXPORT DWORD RCM_Open(void)
{
    __sync_fetch_and_add(&opens, 1);
    return E_RCM_SUCCESS;
}

EXPORT DWORD RCM_Close(void)
{
    int n = __sync_fetch_and_sub(&opens, 1);
    if (n <= 0) { __sync_fetch_and_add(&opens, 1); return E_RCM_NOTINITIALIZED; }
    return E_RCM_SUCCESS;
}
#endif
