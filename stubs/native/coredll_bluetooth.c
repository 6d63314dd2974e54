/* Stand-in for the device-manager calls of the device's coredll.dll that the Bluetooth API uses (EnumDevices,
   RegisterDevice/DeregisterDevice and RegisterBluetoothCOMPort/DeregisterBluetoothCOMPort for a Bluetooth serial
   port driver, FindFirstDevice/FindNextDevice/FindClose), and what the Bluetooth stand-ins share (coredll_bluetooth.h):
   the devices in range, the local radio, link keys, ports bound to paired devices, the MS stack's radio mode.
   A port bound to a paired device is opened by CreateFile (coredll_comm.c): its bytes come from
   $DEVICE_STUB_DIR/spp_<ADDRESS>.in and go to $DEVICE_STUB_DIR/spp_<ADDRESS>.out (ADDRESS: 12 hex digits).
   Reads: $DEVICE_STUB_DIR/bt_devices.txt (devices in range, one a line: "ADDRESS NAME [PIN]", ADDRESS 12 hex digits;
   a device with a PIN needs that PIN to pair), bt_classes.txt ("ADDRESS CLASS", the class of device in hex),
   bt_services.txt (the serial port services a device offers: "ADDRESS CHANNEL NAME"), bt_local.txt (the local radio:
   "address ADDRESS" and "version HCI_VERSION HCI_REVISION LMP_VERSION LMP_SUBVERSION MANUFACTURER", in hex),
   comports.txt (the device's serial ports: "COMn=path" as in coredll_comm.c, or "COMn" alone for a port with no
   host terminal behind it, such as a Bluetooth stack's own ports). All are read at the time of the call.
   A new $DEVICE_STUB_DIR folder is a new device: bindings, link keys and modes start afresh. */
#include "coredll_bluetooth.h"
#include <ctype.h>
#include <errno.h>
#include <pthread.h>
#include <stdio.h>
#include <stdlib.h>
#include <string.h>
#include <strings.h>

#define INVALID_HANDLE_VALUE ((HANDLE)(intptr_t)-1)
#define CE_HANDLE_BTREG 0x4252
#define CE_HANDLE_DEVFIND 0x4446
#define MAX_PORTS 32
#define MAX_KEYS 64

static pthread_mutex_t lock = PTHREAD_MUTEX_INITIALIZER;
static char state_dir[1024];
static unsigned generation;
typedef struct { char port[16]; uint64_t address; int registered; } binding;
static binding ports[MAX_PORTS];
static uint64_t keys[MAX_KEYS];
static int ms_mode;

static void fail(DWORD e) { ce_set_last_error(e); errno = (int)e; }

/* Forgets the state when the input folder changed; call with the lock held. */
static void check_device(void)
{
    const char *d = getenv("DEVICE_STUB_DIR");
    if (!d) d = "";
    if (!strcmp(d, state_dir) && generation) return;
    snprintf(state_dir, sizeof state_dir, "%s", d);
    generation++;
    memset(ports, 0, sizeof ports);
    memset(keys, 0, sizeof keys);
    ms_mode = 0;
}

EXPORT unsigned ce_bt_generation(void)
{
    pthread_mutex_lock(&lock);
    check_device();
    unsigned g = generation;
    pthread_mutex_unlock(&lock);
    return g;
}

static int parse_address(const char *s, uint64_t *out)
{
    char hex[13];
    int n = 0;
    for (; *s && n < 13; s++) {
        if (*s == ':') continue;
        if (!isxdigit((unsigned char)*s)) return -1;
        hex[n++] = *s;
    }
    if (n != 12 || *s) return -1;
    hex[12] = 0;
    *out = strtoull(hex, NULL, 16);
    return 0;
}

EXPORT void ce_bt_address_text(uint64_t address, char out[13])
{
    snprintf(out, 13, "%012llX", (unsigned long long)(address & 0xFFFFFFFFFFFFULL));
}

static FILE *input(const char *name)
{
    char path[1024];
    return fopen(ce_stub_path(name, path, sizeof path), "r");
}

static uint32_t class_of(uint64_t address)
{
    char line[256], a[64];
    unsigned cod = 0, found = 0;
    uint64_t x;
    FILE *f = input("bt_classes.txt");
    if (!f) return 0;
    while (!found && fgets(line, sizeof line, f))
        if (sscanf(line, "%63s %x", a, &cod) == 2 && !parse_address(a, &x) && x == address) found = 1;
    fclose(f);
    return found ? cod : 0;
}

EXPORT int ce_bt_devices(bt_device *out, int max)
{
    char line[512];
    int n = 0;
    FILE *f = input("bt_devices.txt");
    if (!f) return 0;
    while (n < max && fgets(line, sizeof line, f)) {
        char a[64] = "", nm[249] = "", p[64] = "";
        if (sscanf(line, "%63s %248s %63s", a, nm, p) < 2 || parse_address(a, &out[n].address)) continue;
        snprintf(out[n].name, sizeof out[n].name, "%s", nm);
        snprintf(out[n].pin, sizeof out[n].pin, "%s", p);
        n++;
    }
    fclose(f);
    for (int i = 0; i < n; i++) out[i].cod = class_of(out[i].address);
    return n;
}

EXPORT int ce_bt_device(uint64_t address, bt_device *out)
{
    bt_device all[64];
    int n = ce_bt_devices(all, 64);
    for (int i = 0; i < n; i++)
        if (all[i].address == (address & 0xFFFFFFFFFFFFULL)) { *out = all[i]; return 0; }
    return -1;
}

EXPORT int ce_bt_service(uint64_t address, int i, int *channel, char *name, size_t size)
{
    char line[512], a[64];
    int ch, off = 0, k = 0, found = -1;
    uint64_t x;
    FILE *f = input("bt_services.txt");
    if (!f) return -1;
    while (found && fgets(line, sizeof line, f)) {
        line[strcspn(line, "\r\n")] = 0;
        if (sscanf(line, "%63s %d %n", a, &ch, &off) < 2 || parse_address(a, &x) || x != address) continue;
        if (k++ == i) { *channel = ch; snprintf(name, size, "%s", line + off); found = 0; }
    }
    fclose(f);
    return found;
}

static int local_line(const char *key, char *rest, size_t size)
{
    char line[512], k[64];
    int off = 0, found = -1;
    FILE *f = input("bt_local.txt");
    if (!f) return -1;
    while (found && fgets(line, sizeof line, f)) {
        line[strcspn(line, "\r\n")] = 0;
        if (sscanf(line, "%63s %n", k, &off) == 1 && !strcasecmp(k, key)) { snprintf(rest, size, "%s", line + off); found = 0; }
    }
    fclose(f);
    return found;
}

EXPORT int ce_bt_local_address(uint64_t *address)
{
    char s[256], a[64];
    if (local_line("address", s, sizeof s) || sscanf(s, "%63s", a) != 1) return -1;
    return parse_address(a, address);
}

EXPORT int ce_bt_local_version(unsigned v[5])
{
    char s[256];
    if (local_line("version", s, sizeof s)) return -1;
    return sscanf(s, "%x %x %x %x %x", &v[0], &v[1], &v[2], &v[3], &v[4]) == 5 ? 0 : -1;
}

EXPORT void ce_bt_set_authenticated(uint64_t address, int on)
{
    pthread_mutex_lock(&lock);
    check_device();
    int i, free_slot = -1;
    for (i = 0; i < MAX_KEYS && keys[i] != address + 1; i++)
        if (!keys[i] && free_slot < 0) free_slot = i;
    if (i < MAX_KEYS && !on) keys[i] = 0;
    if (i == MAX_KEYS && on && free_slot >= 0) keys[free_slot] = address + 1;
    pthread_mutex_unlock(&lock);
}

EXPORT int ce_bt_authenticated(uint64_t address)
{
    int found = 0;
    pthread_mutex_lock(&lock);
    check_device();
    for (int i = 0; i < MAX_KEYS; i++) if (keys[i] == address + 1) found = 1;
    pthread_mutex_unlock(&lock);
    return found;
}

EXPORT int ce_bt_ms_mode(void)
{
    pthread_mutex_lock(&lock);
    check_device();
    int m = ms_mode;
    pthread_mutex_unlock(&lock);
    return m;
}

EXPORT void ce_bt_set_ms_mode(int mode)
{
    pthread_mutex_lock(&lock);
    check_device();
    ms_mode = mode;
    pthread_mutex_unlock(&lock);
}

/* ---------- ports ---------- */
static int same_port(const char *a, const char *b)
{
    size_t la = strcspn(a, ":"), lb = strcspn(b, ":");
    return la == lb && !strncasecmp(a, b, la);
}

/* The device's serial ports (comports.txt) and the ports bound to paired devices, as "COMn:" names. */
static int present_ports(char names[][16], int max)
{
    char line[1024];
    int n = 0;
    FILE *f = input("comports.txt");
    if (f) {
        while (n < max && fgets(line, sizeof line, f)) {
            size_t k = strcspn(line, "=: \t\r\n");
            if (k < 4 || k > 10 || strncasecmp(line, "COM", 3)) continue;
            snprintf(names[n++], 16, "%.*s:", (int)k, line);
        }
        fclose(f);
    }
    pthread_mutex_lock(&lock);
    check_device();
    for (int i = 0; i < MAX_PORTS && n < max; i++) {
        if (!ports[i].port[0]) continue;
        int dup = 0;
        for (int j = 0; j < n; j++) if (same_port(names[j], ports[i].port)) dup = 1;
        if (!dup) snprintf(names[n++], 16, "%s", ports[i].port);
    }
    pthread_mutex_unlock(&lock);
    return n;
}

EXPORT int ce_bt_port_bind(const char *port, uint64_t address, int must_be_free)
{
    char names[64][16];
    if (must_be_free) {
        int n = present_ports(names, 64);
        for (int i = 0; i < n; i++) if (same_port(names[i], port)) return 2404;   /* ERROR_DEVICE_IN_USE */
    }
    int rc = 2404;
    pthread_mutex_lock(&lock);
    check_device();
    int slot = -1;
    for (int i = 0; i < MAX_PORTS; i++) {
        if (ports[i].port[0] && same_port(ports[i].port, port)) { slot = -2; break; }
        if (!ports[i].port[0] && slot == -1) slot = i;
    }
    if (slot >= 0) {
        snprintf(ports[slot].port, sizeof ports[slot].port, "%.*s:", (int)strcspn(port, ":"), port);
        ports[slot].address = address;
        ports[slot].registered = must_be_free;
        rc = 0;
    }
    pthread_mutex_unlock(&lock);
    return rc;
}

EXPORT void ce_bt_port_unbind(const char *port)
{
    pthread_mutex_lock(&lock);
    check_device();
    for (int i = 0; i < MAX_PORTS; i++) if (ports[i].port[0] && same_port(ports[i].port, port)) memset(&ports[i], 0, sizeof ports[i]);
    pthread_mutex_unlock(&lock);
}

/* For CreateFile (coredll_comm.c): -1 when the port is bound to no device; 0 with the data files of the paired
   device when it is in range and, if it asks for a PIN, authenticated; else the error code. */
EXPORT int ce_bt_port_files(const char *port, char *in, char *out, size_t size)
{
    uint64_t address = 0;
    int bound = 0;
    bt_device d;
    char text[13], name[64];
    pthread_mutex_lock(&lock);
    check_device();
    for (int i = 0; i < MAX_PORTS; i++)
        if (ports[i].port[0] && same_port(ports[i].port, port)) { address = ports[i].address; bound = 1; }
    pthread_mutex_unlock(&lock);
    if (!bound) return -1;
    if (ce_bt_device(address, &d)) return 1167;                          /* ERROR_DEVICE_NOT_CONNECTED */
    if (d.pin[0] && !ce_bt_authenticated(d.address)) return 1244;       /* ERROR_NOT_AUTHENTICATED */
    ce_bt_address_text(address, text);
    snprintf(name, sizeof name, "spp_%s.in", text);
    ce_stub_path(name, in, size);
    snprintf(name, sizeof name, "spp_%s.out", text);
    ce_stub_path(name, out, size);
    return 0;
}

/* ---------- device manager ---------- */
typedef struct {
    int32_t channel, flocal;
    uint64_t device;
    int32_t imtu, iminmtu, imaxmtu, isendquota, irecvquota;
    uint8_t uuid[16];
    uint32_t portflags;
} PORTEMUPortParams;

static void reg_close(void *o)
{
    ce_bt_port_unbind(o);
    free(o);
}

static HANDLE register_port(const char *type, DWORD index, PORTEMUPortParams *p)
{
    char port[32];
    snprintf(port, sizeof port, "%.8s%u:", type ? type : "COM", index);
    int rc = p ? ce_bt_port_bind(port, p->device, 1) : 87;
    if (rc) { fail(rc); return NULL; }
    HANDLE h = ce_handle_new(CE_HANDLE_BTREG, strdup(port), reg_close);
    ce_set_last_error(0);
    return h;
}

static BOOL deregister_port(HANDLE h)
{
    if (!ce_handle_get(h, CE_HANDLE_BTREG)) { fail(6); return 0; }   /* ERROR_INVALID_HANDLE */
    return CloseHandle(h);
}

EXPORT HANDLE RegisterDevice(const char *type, DWORD index, const char *lib, PORTEMUPortParams *p) { return register_port(type, index, p); }
EXPORT BOOL DeregisterDevice(HANDLE h) { return deregister_port(h); }
EXPORT HANDLE RegisterBluetoothCOMPort(const char *type, DWORD index, PORTEMUPortParams *p) { return register_port(type, index, p); }
EXPORT BOOL DeregisterBluetoothCOMPort(HANDLE h) { return deregister_port(h); }

/* The active devices as a list of UTF-16 names, each ending in a NUL, the list ending in one more NUL. */
EXPORT DWORD EnumDevices(WCHAR *buf, DWORD *len)
{
    char names[64][16];
    int n = present_ports(names, 64);
    DWORD chars = 1;
    for (int i = 0; i < n; i++) chars += strlen(names[i]) + 1;
    if (!n) chars++;
    if (!buf || *len < chars * 2) { *len = chars * 2; return 234; }   /* ERROR_MORE_DATA */
    WCHAR *p = buf;
    for (int i = 0; i < n; i++) { ce_utf8_to_wide(names[i], p, 16); p += strlen(names[i]) + 1; }
    if (!n) *p++ = 0;
    *p = 0;
    *len = chars * 2;
    return 0;
}

/* DEVMGR_DEVICE_INFORMATION as Mono marshals it here (1-byte strings). */
typedef struct {
    DWORD dwSize;
    HANDLE hDevice, hParentDevice;
    char szLegacyName[6], szDeviceKey[260], szDeviceName[260], szBusName[260];
} DEVMGR_DEVICE_INFORMATION;

typedef struct { char names[64][16]; int n, next; } dev_find;

static void find_close(void *o) { free(o); }

static BOOL fill_next(dev_find *f, DEVMGR_DEVICE_INFORMATION *pdi)
{
    if (f->next >= f->n) { fail(18); return 0; }   /* ERROR_NO_MORE_FILES */
    const char *nm = f->names[f->next++];
    memset((char *)pdi + sizeof(DWORD), 0, sizeof *pdi - sizeof(DWORD));
    pdi->hDevice = (HANDLE)(intptr_t)(0x1000 + f->next);
    snprintf(pdi->szLegacyName, sizeof pdi->szLegacyName, "%s", nm);
    snprintf(pdi->szDeviceKey, sizeof pdi->szDeviceKey, "Drivers\\Active\\%02d", f->next);
    snprintf(pdi->szDeviceName, sizeof pdi->szDeviceName, "%s", nm);
    return 1;
}

/* Searches by legacy name ("COM*": a trailing * matches any rest); other searches find nothing. */
EXPORT HANDLE FindFirstDevice(int type, const WCHAR *param, DEVMGR_DEVICE_INFORMATION *pdi)
{
    char pattern[64], names[64][16];
    ce_wide_to_utf8(param, pattern, sizeof pattern);
    size_t k = strcspn(pattern, "*");
    int exact = pattern[k] != '*';
    dev_find *f = calloc(1, sizeof *f);
    int n = type == 0 ? present_ports(names, 64) : 0;
    for (int i = 0; i < n; i++)
        if (exact ? !strcasecmp(names[i], pattern) : !strncasecmp(names[i], pattern, k)) snprintf(f->names[f->n++], 16, "%s", names[i]);
    if (!fill_next(f, pdi)) { free(f); return INVALID_HANDLE_VALUE; }
    return ce_handle_new(CE_HANDLE_DEVFIND, f, find_close);
}

EXPORT BOOL FindNextDevice(HANDLE h, DEVMGR_DEVICE_INFORMATION *pdi)
{
    dev_find *f = ce_handle_get(h, CE_HANDLE_DEVFIND);
    if (!f) { fail(6); return 0; }
    return fill_next(f, pdi);
}

EXPORT BOOL FindClose(HANDLE h)
{
    if (!ce_handle_get(h, CE_HANDLE_DEVFIND)) { fail(6); return 0; }
    return CloseHandle(h);
}
