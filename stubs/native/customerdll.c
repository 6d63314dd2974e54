/* Stand-in for the device's customerdll.dll, the Stonestreet One stack's API: BTPInitAPI/BTPCloseAPI, the search
   of devices in range (BTPFindFirstDevice/NextDevice/DeviceClose) and of their serial port services
   (BTPFindFirstService/NextService/ServiceClose), the local device (BTPFindLocalDevice), PINs
   (BTPSetOutgoingPIN, or BTPSetAuthenticationCallback: the stack calls back for the PIN when it pairs) and the
   connection entries that bind a local COM port to a paired device (BTPCreateConnection/BTPDeleteConnection).
   The stack lists its connection entries in the registry as Device Profiles, where the API reads the COM ports
   taken; the API reads the registry through Mono's, so this writes Mono's file of that key:
   $MONO_REGISTRY_PATH (default /etc/mono/registry)/LocalMachine/software/stonestreet one/btexplorer/device
   profiles/values.xml, NumberProfiles and ProfileN = "PROFILE TYPE,NAME,ADDRESS,COM PORT" (other values are kept).
   Calls return the stack's codes: 1 success, 4 no more, 0 error, 3 invalid handle, 7 no COM port, 8 not running.
   Reads (through coredll_bluetooth.c): $DEVICE_STUB_DIR/bt_devices.txt, bt_classes.txt, bt_services.txt,
   bt_local.txt. A device with a PIN pairs only with that PIN. Structs follow Mono's sequential layout here. */
#include "coredll_bluetooth.h"
#include <pthread.h>
#include <stdio.h>
#include <stdlib.h>
#include <string.h>
#include <strings.h>
#include <sys/stat.h>

enum { BTP_ERROR = 0, BTP_SUCCESS = 1, BTP_INVALID_PARAMETER = 2, BTP_INVALID_HANDLE = 3, BTP_NO_MORE = 4,
       BTP_NO_COM_PORT = 7, BTP_NOT_RUNNING = 8 };

typedef struct { uint8_t b[6]; } BD_ADDR_t;
typedef struct { BD_ADDR_t addr; uint8_t cod[3]; uint16_t attributes; uint8_t name[249]; } BTP_Device_Info_t;
typedef struct { uint16_t attributes; uint8_t timeout; } BTP_Device_Query_t;
typedef struct { uint32_t id; BD_ADDR_t addr; uint32_t rfcomm; int32_t local_com; uint8_t major, minor; uint16_t attributes; int32_t profile; } BTP_Connection_Info_t;
typedef struct { int32_t profile; uint8_t major, minor; uint8_t name[249]; uint32_t rfcomm; } BTP_Service_Info_t;
typedef struct { BD_ADDR_t addr; uint16_t count; void *services; } BTP_Service_Query_t;
typedef struct { uint32_t length; uint8_t code[16]; } BTP_PIN_t;
typedef int (*auth_callback)(BD_ADDR_t *addr, void *passkey, int *param);
_Static_assert(sizeof(BTP_Device_Info_t) == 262 && sizeof(BTP_Connection_Info_t) == 28 && sizeof(BTP_Service_Info_t) == 260
               && sizeof(BTP_Service_Query_t) == 16 && sizeof(BTP_PIN_t) == 20, "layouts as Mono marshals them");

#define CE_HANDLE_BTPFIND 0x4246
#define MAX_CONN 32
#define MAX_CALLBACKS 16

static pthread_mutex_t lock = PTHREAD_MUTEX_INITIALIZER;
static unsigned gen;
static int running;
static BTP_PIN_t outgoing;
static struct { uint64_t address; auth_callback cb; int param; } callbacks[MAX_CALLBACKS];
static struct { uint32_t id; uint64_t address; int port; } conns[MAX_CONN];
static uint32_t next_id;

static void fresh(void)
{
    unsigned g = ce_bt_generation();
    if (g == gen) return;
    gen = g;
    running = 0;
    memset(&outgoing, 0, sizeof outgoing);
    memset(callbacks, 0, sizeof callbacks);
    memset(conns, 0, sizeof conns);
}

static uint64_t to_u64(const BD_ADDR_t *a)
{
    uint64_t v = 0;
    for (int i = 5; i >= 0; i--) v = (v << 8) | a->b[i];
    return v;
}

static BD_ADDR_t to_addr(uint64_t v)
{
    BD_ADDR_t a;
    for (int i = 0; i < 6; i++) a.b[i] = (uint8_t)(v >> (8 * i));
    return a;
}

static int is_running(void)
{
    pthread_mutex_lock(&lock);
    fresh();
    int r = running;
    pthread_mutex_unlock(&lock);
    return r;
}

static int paired(uint64_t address)
{
    int p = 0;
    for (int i = 0; i < MAX_CONN; i++) if (conns[i].id && conns[i].address == address) p = 1;
    return p;
}

EXPORT BOOL BTPInitAPI(void)
{
    pthread_mutex_lock(&lock);
    fresh();
    running = 1;
    pthread_mutex_unlock(&lock);
    return 1;
}

EXPORT void BTPCloseAPI(void)
{
    pthread_mutex_lock(&lock);
    fresh();
    running = 0;
    pthread_mutex_unlock(&lock);
}

/* ---------- devices ---------- */
typedef struct { bt_device devices[64]; int n, next; } device_find;

static void find_close(void *o) { free(o); }

static void fill_device(const bt_device *d, BTP_Device_Info_t *info, int is_paired)
{
    memset(info, 0, sizeof *info);
    info->addr = to_addr(d->address);
    info->cod[0] = (uint8_t)d->cod; info->cod[1] = (uint8_t)(d->cod >> 8); info->cod[2] = (uint8_t)(d->cod >> 16);
    info->attributes = is_paired ? 0x0006 : 0x0001;   /* authenticated and remembered, or none */
    snprintf((char *)info->name, sizeof info->name, "%s", d->name);
}

static int next_device(device_find *f, BTP_Device_Info_t *info)
{
    if (f->next >= f->n) return BTP_NO_MORE;
    bt_device *d = &f->devices[f->next++];
    pthread_mutex_lock(&lock);
    int p = paired(d->address);
    pthread_mutex_unlock(&lock);
    fill_device(d, info, p);
    return BTP_SUCCESS;
}

/* All devices in range for BTP_DEVICE_ALL; else the paired ones for the authenticated, remembered or connected
   bits, and the others for BTP_DEVICE_NONE. */
EXPORT int BTPFindFirstDevice(int32_t *h, BTP_Device_Info_t *info, BTP_Device_Query_t *query)
{
    if (!is_running()) return BTP_NOT_RUNNING;
    bt_device all[64];
    int n = ce_bt_devices(all, 64);
    device_find *f = calloc(1, sizeof *f);
    uint16_t want = query->attributes;
    pthread_mutex_lock(&lock);
    for (int i = 0; i < n; i++) {
        int p = paired(all[i].address);
        if ((want & 0x000F) == 0x000F || (p && (want & 0x000E)) || (!p && (want & 0x0001))) f->devices[f->n++] = all[i];
    }
    pthread_mutex_unlock(&lock);
    if (!f->n) { free(f); return BTP_NO_MORE; }
    HANDLE hf = ce_handle_new(CE_HANDLE_BTPFIND, f, find_close);
    *h = (int32_t)(intptr_t)hf;
    return next_device(f, info);
}

EXPORT int BTPFindNextDevice(int32_t h, BTP_Device_Info_t *info)
{
    device_find *f = ce_handle_get((HANDLE)(intptr_t)h, CE_HANDLE_BTPFIND);
    return f ? next_device(f, info) : BTP_INVALID_HANDLE;
}

EXPORT int BTPFindDeviceClose(int32_t h)
{
    if (!ce_handle_get((HANDLE)(intptr_t)h, CE_HANDLE_BTPFIND)) return BTP_INVALID_HANDLE;
    CloseHandle((HANDLE)(intptr_t)h);
    return BTP_SUCCESS;
}

EXPORT int BTPFindLocalDevice(BTP_Device_Info_t *info)
{
    bt_device local = { 0 };
    if (!is_running()) return BTP_NOT_RUNNING;
    if (ce_bt_local_address(&local.address)) return BTP_ERROR;
    fill_device(&local, info, 0);
    info->attributes = 0;
    return BTP_SUCCESS;
}

/* ---------- services ---------- */
typedef struct { uint64_t address; int next; } service_find;

static int next_service(service_find *f, BTP_Service_Info_t *info)
{
    char name[256];
    int channel;
    if (ce_bt_service(f->address, f->next, &channel, name, sizeof name)) return BTP_NO_MORE;
    f->next++;
    memset(info, 0, sizeof *info);
    info->profile = 0;   /* BTP_PROFILE_SPP */
    info->major = 1;
    snprintf((char *)info->name, sizeof info->name, "%s", name);
    info->rfcomm = (uint32_t)channel;
    return BTP_SUCCESS;
}

EXPORT int BTPFindFirstService(int32_t *h, BTP_Service_Info_t *info, BTP_Service_Query_t *query)
{
    bt_device d;
    if (!is_running()) return BTP_NOT_RUNNING;
    uint64_t address = to_u64(&query->addr);
    if (ce_bt_device(address, &d)) return BTP_ERROR;
    service_find *f = calloc(1, sizeof *f);
    f->address = address;
    int rc = next_service(f, info);
    if (rc != BTP_SUCCESS) { free(f); return rc; }
    *h = (int32_t)(intptr_t)ce_handle_new(CE_HANDLE_BTPFIND + 1, f, find_close);
    return rc;
}

EXPORT int BTPFindNextService(int32_t h, BTP_Service_Info_t *info)
{
    service_find *f = ce_handle_get((HANDLE)(intptr_t)h, CE_HANDLE_BTPFIND + 1);
    return f ? next_service(f, info) : BTP_INVALID_HANDLE;
}

EXPORT int BTPFindServiceClose(int32_t h)
{
    if (!ce_handle_get((HANDLE)(intptr_t)h, CE_HANDLE_BTPFIND + 1)) return BTP_INVALID_HANDLE;
    CloseHandle((HANDLE)(intptr_t)h);
    return BTP_SUCCESS;
}

/* ---------- Device Profiles in the registry ---------- */
#define MAX_VALUES 64
typedef struct { char name[64], type[16], text[512]; } reg_value;

static reg_value *reg_find(reg_value *v, int *n, const char *name, const char *type)
{
    for (int i = 0; i < *n; i++) if (!strcasecmp(v[i].name, name)) return &v[i];
    if (*n == MAX_VALUES) return NULL;
    snprintf(v[*n].name, sizeof v->name, "%s", name);
    snprintf(v[*n].type, sizeof v->type, "%s", type);
    v[*n].text[0] = 0;
    return &v[(*n)++];
}

/* Adds entry as the last ProfileN, or (entry NULL) drops the profile that ends in tail, the later ones moving up;
   call with the lock held. Texts go into the file as they are, so the caller escapes what XML needs. */
static void update_profiles(const char *entry, const char *tail)
{
    static char buf[65536];
    static reg_value v[MAX_VALUES];
    char path[1100], key[32];
    reg_value *r = NULL, *prev = NULL;
    int n = 0, off = 0, k = 0;
    const char *store = getenv("MONO_REGISTRY_PATH");
    snprintf(path, 1024, "%s/LocalMachine/software/stonestreet one/btexplorer/device profiles", store && *store ? store : "/etc/mono/registry");
    for (char *p = path + 1; *p; p++) if (*p == '/') { *p = 0; mkdir(path, 0755); *p = '/'; }
    mkdir(path, 0755);
    strcat(path, "/values.xml");
    FILE *f = fopen(path, "r");
    size_t len = f ? fread(buf, 1, sizeof buf - 1, f) : 0;
    if (f) fclose(f);
    buf[len] = 0;
    for (char *p = buf, *end; n < MAX_VALUES && (p = strstr(p, "<value ")) && (end = strstr(p, "</value>")); p = end) {
        *end++ = 0, off = 0;
        if (sscanf(p, "<value name=\"%63[^\"]\" type=\"%15[^\"]\">%n", v[n].name, v[n].type, &off) == 2 && off)
            snprintf(v[n++].text, sizeof v->text, "%s", p + off);
    }
    reg_value *count = reg_find(v, &n, "NumberProfiles", "int");
    if (!count) return;
    int profiles = atoi(count->text);
    if (entry) {
        snprintf(key, sizeof key, "Profile%d", ++profiles);
        if (!(r = reg_find(v, &n, key, "string"))) return;
        snprintf(r->text, sizeof r->text, "%s", entry);
    } else {
        for (int i = 1; i <= profiles; i++) {
            snprintf(key, sizeof key, "Profile%d", i);
            if (!(r = reg_find(v, &n, key, "string"))) return;
            size_t lt = strlen(tail), lr = strlen(r->text);
            if (!k && lr >= lt && !strcmp(r->text + lr - lt, tail)) k = i;
            if (prev) memcpy(prev->text, r->text, sizeof r->text);
            prev = k ? r : NULL;
        }
        if (!k) return;
        prev->name[0] = 0;
        profiles--;
    }
    snprintf(count->text, sizeof count->text, "%d", profiles);
    if (!(f = fopen(path, "w"))) return;
    fputs("<values>\n", f);
    for (int i = 0; i < n; i++) if (v[i].name[0]) fprintf(f, "<value name=\"%s\"\ntype=\"%s\">%s</value>\n", v[i].name, v[i].type, v[i].text);
    fputs("</values>\n", f);
    fclose(f);
}

/* ---------- PINs and connections ---------- */
EXPORT int BTPSetOutgoingPIN(BTP_PIN_t *pin, BTP_PIN_t *old)
{
    if (pin->length > 16) return BTP_INVALID_PARAMETER;
    pthread_mutex_lock(&lock);
    fresh();
    if (old) *old = outgoing;
    outgoing = *pin;
    pthread_mutex_unlock(&lock);
    return BTP_SUCCESS;
}

EXPORT int BTPSetAuthenticationCallback(BD_ADDR_t *addr, auth_callback cb, int *param)
{
    uint64_t address = to_u64(addr);
    int rc = BTP_ERROR, slot = -1;
    pthread_mutex_lock(&lock);
    fresh();
    for (int i = 0; i < MAX_CALLBACKS; i++) {
        if (callbacks[i].cb && callbacks[i].address == address) { slot = i; break; }
        if (!callbacks[i].cb && slot < 0) slot = i;
    }
    if (slot >= 0) {
        callbacks[slot].address = address; callbacks[slot].cb = cb; callbacks[slot].param = param ? *param : 0;
        rc = BTP_SUCCESS;
    }
    pthread_mutex_unlock(&lock);
    return rc;
}

/* The PIN the local side offers to a device: the outgoing PIN, else what the authentication callback gives. */
static void offered_pin(uint64_t address, char out[17])
{
    auth_callback cb = NULL;
    int param = 0;
    memset(out, 0, 17);
    pthread_mutex_lock(&lock);
    if (outgoing.length) memcpy(out, outgoing.code, outgoing.length);
    else for (int i = 0; i < MAX_CALLBACKS; i++)
        if (callbacks[i].cb && callbacks[i].address == address) { cb = callbacks[i].cb; param = callbacks[i].param; }
    pthread_mutex_unlock(&lock);
    if (cb) {
        BD_ADDR_t a = to_addr(address);
        uint8_t passkey[16] = { 0 };
        cb(&a, passkey, &param);
        memcpy(out, passkey, 16);
    }
}

EXPORT int BTPCreateConnection(BTP_Connection_Info_t *c)
{
    bt_device d;
    char pin[17], port[16], name[256], text[13], entry[512];
    int channel, found = 0, m;
    if (!is_running()) return BTP_NOT_RUNNING;
    uint64_t address = to_u64(&c->addr);
    if (ce_bt_device(address, &d)) return BTP_ERROR;
    for (int i = 0; !found && !ce_bt_service(address, i, &channel, name, sizeof name); i++) found = channel == (int)c->rfcomm;
    if (!found) return BTP_ERROR;
    if (d.pin[0]) {
        offered_pin(address, pin);
        if (strcmp(pin, d.pin)) return BTP_ERROR;
    }
    snprintf(port, sizeof port, "COM%d:", c->local_com);
    m = snprintf(entry, sizeof entry, "%d,", c->profile);
    for (const char *s = d.name; *s && m < 440; s++)
        m += snprintf(entry + m, sizeof entry - m, *s == '&' ? "&amp;" : *s == '<' ? "&lt;" : *s == '>' ? "&gt;" : "%c", *s);
    ce_bt_address_text(address, text);
    snprintf(entry + m, sizeof entry - m, ",%s,%d", text, c->local_com);
    pthread_mutex_lock(&lock);
    int slot = -1;
    for (int i = 0; i < MAX_CONN && slot < 0; i++) if (!conns[i].id) slot = i;
    int rc = slot < 0 || ce_bt_port_bind(port, address, 0) ? BTP_NO_COM_PORT : BTP_SUCCESS;
    if (rc == BTP_SUCCESS) {
        if (!++next_id) ++next_id;
        conns[slot].id = next_id; conns[slot].address = address; conns[slot].port = c->local_com;
        c->id = next_id;
        update_profiles(entry, NULL);
    }
    pthread_mutex_unlock(&lock);
    if (rc == BTP_SUCCESS && d.pin[0]) ce_bt_set_authenticated(address, 1);
    return rc;
}

EXPORT int BTPDeleteConnection(uint32_t id)
{
    char port[16], text[13], tail[32];
    uint64_t address = 0;
    int found = 0;
    pthread_mutex_lock(&lock);
    fresh();
    for (int i = 0; i < MAX_CONN; i++)
        if (id && conns[i].id == id) {
            snprintf(port, sizeof port, "COM%d:", conns[i].port);
            address = conns[i].address;
            ce_bt_address_text(address, text);
            snprintf(tail, sizeof tail, ",%s,%d", text, conns[i].port);
            update_profiles(NULL, tail);
            memset(&conns[i], 0, sizeof conns[i]);
            found = 1;
        }
    pthread_mutex_unlock(&lock);
    if (!found) return BTP_INVALID_HANDLE;
    ce_bt_port_unbind(port);
    ce_bt_set_authenticated(address, 0);
    return BTP_SUCCESS;
}
