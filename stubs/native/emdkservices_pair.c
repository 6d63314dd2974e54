/* Stand-in for the Scan and Pair functions of the device's EMDKServices.dll (ScanAndPairEx, ScanAndUnPairEx,
   GetInfo): a scanner reads a label naming a Bluetooth device, and the device is paired or unpaired.
   Reads: $DEVICE_STUB_DIR/scanandpair_label.txt (the label the scanner reads: a Bluetooth address of 12 hex digits,
   or a device name), $DEVICE_STUB_DIR/bt_devices.txt (the Bluetooth devices in range, one a line:
   "ADDRESS NAME [PIN]"; a device with a PIN pairs only with that PIN).
   The structs mirror what Mono marshals for SCAN_INFO, PAIR_INFO and NOTIFY_INFO (1-byte strings). */
#include "coredll.h"
#include <stdio.h>
#include <string.h>
#include <strings.h>
#include <ctype.h>
#include <pthread.h>

typedef struct { uint32_t allocated, used; } STRUCT_INFO;
typedef struct { STRUCT_INFO si; int32_t scanner, trigger, datatype; uint32_t timeout; char data[124]; } SCAN_INFO;
typedef struct { STRUCT_INFO si; char address[13]; char name[125]; char pin[16]; int32_t local_com, rfcomm; } PAIR_INFO;
typedef struct { uint32_t l, t, r, b; } RECT;
typedef struct { RECT rect; char caption[25]; char msgs[11][51]; } MESSAGEWINDOW_INFO;
typedef struct { STRUCT_INFO si; int32_t type; MESSAGEWINDOW_INFO mw; } NOTIFY_INFO;

enum { SUCCESS = 0, ERROR_BT_PAIR = 0x10000002, ERROR_BT_FINDDEVICEFAIL = 0x10000006, ERROR_BT_NOTPAIRED = 0x10000009,
       ERROR_BT_STRUCTSIZE = 0x1000000A, ERROR_SCAN_READTIMEOUT = 0x2000000A, ERROR_SCAN_STRUCTSIZE = 0x20000007,
       ERROR_SCAN_INVALIDDATA = 0x2000000C, ERROR_NOTIFY_STRUCTSIZE = 0x30000003 };
enum { DATA_UNSPECIFIED = 0, DATA_BTADDRESS = 1, DATA_BTNAME = 2 };

#define MAX_PAIRED 32
typedef struct { char address[13]; int local_com, rfcomm; } pairing;
static pairing paired[MAX_PAIRED];
static SCAN_INFO last_scan = { { sizeof(SCAN_INFO), sizeof(SCAN_INFO) }, 0, 0, 0, 10000, "" };
static PAIR_INFO last_pair = { { sizeof(PAIR_INFO), sizeof(PAIR_INFO) } };
static int32_t last_notify;
static pthread_mutex_t lock = PTHREAD_MUTEX_INITIALIZER;

static uint32_t check_sizes(SCAN_INFO *s, PAIR_INFO *p, NOTIFY_INFO *n)
{
    if (s->si.allocated != sizeof *s) return ERROR_SCAN_STRUCTSIZE;
    if (p->si.allocated != sizeof *p) return ERROR_BT_STRUCTSIZE;
    if (n->si.allocated != sizeof *n) return ERROR_NOTIFY_STRUCTSIZE;
    return SUCCESS;
}

static int is_address(const char *s)
{
    int n = 0;
    for (; *s; s++, n++) if (!isxdigit((unsigned char)*s)) return 0;
    return n == 12;
}

/* Finds a device in range by address or by name; fills address, name and pin. */
static int find_device(const char *key, int by_name, char *address, char *name, char *pin)
{
    char path[1024], line[512];
    FILE *f = fopen(ce_stub_path("bt_devices.txt", path, sizeof path), "r");
    int found = 0;
    if (!f) return 0;
    while (!found && fgets(line, sizeof line, f)) {
        char a[64] = "", nm[256] = "", p[64] = "";
        if (sscanf(line, "%63s %255s %63s", a, nm, p) < 2) continue;
        if (by_name ? !strcmp(nm, key) : !strcasecmp(a, key)) {
            snprintf(address, 13, "%s", a); snprintf(name, 125, "%s", nm); snprintf(pin, 16, "%s", p);
            found = 1;
        }
    }
    fclose(f);
    return found;
}

/* The device named by the pairing info, or by a scanned label when the info names none. */
static uint32_t target(SCAN_INFO *s, PAIR_INFO *p, char *address, char *name, char *pin)
{
    char label[128] = "";
    if (p->address[0]) {
        if (!find_device(p->address, 0, address, name, pin)) return ERROR_BT_FINDDEVICEFAIL;
        return SUCCESS;
    }
    char path[1024];
    FILE *f = fopen(ce_stub_path("scanandpair_label.txt", path, sizeof path), "r");
    if (!f || !fgets(label, sizeof label, f)) { if (f) fclose(f); return ERROR_SCAN_READTIMEOUT; }
    fclose(f);
    label[strcspn(label, "\r\n")] = 0;
    snprintf(s->data, sizeof s->data, "%s", label);
    int by_name = s->datatype == DATA_BTNAME || (s->datatype == DATA_UNSPECIFIED && !is_address(label));
    if (!by_name && !is_address(label)) return ERROR_SCAN_INVALIDDATA;
    if (!find_device(label, by_name, address, name, pin)) return ERROR_BT_FINDDEVICEFAIL;
    return SUCCESS;
}

static pairing *find_pairing(const char *address)
{
    for (int i = 0; i < MAX_PAIRED; i++) if (paired[i].address[0] && !strcasecmp(paired[i].address, address)) return &paired[i];
    return NULL;
}

static int port_taken(int port)
{
    for (int i = 0; i < MAX_PAIRED; i++) if (paired[i].address[0] && paired[i].local_com == port) return 1;
    return 0;
}

static void remember(SCAN_INFO *s, PAIR_INFO *p, NOTIFY_INFO *n)
{
    last_scan = *s;
    last_pair = *p;
    memset(last_pair.pin, 0, sizeof last_pair.pin);
    last_notify = n->type;
}

EXPORT uint32_t ScanAndPairEx(SCAN_INFO *s, PAIR_INFO *p, NOTIFY_INFO *n)
{
    char address[13], name[125], pin[16];
    uint32_t rc = check_sizes(s, p, n);
    if (rc) return rc;
    pthread_mutex_lock(&lock);
    rc = target(s, p, address, name, pin);
    if (!rc && pin[0] && strcmp(pin, p->pin)) rc = ERROR_BT_PAIR;
    if (!rc) {
        pairing *pr = find_pairing(address);
        if (!pr) {
            for (int i = 0; i < MAX_PAIRED && !pr; i++) if (!paired[i].address[0]) pr = &paired[i];
            if (!pr) rc = ERROR_BT_PAIR;
            else {
                int port = p->local_com ? p->local_com : 5;   /* the asked port, else from 5 up: the first free */
                while (port_taken(port)) port++;
                snprintf(pr->address, sizeof pr->address, "%s", address);
                pr->local_com = port;
                pr->rfcomm = p->rfcomm ? p->rfcomm : 1;
            }
        }
        if (pr) {
            snprintf(p->address, sizeof p->address, "%s", address);
            snprintf(p->name, sizeof p->name, "%s", name);
            p->local_com = pr->local_com;
            p->rfcomm = pr->rfcomm;
            remember(s, p, n);
        }
    }
    pthread_mutex_unlock(&lock);
    return rc;
}

EXPORT uint32_t ScanAndUnPairEx(SCAN_INFO *s, PAIR_INFO *p, NOTIFY_INFO *n)
{
    char address[13], name[125], pin[16];
    uint32_t rc = check_sizes(s, p, n);
    if (rc) return rc;
    pthread_mutex_lock(&lock);
    rc = target(s, p, address, name, pin);
    pairing *pr = rc ? NULL : find_pairing(address);
    if (!rc && !pr) rc = ERROR_BT_NOTPAIRED;
    if (!rc) {
        memset(pr, 0, sizeof *pr);
        snprintf(p->address, sizeof p->address, "%s", address);
        snprintf(p->name, sizeof p->name, "%s", name);
        remember(s, p, n);
    }
    pthread_mutex_unlock(&lock);
    return rc;
}

EXPORT uint32_t GetInfo(SCAN_INFO *s, PAIR_INFO *p, NOTIFY_INFO *n)
{
    uint32_t rc = check_sizes(s, p, n);
    if (rc) return rc;
    pthread_mutex_lock(&lock);
    *s = last_scan;
    *p = last_pair;
    n->type = last_notify;
    pthread_mutex_unlock(&lock);
    return SUCCESS;
}
