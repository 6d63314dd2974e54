/* Stand-in for the device's Btdrt.dll, the MS Bluetooth stack's driver calls: PINs and link keys
   (BthSetPIN, BthRevokePIN, BthRevokeLinkKey, BthAuthenticate), ACL connections (BthCreateACLConnection,
   BthCloseConnection), the inquiry of devices in range (BthNsLookupServiceBegin/Next/End with a class-of-device
   filter from BthSetCODInquiryFilter/BthClearInquiryFilter), and the local radio (BthReadLocalAddr,
   BthReadLocalVersion). Calls return 10 for success, as the Bluetooth API compares them; the lookup calls return
   0 or -1 with the error in the last error (10110 when no more devices).
   Reads (through coredll_bluetooth.c): $DEVICE_STUB_DIR/bt_devices.txt, bt_classes.txt, bt_local.txt.
   The query set follows what the API lays out by hand: a 32-bit WSAQUERYSET whose pointer slots (name at 4,
   CSADDR_INFO at 48, BLOB at 56) hold 8-byte pointers; the inquiry BLOB holds its data pointer at 8. */
#include "coredll_bluetooth.h"
#include <errno.h>
#include <pthread.h>
#include <stdlib.h>
#include <string.h>

#define BTH_OK 10
#define CE_HANDLE_BTLOOKUP 0x424C
#define MAX_PINS 32

static pthread_mutex_t lock = PTHREAD_MUTEX_INITIALIZER;
static unsigned gen;
static struct { uint64_t address; int used; uint8_t pin[16]; int len; } pins[MAX_PINS];
static uint32_t filter_cod, filter_mask;
static uint16_t next_connection;

static void fresh(void)
{
    unsigned g = ce_bt_generation();
    if (g == gen) return;
    gen = g;
    memset(pins, 0, sizeof pins);
    filter_cod = filter_mask = 0;
}

static int fail(DWORD e) { ce_set_last_error(e); errno = (int)e; return (int)e; }

EXPORT int BthSetPIN(uint64_t *ba, int len, const uint8_t *pin)
{
    if (!ba || len < 1 || len > 16 || !pin) return fail(87);
    int rc = fail(8);   /* ERROR_NOT_ENOUGH_MEMORY: no room for another PIN */
    pthread_mutex_lock(&lock);
    fresh();
    int slot = -1;
    for (int i = 0; i < MAX_PINS; i++) {
        if (pins[i].used && pins[i].address == *ba) { slot = i; break; }
        if (!pins[i].used && slot < 0) slot = i;
    }
    if (slot >= 0) {
        pins[slot].used = 1; pins[slot].address = *ba; pins[slot].len = len;
        memcpy(pins[slot].pin, pin, len);
        rc = BTH_OK;
    }
    pthread_mutex_unlock(&lock);
    return rc;
}

EXPORT int BthRevokePIN(uint64_t *ba)
{
    int rc = fail(1168);   /* ERROR_NOT_FOUND */
    pthread_mutex_lock(&lock);
    fresh();
    for (int i = 0; i < MAX_PINS; i++)
        if (pins[i].used && pins[i].address == *ba) { pins[i].used = 0; rc = BTH_OK; }
    pthread_mutex_unlock(&lock);
    return rc;
}

EXPORT int BthRevokeLinkKey(uint64_t *ba)
{
    if (!ce_bt_authenticated(*ba)) return fail(1168);
    ce_bt_set_authenticated(*ba, 0);
    return BTH_OK;
}

EXPORT int BthCreateACLConnection(uint64_t *ba, uint16_t *handle)
{
    bt_device d;
    if (ce_bt_device(*ba, &d)) return fail(1167);   /* ERROR_DEVICE_NOT_CONNECTED */
    pthread_mutex_lock(&lock);
    *handle = ++next_connection ? next_connection : ++next_connection;
    pthread_mutex_unlock(&lock);
    return BTH_OK;
}

EXPORT int BthCloseConnection(uint16_t handle) { return handle ? BTH_OK : fail(6); }

/* A device that asks for a PIN is authenticated only with the PIN set for it. */
EXPORT int BthAuthenticate(uint64_t *ba)
{
    bt_device d;
    if (ce_bt_device(*ba, &d)) return fail(1167);
    if (d.pin[0]) {
        int ok = 0;
        pthread_mutex_lock(&lock);
        fresh();
        for (int i = 0; i < MAX_PINS; i++)
            if (pins[i].used && pins[i].address == *ba && pins[i].len == (int)strlen(d.pin) && !memcmp(pins[i].pin, d.pin, pins[i].len)) ok = 1;
        pthread_mutex_unlock(&lock);
        if (!ok) return fail(1244);   /* ERROR_NOT_AUTHENTICATED */
    }
    ce_bt_set_authenticated(*ba, 1);
    return BTH_OK;
}

EXPORT int BthReadLocalAddr(uint64_t *ba)
{
    return ce_bt_local_address(ba) ? fail(1167) : BTH_OK;
}

EXPORT int BthReadLocalVersion(uint8_t *hci_version, uint16_t *hci_revision, uint8_t *lmp_version, uint16_t *lmp_subversion,
                               uint16_t *manufacturer, uint8_t *lmp_features)
{
    unsigned v[5];
    if (ce_bt_local_version(v)) return fail(1167);
    *hci_version = v[0]; *hci_revision = v[1]; *lmp_version = v[2]; *lmp_subversion = v[3]; *manufacturer = v[4];
    if (lmp_features) *lmp_features = 0;
    return BTH_OK;
}

EXPORT int BthSetCODInquiryFilter(uint32_t cod, uint32_t mask)
{
    pthread_mutex_lock(&lock);
    fresh();
    filter_cod = cod; filter_mask = mask;
    pthread_mutex_unlock(&lock);
    return BTH_OK;
}

EXPORT int BthClearInquiryFilter(void) { return BthSetCODInquiryFilter(0, 0); }

/* What one result points at: the name, a CSADDR_INFO with the device's SOCKADDR_BTH, a BLOB with a BthInquiryResult. */
typedef struct { void *local; int32_t local_len; void *remote; int32_t remote_len; int32_t type, protocol; } CSADDR_INFO;
typedef struct { uint16_t family; uint64_t address; uint8_t service[16]; uint32_t port; } SOCKADDR_BTH;
typedef struct { uint32_t size; void *data; } BLOB;
typedef struct { uint64_t ba; uint32_t cod; uint16_t clock_offset; uint8_t scan_mode, period_mode, repetition_mode; } BthInquiryResult;
typedef struct {
    bt_device devices[64];
    int n, next;
    WCHAR name[256];
    CSADDR_INFO csaddr;
    SOCKADDR_BTH sockaddr;
    BLOB blob;
    BthInquiryResult inquiry;
} lookup;

static void lookup_close(void *o) { free(o); }

EXPORT int BthNsLookupServiceBegin(uint8_t *qs, DWORD flags, int32_t *h)
{
    int32_t ns;
    memcpy(&ns, qs + 20, 4);
    if (ns != 16) { fail(10022); return -1; }   /* WSAEINVAL: not the Bluetooth namespace */
    uint8_t *blob, *inquiry = NULL;
    memcpy(&blob, qs + 56, sizeof blob);
    if (blob) memcpy(&inquiry, blob + 8, sizeof inquiry);
    int max = inquiry ? inquiry[5] : 0;
    bt_device all[64];
    int n = ce_bt_devices(all, 64);
    lookup *l = calloc(1, sizeof *l);
    pthread_mutex_lock(&lock);
    fresh();
    for (int i = 0; i < n && (!max || l->n < max); i++)
        if ((all[i].cod & filter_mask) == (filter_cod & filter_mask)) l->devices[l->n++] = all[i];
    pthread_mutex_unlock(&lock);
    HANDLE hl = ce_handle_new(CE_HANDLE_BTLOOKUP, l, lookup_close);
    if (!hl) { free(l); fail(10055); return -1; }   /* WSAENOBUFS */
    *h = (int32_t)(intptr_t)hl;
    return 0;
}

EXPORT int BthNsLookupServiceNext(int32_t h, DWORD flags, int32_t *len, uint8_t *res)
{
    lookup *l = ce_handle_get((HANDLE)(intptr_t)h, CE_HANDLE_BTLOOKUP);
    if (!l) { fail(6); return -1; }               /* WSA_INVALID_HANDLE */
    if (l->next >= l->n) { fail(10110); return -1; }   /* WSA_E_NO_MORE */
    if (*len < 64) { *len = 64; fail(10014); return -1; }   /* WSAEFAULT */
    bt_device *d = &l->devices[l->next++];
    ce_utf8_to_wide(d->name, l->name, 256);
    memset(&l->sockaddr, 0, sizeof l->sockaddr);
    l->sockaddr.family = 32;   /* AF_BTH */
    l->sockaddr.address = d->address;
    l->csaddr = (CSADDR_INFO){ NULL, 0, &l->sockaddr, sizeof l->sockaddr, 1, 3 };
    l->inquiry = (BthInquiryResult){ d->address, d->cod, 0, 0, 0, 0 };
    l->blob = (BLOB){ sizeof l->inquiry, &l->inquiry };
    memset(res, 0, 64);
    uint32_t size = 60, ns = 16;
    void *name = l->name, *csaddr = &l->csaddr, *blob = &l->blob;
    memcpy(res, &size, 4);
    memcpy(res + 4, &name, 8);
    memcpy(res + 20, &ns, 4);
    memcpy(res + 48, &csaddr, 8);
    memcpy(res + 56, &blob, 8);
    return 0;
}

EXPORT int BthNsLookupServiceEnd(int32_t h)
{
    if (!ce_handle_get((HANDLE)(intptr_t)h, CE_HANDLE_BTLOOKUP)) { fail(6); return -1; }
    CloseHandle((HANDLE)(intptr_t)h);
    return 0;
}
