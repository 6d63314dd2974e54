/* Stand-in for the device's IOApi32.dll (the vehicle I/O module): digital inputs (DI), digital outputs (DO), analog
   inputs (AN) and system inputs (SI), port configuration, power source, ignition, and notification of input changes.
   DI, DO and SI calls take a port bit mask (port n = 1 << n), AN calls the port number 0..7.
   State: DI, DO and AN configurations and the output states set are kept and read back; DoResetPorts opens every
   output (state 0).
   Reads, at the time of each call and every 20 ms while a port is registered, $DEVICE_STUB_DIR/io.txt: what is
   wired to the inputs, "name=value" lines: di=<bits of the closed digital inputs>, si=<bits of the system inputs
   that are on> (bit 0 ignition, 1 battery door, 2 SIM door, 3 heater, 6 and 7 power supplies), an0= .. an7=<analog
   reading>, power=car|wall|lighter (or 0..2). An input not given reads 0; no power line is an unknown power source.
   Notification: a registered port's event (IO_REGISTER_INFO.hEvent) is set when its digital or system input changes,
   or when its analog reading changes to a value outside the port's configured thresholds (the watcher takes a
   reading once two polls in a row agree).
   Return codes as IOResults: 0 = success, 0xA00010nn errors. */
#include "coredll.h"
#include <pthread.h>
#include <stdio.h>
#include <stdlib.h>
#include <string.h>
#include <strings.h>
#include <unistd.h>

#define E_IO_SUCCESS        0x00000000u
#define E_IO_NULLPTR        0xA000100Bu
#define E_IO_INVALIDHANDLE  0xA0001010u
#define E_IO_INVALIDPARAM   0xA0001011u
#define E_IO_NOTSUPPORTED   0xA0001013u
#define E_IO_UNKNOWMPOWERSOURCE 0xA000101Fu

enum { IO_DIGITAL_INPUT, IO_DIGITAL_OUTPUT, IO_ANALOG_INPUT, IO_SYSTEM_INPUT };

typedef struct { DWORD wake_up, switch_battery_ground; } DI_PORT_CONFIG;
typedef struct { DWORD after_warm_boot, after_cold_boot; } DO_PORT_CONFIG;
typedef struct { int32_t wakeup; DWORD min_threshold, max_threshold, debounce; } AN_PORT_CONFIG;
typedef struct { intptr_t hwnd; uint16_t msg; HANDLE event; } IO_REGISTER_INFO;   /* 24 bytes here */
typedef struct { DWORD di, si, an[8]; int power; } io_inputs;

static pthread_mutex_t io_lock = PTHREAD_MUTEX_INITIALIZER;
static DI_PORT_CONFIG di_config[8];
static DO_PORT_CONFIG do_config[8];
static AN_PORT_CONFIG an_config[8];
static DWORD do_state;

static io_inputs io_read(void)
{
    io_inputs in = { 0 };
    char path[1024], line[128], value[64];
    in.power = -1;
    FILE *f = fopen(ce_stub_path("io.txt", path, sizeof path), "r");
    if (!f) return in;
    while (fgets(line, sizeof line, f)) {
        unsigned n;
        char *eq = strchr(line, '=');
        if (!eq) continue;
        *eq = 0;
        snprintf(value, sizeof value, "%s", eq + 1);
        value[strcspn(value, " \r\n")] = 0;
        DWORD v = (DWORD)strtoul(value, NULL, 0);
        if (!strcasecmp(line, "di")) in.di = v;
        else if (!strcasecmp(line, "si")) in.si = v;
        else if (sscanf(line, "an%u", &n) == 1 && n < 8) in.an[n] = v;
        else if (!strcasecmp(line, "power"))
            in.power = !strcasecmp(value, "car") ? 0 : !strcasecmp(value, "wall") ? 1 : !strcasecmp(value, "lighter") ? 2
                     : (value[0] >= '0' && value[0] <= '2' && !value[1]) ? value[0] - '0' : -1;
    }
    fclose(f);
    return in;
}

/* The port of a one-bit mask, or -1. */
static int port_of_mask(DWORD mask)
{
    for (int i = 0; i < 8; i++) if (mask == 1u << i) return i;
    return -1;
}

EXPORT DWORD IO_DiGetPortConfig(DWORD mask, DI_PORT_CONFIG *c)
{
    int p = port_of_mask(mask);
    if (!c) return E_IO_NULLPTR;
    if (p < 0) return E_IO_INVALIDPARAM;
    pthread_mutex_lock(&io_lock); *c = di_config[p]; pthread_mutex_unlock(&io_lock);
    return E_IO_SUCCESS;
}

EXPORT DWORD IO_DiSetPortConfig(DWORD mask, const DI_PORT_CONFIG *c)
{
    int p = port_of_mask(mask);
    if (!c) return E_IO_NULLPTR;
    if (p < 0 || c->wake_up > 1 || c->switch_battery_ground > 1) return E_IO_INVALIDPARAM;
    pthread_mutex_lock(&io_lock); di_config[p] = *c; pthread_mutex_unlock(&io_lock);
    return E_IO_SUCCESS;
}

EXPORT DWORD IO_DiGetPortState(DWORD mask, DWORD *state)
{
    if (!state) return E_IO_NULLPTR;
    *state = io_read().di & mask;
    return E_IO_SUCCESS;
}

EXPORT DWORD IO_DoGetPortConfig(DWORD mask, DO_PORT_CONFIG *c)
{
    int p = port_of_mask(mask);
    if (!c) return E_IO_NULLPTR;
    if (p < 0) return E_IO_INVALIDPARAM;
    pthread_mutex_lock(&io_lock); *c = do_config[p]; pthread_mutex_unlock(&io_lock);
    return E_IO_SUCCESS;
}

EXPORT DWORD IO_DoSetPortConfig(DWORD mask, const DO_PORT_CONFIG *c)
{
    int p = port_of_mask(mask);
    if (!c) return E_IO_NULLPTR;
    if (p < 0 || c->after_warm_boot > 2 || c->after_cold_boot > 2) return E_IO_INVALIDPARAM;
    pthread_mutex_lock(&io_lock); do_config[p] = *c; pthread_mutex_unlock(&io_lock);
    return E_IO_SUCCESS;
}

EXPORT DWORD IO_DoGetPortState(DWORD mask, DWORD *state)
{
    if (!state) return E_IO_NULLPTR;
    pthread_mutex_lock(&io_lock); *state = do_state & mask; pthread_mutex_unlock(&io_lock);
    return E_IO_SUCCESS;
}

/* Only the outputs in the mask take their bit of the state word. */
EXPORT DWORD IO_DoSetPortState(DWORD mask, DWORD state)
{
    if (!mask || mask > 0xFF) return E_IO_INVALIDPARAM;
    pthread_mutex_lock(&io_lock); do_state = (do_state & ~mask) | (state & mask); pthread_mutex_unlock(&io_lock);
    return E_IO_SUCCESS;
}

EXPORT DWORD IO_DoResetPorts(void)
{
    pthread_mutex_lock(&io_lock); do_state = 0; pthread_mutex_unlock(&io_lock);
    return E_IO_SUCCESS;
}

EXPORT DWORD IO_SiGetPortState(DWORD mask, DWORD *state)
{
    if (!state) return E_IO_NULLPTR;
    *state = io_read().si & mask;
    return E_IO_SUCCESS;
}

EXPORT DWORD IO_SiGetPowerSourceType(int32_t *type)
{
    if (!type) return E_IO_NULLPTR;
    int p = io_read().power;
    if (p < 0) return E_IO_UNKNOWMPOWERSOURCE;
    *type = p;
    return E_IO_SUCCESS;
}

/* The ignition system input (bit 0). */
EXPORT DWORD IO_SiGetIgnitionState(BOOL *on)
{
    if (!on) return E_IO_NULLPTR;
    *on = (io_read().si & 1) != 0;
    return E_IO_SUCCESS;
}

EXPORT DWORD IO_AnGetPortConfig(DWORD port, AN_PORT_CONFIG *c)
{
    if (!c) return E_IO_NULLPTR;
    if (port > 7) return E_IO_INVALIDPARAM;
    pthread_mutex_lock(&io_lock); *c = an_config[port]; pthread_mutex_unlock(&io_lock);
    return E_IO_SUCCESS;
}

EXPORT DWORD IO_AnSetPortConfig(DWORD port, const AN_PORT_CONFIG *c)
{
    if (!c) return E_IO_NULLPTR;
    if (port > 7 || c->min_threshold > c->max_threshold) return E_IO_INVALIDPARAM;
    pthread_mutex_lock(&io_lock); an_config[port] = *c; pthread_mutex_unlock(&io_lock);
    return E_IO_SUCCESS;
}

EXPORT DWORD IO_AnReadPort(DWORD port, DWORD *value)
{
    if (!value) return E_IO_NULLPTR;
    if (port > 7) return E_IO_INVALIDPARAM;
    *value = io_read().an[port];
    return E_IO_SUCCESS;
}

/* ---------- notification ---------- */
#define MAX_IO_REGS 64
typedef struct { intptr_t handle; int type; DWORD port; IO_REGISTER_INFO info; } io_reg;
static io_reg io_regs[MAX_IO_REGS];
static int io_nregs, io_watching;
static pthread_t io_watcher;
static intptr_t io_next_handle = 0x10C000;
static io_inputs io_last;

static void io_signal(const io_reg *r)
{
    if (r->info.event) ce_event_set(r->info.event);
}

/* A reading counts once two polls in a row agree, so a file caught while being written is not taken as a change. */
static void io_poll(void)
{
    static io_inputs pending;
    io_inputs now = io_read();
    int steady = !memcmp(&now, &pending, sizeof now);
    pending = now;
    if (!steady) return;
    for (int i = 0; i < io_nregs; i++) {
        io_reg *r = &io_regs[i];
        int changed = 0;
        if (r->type == IO_DIGITAL_INPUT) changed = ((io_last.di ^ now.di) & r->port) != 0;
        else if (r->type == IO_SYSTEM_INPUT) changed = ((io_last.si ^ now.si) >> r->port) & 1;
        else if (r->type == IO_ANALOG_INPUT) {
            DWORD v = now.an[r->port];
            changed = v != io_last.an[r->port] && (v < an_config[r->port].min_threshold || v > an_config[r->port].max_threshold);
        }
        if (changed) io_signal(r);
    }
    io_last = now;
}

/* Runs until the last registration is removed or a newer watcher takes over; that removal joins it. */
static void *io_watch(void *unused)
{
    for (;;) {
        pthread_mutex_lock(&io_lock);
        if (!io_watching || !pthread_equal(io_watcher, pthread_self())) { pthread_mutex_unlock(&io_lock); return NULL; }
        io_poll();
        pthread_mutex_unlock(&io_lock);
        usleep(20000);
    }
}

EXPORT DWORD IO_RegisterNotification(int32_t type, DWORD port, const IO_REGISTER_INFO *info, intptr_t *handle)
{
    if (!info || !handle) return E_IO_NULLPTR;
    if (!info->event) return E_IO_INVALIDPARAM;
    if (type == IO_DIGITAL_OUTPUT) return E_IO_NOTSUPPORTED;       /* outputs change only when told to */
    if (type == IO_DIGITAL_INPUT ? port_of_mask(port) < 0 : (type != IO_ANALOG_INPUT && type != IO_SYSTEM_INPUT) || port > 7)
        return E_IO_INVALIDPARAM;
    DWORD rc = E_IO_SUCCESS;
    pthread_mutex_lock(&io_lock);
    if (io_nregs == MAX_IO_REGS) rc = E_IO_INVALIDPARAM;
    else {
        if (!io_watching) io_last = io_read();                     /* changes from now on */
        io_reg r = { io_next_handle++, type, port, *info };
        io_regs[io_nregs++] = r;
        *handle = r.handle;
        if (!io_watching) io_watching = !pthread_create(&io_watcher, NULL, io_watch, NULL);
    }
    pthread_mutex_unlock(&io_lock);
    return rc;
}

EXPORT DWORD IO_UnRegisterNotification(intptr_t handle)
{
    DWORD rc = E_IO_INVALIDHANDLE;
    int last = 0;
    pthread_t t;
    pthread_mutex_lock(&io_lock);
    for (int i = 0; i < io_nregs; i++)
        if (io_regs[i].handle == handle) { io_regs[i] = io_regs[--io_nregs]; rc = E_IO_SUCCESS; break; }
    if (rc == E_IO_SUCCESS && !io_nregs && io_watching) { io_watching = 0; last = 1; t = io_watcher; }
    pthread_mutex_unlock(&io_lock);
    if (last) pthread_join(t, NULL);                               /* outside the lock: a new registration starts its own watcher */
    return rc;
}
