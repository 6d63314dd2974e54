/* Stand-in for the scanner driver API SCNAPI32.dll (libscnapi32.so), as Symbol.Barcode calls it: find, open/close,
   enable/disable, reads through IOCTL_SCAN (blocking until a label is given), cancel and flush, status events
   (IOCTL_GET_EVENT/IOCTL_WAIT_EVENT), soft trigger, decoder lists and parameters, scan, UPC/EAN, reader and interface
   parameters (kept as written, read back), version and device info, remote feedback and RSM attributes.
   A scanner's settings are kept while it is open; the first open of a scanner starts from its defaults.
   The decoder type numbers are those of Symbol.Barcode.DecoderTypes (007_Symbol/src/Barcode/BarcodeTypes.cs).
   Reads, in $DEVICE_STUB_DIR:
   - scanners.txt (optional): one scanner a line, "<device name> <laser|imager|camera> <internal|serial|bluetooth>
     <friendly name>"; without the file there is one internal laser scanner "SCN1:". No lines: no scanner.
   - labels.txt: the labels given to the scanner, one a line, "<decoder type> <label text>" (a DecoderTypes name
     such as EAN13 or a number; a line without one is a label of type UNKNOWN). A pending read takes the first line
     and removes it from the file; the file is looked at every 20 ms while a read is pending.
   - scanner_versions.txt (optional): the versions SCAN_GetVersionInfo gives, "<hardware|decoder|pdd|mdd|capi|build>=
     <number>" lines (a 32-bit number, 0x... for hex, major in the high 16 bits); a version without a line is 1.00.
   - rsm.txt (optional, read when a scanner is first opened): its RSM attributes, one a line, "<ATTRIB_NUMBER name>
     <value>" (text, a number, or hex bytes such as 00:A0:96:12:34:56 for BT_ADDR); the value is the factory default.
   Writes: feedback.txt in $DEVICE_STUB_DIR, one line per SCAN_DoRemoteFeedback (what the scanner beeps and shows).
   SCAN_GetReaderParams/SCAN_SetReaderParams also answer a null handle (the library's "Simulate" reader, which opens
   no scanner), with reader parameters of their own (an internal laser's). */
#include "coredll.h"
#include <pthread.h>
#include <stdio.h>
#include <stdlib.h>
#include <string.h>
#include <strings.h>
#include <ctype.h>
#include <time.h>
#include <sys/time.h>

typedef int32_t RES;
#define SUCCESS 0
#define E_SCN_INVALIDDEVICE 0xA000000A
#define E_SCN_NOTENABLED 0xA0000010
#define E_SCN_ALREADYENABLED 0xA0000011
#define E_SCN_INVALIDIOCTRL 0xA0000012
#define E_SCN_NULLPTR 0xA0000013
#define E_SCN_INVALIDHANDLE 0xA0000019
#define E_SCN_READCANCELLED 0xA000001D
#define E_SCN_READNOTPENDING 0xA000001F
#define E_SCN_BUFFERTOOSMALL 0xA0000021
#define E_SCN_NOTSUPPORTED 0xA0000026
#define E_SCN_NOMOREITEMS 0xA0000028
#define E_SCN_RSMATTRIBINVALID 0xA000003A

#define IOCTL_SCAN 0xA000E010
#define IOCTL_GET_EVENT 0xA0006068
#define IOCTL_WAIT_EVENT 0xA000E06C

BOOL CloseHandle(HANDLE h); /* libcoredll */

#define KIND_SCANNER 0x5C01
#define KIND_FIND 0x5C02

/* Decoder type names and numbers (Symbol.Barcode.DecoderTypes). */
static const struct { const char *name; int type; } dec_names[] = {
    {"UNKNOWN", 0}, {"UPCE0", 1}, {"UPCE1", 2}, {"UPCA", 3}, {"MSI", 4}, {"EAN8", 5}, {"EAN13", 6}, {"CODABAR", 7},
    {"CODE39", 8}, {"D2OF5", 9}, {"I2OF5", 10}, {"CODE11", 11}, {"CODE93", 12}, {"CODE128", 13}, {"PDF417", 14},
    {"TRIOPTIC39", 15}, {"MICROPDF", 16}, {"MACROPDF", 17}, {"MACROMICROPDF", 18}, {"WEBCODE", 19},
    {"COMPOSITE_AB", 20}, {"AZTEC", 21}, {"MICROQR", 22}, {"KOREAN_3OF5", 23}, {"US4STATE_FICS", 24},
    {"MATRIX_2OF5", 25}, {"CHINESE_2OF5", 26}, {"CUECODE", 27}, {"SIGNATURE", 28}, {"POINTER", 29}, {"IMAGE", 30},
    {"CANPOSTAL", 31}, {"RESERVED_53", 0x53}, {"US4STATE", 0x77}};
#define N_DEC_NAMES (int)(sizeof dec_names / sizeof dec_names[0])

/* RSM attributes this stand-in knows: name, number (Symbol.Barcode.ATTRIB_NUMBER), type (ATTRIB_TYPE). */
enum { T_UNTYPED, T_FLAG, T_BYTE, T_CHAR, T_USHORT, T_STRING, T_ARRAY, T_ACTION };
static const struct { const char *name; int num, type; } rsm_names[] = {
    {"DATE_OF_MANUFACTURE", 1, T_STRING}, {"DATE_OF_SERVICE", 2, T_STRING}, {"SERIAL_NUMBER", 3, T_STRING},
    {"MODEL_NUMBER", 4, T_STRING}, {"BT_FRIENDLY_NAME", 5, T_STRING}, {"BT_PINCODE", 6, T_STRING},
    {"FIRM_VERSION", 7, T_STRING}, {"DEVICE_CLASS", 8, T_STRING}, {"BT_ADDR", 9, T_ARRAY},
    {"RECONNECT_ATTEMPTS", 10, T_USHORT}, {"BLUETOOTH_AUTO_RECON", 11, T_BYTE}, {"HID_AUTO_RECON", 12, T_BYTE},
    {"LOW_BATTERY_IND_CYCLE", 13, T_BYTE}, {"HARDWARE_VERSION", 14, T_BYTE}, {"PREFERRED_WIRELESSHOST", 15, T_BYTE},
    {"SCANLINE_WIDTH", 16, T_BYTE}, {"PROXIMITY_DISTANCE", 17, T_BYTE}, {"PAGING_BEEP_SEQ", 18, T_BYTE},
    {"BATTERY_ID", 19, T_BYTE}, {"GOOD_SCANS_DELAY", 20, T_BYTE}, {"BATTERY_STATUS", 21, T_BYTE},
    {"BATTERY_CAPACITY", 22, T_USHORT}, {"BT_AUTHENTICATION", 23, T_FLAG}, {"BT_ENCRYPTION", 24, T_FLAG},
    {"PIN_CODE_TYPE", 25, T_FLAG}, {"BT_INQUIRY_MODE", 26, T_FLAG}, {"MEMS_ENABLE", 27, T_FLAG},
    {"PROXIMITY_ENABLE", 28, T_FLAG}, {"PAGING_ENABLE", 29, T_FLAG}, {"LOW_BATTERY_IND_EN", 30, T_FLAG},
    {"SCAN_TRIG_WAKEUP_EN", 31, T_FLAG}, {"BEEP_ON_RECON_ATTEMPT", 32, T_FLAG}, {"EXCLUSIVE_CODE128_EN", 33, T_FLAG},
    {"PROXIMITY_CONTINUOUS_EN", 34, T_FLAG}, {"DISABLE_GOOD_DECODE_LED_BEEP", 35, T_FLAG},
    {"FORCE_PAIRING_SAVE", 36, T_FLAG}, {"BT_DISCONNECT", 37, T_ACTION}, {"BT_UNPAIR", 38, T_ACTION},
    {"PAGING_ACTIVATE", 39, T_ACTION}};
#define N_RSM_NAMES (int)(sizeof rsm_names / sizeof rsm_names[0])

#define SCAN_PARAMS_SIZE 3212
#define UPCEAN_SIZE 56
#define READER_SIZE 500
#define IFACE_SIZE 100
#define MAX_RSM 40

typedef struct { int num, type, len, deflen; uint8_t val[256], def[256]; } rsm_attr;

typedef struct device {
    char name[16], friendly[128];
    DWORD type; /* scanner kind | transport, as SCAN_FINDINFO.dwDeviceType */
    int opens;
    BOOL trigger;
    DWORD n_enabled;
    uint8_t enabled[128];
    DWORD decparams[256][22]; /* min length, max length, 20 parameters */
    uint8_t scan[SCAN_PARAMS_SIZE], upcean[UPCEAN_SIZE], reader[READER_SIZE], iface[IFACE_SIZE];
    int n_rsm;
    rsm_attr rsm[MAX_RSM];
} device;

#define MAX_PENDING 32
typedef struct scanner {
    device *dev;
    int enabled, closed, ev_active;
    DWORD pend_id[MAX_PENDING];
    int pend_cancel[MAX_PENDING], n_pend;
    int evq[64][2], ev_head, ev_count;
} scanner;

typedef struct { int index; } finder;

static pthread_mutex_t lk = PTHREAD_MUTEX_INITIALIZER;
static pthread_cond_t cv = PTHREAD_COND_INITIALIZER;
#define MAX_DEVICES 8
static device devices[MAX_DEVICES];
static int n_devices, n_listed;

static DWORD rd32(const void *p, int off) { DWORD v; memcpy(&v, (const uint8_t *)p + off, 4); return v; }
static void wr32(void *p, int off, DWORD v) { memcpy((uint8_t *)p + off, &v, 4); }
static void wr16(void *p, int off, uint16_t v) { memcpy((uint8_t *)p + off, &v, 2); }

static int dec_type(const char *tok)
{
    char *end;
    for (int i = 0; i < N_DEC_NAMES; i++)
        if (!strcasecmp(tok, dec_names[i].name)) return dec_names[i].type;
    long v = strtol(tok, &end, 0);
    return (*tok && !*end && v >= 0 && v < 256) ? (int)v : -1;
}

/* ---------- the scanners ---------- */
static DWORD kind_bits(const char *k, const char *t)
{
    DWORD d = !strcasecmp(k, "imager") ? 2 : !strcasecmp(k, "camera") ? 4 : 1;
    return d | (!strcasecmp(t, "serial") ? 0x20000 : !strcasecmp(t, "bluetooth") ? 0x40000 : 0x10000);
}

/* Reads scanners.txt (called under lk). A scanner keeps its slot, and so its state, for the life of the process;
   listed[] holds the slots of the scanners the file lists now, in its order. */
static int listed[MAX_DEVICES];

static void load_devices(void)
{
    char path[1024], line[512];
    FILE *f = fopen(ce_stub_path("scanners.txt", path, sizeof path), "r");
    int n = 0;
    for (;;) {
        char nm[16] = "", k[32] = "laser", t[32] = "internal", *friendly;
        int pos = 0, j;
        if (!f) {
            if (n) break;
            strcpy(line, "SCN1: laser internal Internal Laser Scanner");
        } else if (n == MAX_DEVICES || !fgets(line, sizeof line, f)) break;
        line[strcspn(line, "\r\n")] = 0;
        if (sscanf(line, "%15s %31s %31s %n", nm, k, t, &pos) < 1 || nm[0] == '#') continue;
        friendly = pos ? line + pos : nm;
        for (j = 0; j < n_devices && strcmp(devices[j].name, nm); j++);
        if (j == n_devices) {
            if (n_devices == MAX_DEVICES) continue;
            snprintf(devices[n_devices++].name, sizeof devices[j].name, "%s", nm);
        }
        snprintf(devices[j].friendly, sizeof devices[j].friendly, "%s", friendly);
        devices[j].type = kind_bits(k, t);
        listed[n++] = j;
    }
    if (f) fclose(f);
    n_listed = n;
}

static int hex_bytes(const char *s, uint8_t *out, int max)
{
    int n = 0;
    while (*s && n < max) {
        unsigned v;
        if (sscanf(s, "%2x", &v) != 1) break;
        out[n++] = (uint8_t)v;
        s += 2;
        while (*s == ':' || *s == '-' || *s == ' ') s++;
    }
    return n;
}

/* The defaults a scanner starts from when it is first opened. */
static void reset_device(device *d)
{
    char path[1024], line[512];
    int imager = (d->type & 0xFFFF) != 1, n = 0;
    FILE *f;
    d->trigger = 0;
    for (int i = 0; i < N_DEC_NAMES; i++)
        if (dec_names[i].type && dec_names[i].type != 29 && dec_names[i].type != 30 && dec_names[i].type != 31 &&
            dec_names[i].type != 0x53)
            d->enabled[n++] = (uint8_t)dec_names[i].type;
    d->n_enabled = n;
    memset(d->decparams, 0, sizeof d->decparams);
    memset(d->scan, 0, sizeof d->scan);
    wr32(d->scan, 16, 1);      /* feedback type: local */
    wr32(d->scan, 20, 200);    /* decode beep time */
    wr32(d->scan, 24, 2670);   /* decode beep frequency */
    wr32(d->scan, 28, 3000);   /* decode LED time */
    memset(d->upcean, 0, sizeof d->upcean);
    wr32(d->upcean, 24, 10);   /* supplemental retries */
    memset(d->reader, 0, sizeof d->reader);
    wr32(d->reader, 4, imager ? 116 : 84);
    wr32(d->reader, 8, imager ? 2 : 0);
    memset(d->iface, 0, sizeof d->iface);
    wr32(d->iface, 4, IFACE_SIZE);
    wr32(d->iface, 8, (d->type & 0xFFFF0000) == 0x10000 ? 0 : 1);
    d->n_rsm = 0;
    f = fopen(ce_stub_path("rsm.txt", path, sizeof path), "r");
    while (f && d->n_rsm < MAX_RSM && fgets(line, sizeof line, f)) {
        char nm[64];
        int pos = 0;
        line[strcspn(line, "\r\n")] = 0;
        if (sscanf(line, "%63s %n", nm, &pos) < 1) continue;
        for (int i = 0; i < N_RSM_NAMES; i++)
            if (!strcmp(nm, rsm_names[i].name)) {
                rsm_attr *a = &d->rsm[d->n_rsm++];
                const char *v = line + pos;
                a->num = rsm_names[i].num;
                a->type = rsm_names[i].type;
                if (a->type == T_STRING) {
                    ce_utf8_to_wide(v, (WCHAR *)a->def, sizeof a->def / 2);
                    a->deflen = (int)ce_wcslen((WCHAR *)a->def) * 2;
                } else if (a->type == T_ARRAY) {
                    a->deflen = hex_bytes(v, a->def, sizeof a->def);
                } else {
                    long x = strtol(v, NULL, 0);
                    a->def[0] = (uint8_t)x; a->def[1] = (uint8_t)(x >> 8);
                    a->deflen = a->type == T_USHORT ? 2 : 1;
                }
                memcpy(a->val, a->def, sizeof a->val);
                a->len = a->deflen;
            }
    }
    if (f) fclose(f);
}

static scanner *get_scanner(HANDLE h) { return ce_handle_get(h, KIND_SCANNER); }

static void push_event(scanner *s, int type, int state)
{
    if (!s->ev_active || s->ev_count == 64) return;
    s->evq[(s->ev_head + s->ev_count) % 64][0] = type;
    s->evq[(s->ev_head + s->ev_count) % 64][1] = state;
    s->ev_count++;
    pthread_cond_broadcast(&cv);
}

static void cancel_all(scanner *s)
{
    for (int i = 0; i < s->n_pend; i++) s->pend_cancel[i] = 1;
    pthread_cond_broadcast(&cv);
}

static void timed_wait(int ms)
{
    struct timespec ts;
    clock_gettime(CLOCK_REALTIME, &ts);
    ts.tv_nsec += ms * 1000000L;
    if (ts.tv_nsec >= 1000000000L) { ts.tv_sec++; ts.tv_nsec -= 1000000000L; }
    pthread_cond_timedwait(&cv, &lk, &ts);
}

/* ---------- find ---------- */
static void fill_findinfo(uint8_t *fi, device *d)
{
    char reg[300];
    memset(fi + 8, 0, 1072);
    wr32(fi, 4, 1080);
    ce_utf8_to_wide(d->name, (WCHAR *)(fi + 8), 6);
    ce_utf8_to_wide(d->friendly, (WCHAR *)(fi + 32), 260);
    snprintf(reg, sizeof reg, "\\Drivers\\BuiltIn\\%s", d->name);
    ce_utf8_to_wide(reg, (WCHAR *)(fi + 552), 260);
    wr32(fi, 1072, d->type);
    wr32(fi, 1076, 0);
}

EXPORT RES SCAN_FindFirst_W(uint8_t *fi, HANDLE *ph)
{
    finder *f;
    if (!fi || !ph) return E_SCN_NULLPTR;
    pthread_mutex_lock(&lk);
    load_devices();
    if (!n_listed) { pthread_mutex_unlock(&lk); return E_SCN_NOMOREITEMS; }
    fill_findinfo(fi, &devices[listed[0]]);
    pthread_mutex_unlock(&lk);
    f = calloc(1, sizeof *f);
    f->index = 1;
    *ph = ce_handle_new(KIND_FIND, f, free);
    return SUCCESS;
}

EXPORT RES SCAN_FindNext_W(uint8_t *fi, HANDLE h)
{
    finder *f = ce_handle_get(h, KIND_FIND);
    RES r = E_SCN_NOMOREITEMS;
    if (!f) return E_SCN_INVALIDHANDLE;
    pthread_mutex_lock(&lk);
    if (f->index < n_listed) { fill_findinfo(fi, &devices[listed[f->index++]]); r = SUCCESS; }
    pthread_mutex_unlock(&lk);
    return r;
}

EXPORT RES SCAN_FindClose(HANDLE h) { return CloseHandle(h) ? SUCCESS : E_SCN_INVALIDHANDLE; }

/* ---------- open, close, enable, disable ---------- */
EXPORT RES SCAN_Open(const WCHAR *name, HANDLE *ph)
{
    char nm[64];
    device *d = NULL;
    scanner *s;
    if (!name || !ph) return E_SCN_NULLPTR;
    ce_wide_to_utf8(name, nm, sizeof nm);
    pthread_mutex_lock(&lk);
    load_devices();
    for (int i = 0; i < n_listed; i++)
        if (!strcasecmp(devices[listed[i]].name, nm)) d = &devices[listed[i]];
    if (!d) { pthread_mutex_unlock(&lk); return E_SCN_INVALIDDEVICE; }
    if (!d->opens++) reset_device(d);
    pthread_mutex_unlock(&lk);
    s = calloc(1, sizeof *s); /* kept after close: a blocked read may still look at it */
    s->dev = d;
    *ph = ce_handle_new(KIND_SCANNER, s, NULL);
    return SUCCESS;
}

EXPORT RES SCAN_Close(HANDLE h)
{
    scanner *s = get_scanner(h);
    if (!s) return E_SCN_INVALIDHANDLE;
    pthread_mutex_lock(&lk);
    s->closed = 1;
    s->enabled = 0;
    s->dev->opens--;
    cancel_all(s);
    pthread_mutex_unlock(&lk);
    CloseHandle(h);
    return SUCCESS;
}

EXPORT RES SCAN_Enable(HANDLE h)
{
    scanner *s = get_scanner(h);
    RES r = SUCCESS;
    if (!s) return E_SCN_INVALIDHANDLE;
    pthread_mutex_lock(&lk);
    if (s->enabled) r = E_SCN_ALREADYENABLED;
    else { s->enabled = 1; push_event(s, 1, 2); }
    pthread_mutex_unlock(&lk);
    return r;
}

EXPORT RES SCAN_Disable(HANDLE h)
{
    scanner *s = get_scanner(h);
    RES r = SUCCESS;
    if (!s) return E_SCN_INVALIDHANDLE;
    pthread_mutex_lock(&lk);
    if (!s->enabled) r = E_SCN_NOTENABLED;
    s->enabled = 0;
    cancel_all(s);
    pthread_mutex_unlock(&lk);
    return r;
}

EXPORT RES SCAN_Flush(HANDLE h)
{
    scanner *s = get_scanner(h);
    if (!s) return E_SCN_INVALIDHANDLE;
    pthread_mutex_lock(&lk);
    cancel_all(s);
    pthread_mutex_unlock(&lk);
    return s->enabled ? SUCCESS : E_SCN_NOTENABLED;
}

EXPORT RES SCAN_CancelRead(HANDLE h, DWORD id)
{
    scanner *s = get_scanner(h);
    RES r = E_SCN_READNOTPENDING;
    if (!s) return E_SCN_INVALIDHANDLE;
    pthread_mutex_lock(&lk);
    for (int i = 0; i < s->n_pend; i++)
        if (s->pend_id[i] == id) { s->pend_cancel[i] = 1; r = SUCCESS; }
    pthread_cond_broadcast(&cv);
    pthread_mutex_unlock(&lk);
    return r;
}

/* ---------- scan buffers: 16 hidden bytes before the buffer remember its kind ---------- */
#define FIXED 148
#define AUX 256
EXPORT void *SCAN_AllocateBuffer_W(BOOL text, int size)
{
    int data = text ? (size + 1) * 2 : size;
    uint8_t *p;
    if (size <= 0) { ce_set_last_error(0xA0000014); return NULL; }
    p = calloc(1, 16 + FIXED + data + AUX);
    if (!p) { ce_set_last_error(0xA0000005); return NULL; }
    wr32(p, 0, text ? 1 : 0);
    wr32(p, 4, (DWORD)size);
    p += 16;
    wr32(p, 0, FIXED + data);
    wr32(p, 8, AUX);
    wr32(p, 12, FIXED);
    wr32(p, 140, FIXED + data);
    return p;
}

EXPORT RES SCAN_DeallocateBuffer_W(void *p)
{
    if (!p) return E_SCN_NULLPTR;
    free((uint8_t *)p - 16);
    return SUCCESS;
}

/* Takes the first label from labels.txt (under lk): returns 1 and its type and text. */
static int take_label(int *type, char *text, size_t size)
{
    char path[1024], *buf, *line, *rest;
    long n;
    FILE *f = fopen(ce_stub_path("labels.txt", path, sizeof path), "r");
    if (!f) return 0;
    fseek(f, 0, SEEK_END);
    n = ftell(f);
    fseek(f, 0, SEEK_SET);
    buf = calloc(1, n + 1);
    n = (long)fread(buf, 1, n, f);
    fclose(f);
    line = buf;
    while (*line == '\n' || *line == '\r') line++;
    if (!*line) { free(buf); return 0; }
    rest = line + strcspn(line, "\n");
    if (*rest) *rest++ = 0;
    line[strcspn(line, "\r")] = 0;
    {
        char tok[64] = "";
        int pos = 0, t;
        sscanf(line, "%63s %n", tok, &pos);
        t = dec_type(tok);
        *type = t < 0 ? 0 : t;
        snprintf(text, size, "%s", t < 0 ? line : line + pos);
    }
    f = fopen(path, "w");
    if (f) { fputs(rest, f); fclose(f); }
    free(buf);
    return 1;
}

static void fill_label(uint8_t *b, device *d, int type, const char *label)
{
    int text = rd32(b - 16, 0), cap = (int)rd32(b - 16, 4);
    DWORD len;
    time_t now = time(NULL);
    struct tm tm;
    struct timeval tv;
    if (text) {
        ce_utf8_to_wide(label, (WCHAR *)(b + FIXED), cap + 1);
        len = (DWORD)ce_wcslen((WCHAR *)(b + FIXED));
    } else {
        len = (DWORD)strlen(label);
        if (len > (DWORD)cap) len = cap;
        memcpy(b + FIXED, label, len);
    }
    wr32(b, 4, FIXED + (text ? (len + 1) * 2 : len));
    wr32(b, 16, len);
    wr32(b, 24, SUCCESS);
    wr32(b, 32, (DWORD)type);
    gettimeofday(&tv, NULL);
    now = tv.tv_sec;
    localtime_r(&now, &tm);
    wr16(b, 40, (uint16_t)(tm.tm_year + 1900)); wr16(b, 42, (uint16_t)(tm.tm_mon + 1)); wr16(b, 44, (uint16_t)tm.tm_wday);
    wr16(b, 46, (uint16_t)tm.tm_mday); wr16(b, 48, (uint16_t)tm.tm_hour); wr16(b, 50, (uint16_t)tm.tm_min);
    wr16(b, 52, (uint16_t)tm.tm_sec); wr16(b, 54, (uint16_t)(tv.tv_usec / 1000));
    memset(b + 60, 0, 64);
    ce_utf8_to_wide(d->name, (WCHAR *)(b + 60), 32);
    wr32(b, 124, 0);
    wr32(b, 136, 0);
    wr32(b, 144, 0);
}

static RES ioctl_scan(scanner *s, uint8_t *b)
{
    DWORD id = rd32(b, 36);
    int slot, type = 0, got = 0;
    char label[8192];
    if (!s->enabled) { ce_set_last_error(E_SCN_NOTENABLED); return E_SCN_NOTENABLED; }
    if (s->n_pend == MAX_PENDING) return E_SCN_BUFFERTOOSMALL;
    slot = s->n_pend++;
    s->pend_id[slot] = id;
    s->pend_cancel[slot] = 0;
    push_event(s, 1, 4);
    /* The slot can move when an earlier read leaves; find it by id each time. */
    for (;;) {
        int i;
        for (i = 0; i < s->n_pend && s->pend_id[i] != id; i++);
        slot = i;
        if (s->pend_cancel[slot] || !s->enabled || s->closed) break;
        if (take_label(&type, label, sizeof label)) { got = 1; break; }
        timed_wait(20);
    }
    s->n_pend--;
    for (int i = slot; i < s->n_pend; i++) { s->pend_id[i] = s->pend_id[i + 1]; s->pend_cancel[i] = s->pend_cancel[i + 1]; }
    push_event(s, 1, 2);
    if (!got) { wr32(b, 24, E_SCN_READCANCELLED); return E_SCN_READCANCELLED; }
    fill_label(b, s->dev, type, label);
    return SUCCESS;
}

EXPORT RES SCAN_Ioctl(HANDLE h, DWORD code, void *in, DWORD in_size, void *out, DWORD out_size, DWORD *actual)
{
    scanner *s = get_scanner(h);
    RES r = SUCCESS;
    if (!s) return E_SCN_INVALIDHANDLE;
    pthread_mutex_lock(&lk);
    switch (code) {
    case IOCTL_SCAN:
        r = ioctl_scan(s, out);
        if (actual) *actual = out_size;
        break;
    case IOCTL_GET_EVENT:
        s->ev_active = 1;
        push_event(s, 1, s->n_pend ? 4 : 2); /* the state now: ready (a read is pending) or idle */
        if (out && out_size >= 4) wr32(out, 0, 1);
        if (actual) *actual = 4;
        break;
    case IOCTL_WAIT_EVENT:
        while (!s->ev_count && s->enabled && !s->closed) timed_wait(100);
        wr32(out, 0, 16);
        wr32(out, 4, 16);
        if (s->ev_count) {
            wr32(out, 8, (DWORD)s->evq[s->ev_head][0]);
            wr32(out, 12, (DWORD)s->evq[s->ev_head][1]);
            s->ev_head = (s->ev_head + 1) % 64;
            s->ev_count--;
        } else {
            wr32(out, 8, 0); /* ERROR: the scanner was disabled */
            wr32(out, 12, 0);
            ce_set_last_error(E_SCN_NOTENABLED);
            r = E_SCN_NOTENABLED;
        }
        if (actual) *actual = 16;
        break;
    default:
        r = E_SCN_INVALIDIOCTRL;
    }
    pthread_mutex_unlock(&lk);
    return r;
}

/* ---------- soft trigger ---------- */
EXPORT RES SCAN_GetSoftTrigger(HANDLE h, BOOL *on)
{
    scanner *s = get_scanner(h);
    if (!s) return E_SCN_INVALIDHANDLE;
    *on = s->dev->trigger;
    return SUCCESS;
}

EXPORT RES SCAN_SetSoftTrigger(HANDLE h, BOOL *on)
{
    scanner *s = get_scanner(h);
    if (!s) return E_SCN_INVALIDHANDLE;
    pthread_mutex_lock(&lk);
    s->dev->trigger = *on ? 1 : 0;
    if (*on) push_event(s, 1, 5);
    pthread_mutex_unlock(&lk);
    return SUCCESS;
}

/* ---------- decoders ---------- */
static int is_supported(int t) { return t > 0 && t != 0x53 && t != 29 && t != 30 && t != 31; }

EXPORT RES SCAN_GetSupportedDecoders(HANDLE h, uint8_t *dl)
{
    int n = 0;
    if (!get_scanner(h)) return E_SCN_INVALIDHANDLE;
    memset(dl + 8, 0, 132);
    for (int i = 0; i < N_DEC_NAMES; i++)
        if (is_supported(dec_names[i].type)) dl[12 + n++] = (uint8_t)dec_names[i].type;
    wr32(dl, 8, n);
    wr32(dl, 4, 12 + n);
    return SUCCESS;
}

EXPORT RES SCAN_GetEnabledDecoders(HANDLE h, uint8_t *dl)
{
    scanner *s = get_scanner(h);
    if (!s) return E_SCN_INVALIDHANDLE;
    pthread_mutex_lock(&lk);
    memset(dl + 8, 0, 132);
    wr32(dl, 8, s->dev->n_enabled);
    memcpy(dl + 12, s->dev->enabled, s->dev->n_enabled);
    wr32(dl, 4, 12 + s->dev->n_enabled);
    pthread_mutex_unlock(&lk);
    return SUCCESS;
}

EXPORT RES SCAN_SetEnabledDecoders(HANDLE h, const uint8_t *dl)
{
    scanner *s = get_scanner(h);
    DWORD n = rd32(dl, 8);
    if (!s) return E_SCN_INVALIDHANDLE;
    if (n > 128) return 0xA000001A;
    for (DWORD i = 0; i < n; i++)
        if (!is_supported(dl[12 + i])) return E_SCN_NOTSUPPORTED;
    pthread_mutex_lock(&lk);
    s->dev->n_enabled = n;
    memcpy(s->dev->enabled, dl + 12, n);
    pthread_mutex_unlock(&lk);
    return SUCCESS;
}

/* Decoder parameter block: struct info, decoder type, min length, max length, the decoder's parameters. */
EXPORT RES SCAN_GetDecoderParams(HANDLE h, void *decoder, uint8_t *p)
{
    scanner *s = get_scanner(h);
    int t = (int)(intptr_t)decoder & 0xFF;
    if (!s) return E_SCN_INVALIDHANDLE;
    if (!is_supported(t)) return E_SCN_NOTSUPPORTED;
    pthread_mutex_lock(&lk);
    wr32(p, 4, 100);
    wr32(p, 8, (DWORD)t);
    for (int i = 0; i < 22; i++) wr32(p, 12 + 4 * i, s->dev->decparams[t][i]);
    pthread_mutex_unlock(&lk);
    return SUCCESS;
}

EXPORT RES SCAN_SetDecoderParams(HANDLE h, void *decoder, const uint8_t *p)
{
    scanner *s = get_scanner(h);
    int t = (int)(intptr_t)decoder & 0xFF, n = ((int)rd32(p, 4) - 12) / 4;
    if (!s) return E_SCN_INVALIDHANDLE;
    if (!is_supported(t)) return E_SCN_NOTSUPPORTED;
    if (n > 22) n = 22;
    pthread_mutex_lock(&lk);
    for (int i = 0; i < n; i++) s->dev->decparams[t][i] = rd32(p, 12 + 4 * i);
    pthread_mutex_unlock(&lk);
    return SUCCESS;
}

/* ---------- parameter blocks kept as written: struct info {allocated, used}, then the fields ---------- */
static RES get_block(scanner *s, uint8_t *p, const uint8_t *store, int size)
{
    int alloc = (int)rd32(p, 0), used = (int)rd32(store, 4) > 8 ? (int)rd32(store, 4) : size;
    if (alloc < 8) return 0xA0000017; /* E_SCN_STRUCTSIZE */
    if (used > alloc) used = alloc;
    pthread_mutex_lock(&lk);
    memcpy(p + 8, store + 8, used - 8);
    wr32(p, 4, used);
    pthread_mutex_unlock(&lk);
    return SUCCESS;
}

static RES set_block(scanner *s, const uint8_t *p, uint8_t *store, int size, int keep_used)
{
    int used = (int)rd32(p, 4);
    if (used < 8) used = (int)rd32(p, 0);
    if (used > size) used = size;
    if (used < 8) return 0xA0000017;
    pthread_mutex_lock(&lk);
    memcpy(store + 8, p + 8, used - 8);
    if (keep_used && used > (int)rd32(store, 4)) wr32(store, 4, used);
    pthread_mutex_unlock(&lk);
    return SUCCESS;
}

#define SCANNER_OR_FAIL scanner *s = get_scanner(h); if (!s) return E_SCN_INVALIDHANDLE;
EXPORT RES SCAN_GetScanParameters_W(HANDLE h, uint8_t *p) { SCANNER_OR_FAIL return get_block(s, p, s->dev->scan, SCAN_PARAMS_SIZE); }
EXPORT RES SCAN_SetScanParameters_W(HANDLE h, const uint8_t *p) { SCANNER_OR_FAIL return set_block(s, p, s->dev->scan, SCAN_PARAMS_SIZE, 0); }
EXPORT RES SCAN_GetUPCEANParams(HANDLE h, uint8_t *p) { SCANNER_OR_FAIL return get_block(s, p, s->dev->upcean, UPCEAN_SIZE); }
EXPORT RES SCAN_SetUPCEANParams(HANDLE h, const uint8_t *p) { SCANNER_OR_FAIL return set_block(s, p, s->dev->upcean, UPCEAN_SIZE, 0); }
EXPORT RES SCAN_GetInterfaceParams(HANDLE h, uint8_t *p) { SCANNER_OR_FAIL return get_block(s, p, s->dev->iface, IFACE_SIZE); }
EXPORT RES SCAN_SetInterfaceParams(HANDLE h, const uint8_t *p) { SCANNER_OR_FAIL return set_block(s, p, s->dev->iface, IFACE_SIZE, 1); }

static device null_device = { "", "", 1 };
static scanner null_reader = { &null_device };
static scanner *reader_of(HANDLE h)
{
    scanner *s = get_scanner(h);
    if (s || h) return s;
    pthread_mutex_lock(&lk);
    if (!null_device.opens++) reset_device(&null_device);
    pthread_mutex_unlock(&lk);
    return &null_reader;
}
EXPORT RES SCAN_GetReaderParams(HANDLE h, uint8_t *p)
{
    scanner *s = reader_of(h);
    if (!s) return E_SCN_INVALIDHANDLE;
    return get_block(s, p, s->dev->reader, READER_SIZE);
}
EXPORT RES SCAN_SetReaderParams(HANDLE h, const uint8_t *p)
{
    scanner *s = reader_of(h);
    if (!s) return E_SCN_INVALIDHANDLE;
    return set_block(s, p, s->dev->reader, READER_SIZE, 1);
}

/* ---------- version and device info ---------- */
EXPORT RES SCAN_GetVersionInfo(HANDLE h, uint8_t *v)
{
    static const char *keys[6] = {"hardware", "decoder", "pdd", "mdd", "capi", "build"};
    char path[1024], line[256];
    FILE *f;
    SCANNER_OR_FAIL
    wr32(v, 4, 32);
    for (int i = 0; i < 6; i++) wr32(v, 8 + 4 * i, 1u << 16); /* without a line: 1.00 */
    f = fopen(ce_stub_path("scanner_versions.txt", path, sizeof path), "r");
    while (f && fgets(line, sizeof line, f))
        for (int i = 0; i < 6; i++)
            if (!strncasecmp(line, keys[i], strlen(keys[i])) && line[strlen(keys[i])] == '=')
                wr32(v, 8 + 4 * i, (uint32_t)strtoul(line + strlen(keys[i]) + 1, NULL, 0));
    if (f) fclose(f);
    return SUCCESS;
}

EXPORT RES SCAN_GetDeviceInfo(HANDLE h, uint8_t *di)
{
    int imager;
    SCANNER_OR_FAIL
    imager = (s->dev->type & 0xFFFF) != 1;
    memset(di + 8, 0, 180);
    wr32(di, 4, 188);
    SCAN_GetSupportedDecoders(h, di); /* count at 8, list at 12 */
    wr32(di, 4, 188);
    wr32(di, 140, imager ? 0 : 3);    /* narrow and wide beams */
    wr32(di, 144, 1);                 /* aim mode */
    wr32(di, 148, 0);                 /* direction */
    wr32(di, 152, 1);                 /* feedback */
    wr32(di, 156, imager ? 1 : 0);    /* image formats */
    wr32(di, 168, imager ? 640 : 0);  /* max image rect right, bottom */
    wr32(di, 172, imager ? 480 : 0);
    wr32(di, 176, 0);                 /* DPM */
    wr32(di, 180, imager);            /* viewfinder */
    wr32(di, 184, imager ? 0 : 1);    /* adaptive scanning */
    return SUCCESS;
}

/* ---------- remote feedback: logged as what the scanner does ---------- */
EXPORT RES SCAN_DoRemoteFeedback(HANDLE h, const uint8_t *fb)
{
    char path[1024], wave[600];
    FILE *f;
    SCANNER_OR_FAIL
    ce_wide_to_utf8((const WCHAR *)(fb + 20), wave, sizeof wave);
    f = fopen(ce_stub_path("feedback.txt", path, sizeof path), "a");
    if (f) {
        fprintf(f, "%s beep %u ms %u Hz pattern %u, led %u ms pattern %u, wave '%s'\n", s->dev->name, rd32(fb, 8),
                rd32(fb, 12), rd32(fb, 540), rd32(fb, 16), rd32(fb, 544), wave);
        fclose(f);
    }
    return SUCCESS;
}

/* ---------- RSM: 84-byte block: size 0, API type 4, attribute 8, data type 12, value or length 20,
   buffer pointer 24 (full width), array element type 28 ---------- */
static rsm_attr *find_attr(scanner *s, int num)
{
    for (int i = 0; i < s->dev->n_rsm; i++)
        if (s->dev->rsm[i].num == num) return &s->dev->rsm[i];
    return NULL;
}

EXPORT RES SCAN_RSMGetSupportedAttributes(HANDLE h, int32_t *list, DWORD *count)
{
    RES r = SUCCESS;
    SCANNER_OR_FAIL
    pthread_mutex_lock(&lk);
    if (!list || *count < (DWORD)s->dev->n_rsm) r = s->dev->n_rsm ? E_SCN_BUFFERTOOSMALL : SUCCESS;
    else for (int i = 0; i < s->dev->n_rsm; i++) list[i] = s->dev->rsm[i].num;
    *count = s->dev->n_rsm;
    pthread_mutex_unlock(&lk);
    return r;
}

EXPORT RES SCAN_RSMGetAttribute(HANDLE h, DWORD which, uint8_t *a)
{
    rsm_attr *at;
    RES r = SUCCESS;
    SCANNER_OR_FAIL
    pthread_mutex_lock(&lk);
    at = find_attr(s, (int)rd32(a, 8));
    if (!at) { pthread_mutex_unlock(&lk); return E_SCN_RSMATTRIBINVALID; }
    {
        const uint8_t *v = which == 0 ? at->val : at->def;
        int len = which == 0 ? at->len : at->deflen;
        uint8_t *buf;
        memcpy(&buf, a + 24, sizeof buf);
        wr32(a, 12, (DWORD)at->type);
        if (at->type == T_STRING || at->type == T_ARRAY) {
            int need = at->type == T_STRING ? len / 2 + 1 : len;
            if (!buf || (int)(uint16_t)rd32(a, 20) < need) { wr16(a, 20, (uint16_t)need); r = E_SCN_BUFFERTOOSMALL; }
            else {
                memcpy(buf, v, len);
                if (at->type == T_STRING) buf[len] = buf[len + 1] = 0;
                else wr32(a, 28, T_BYTE);
            }
        } else {
            a[20] = v[0];
            a[21] = at->type == T_USHORT ? v[1] : 0;
        }
    }
    pthread_mutex_unlock(&lk);
    return r;
}

EXPORT RES SCAN_RSMSetAttribute(HANDLE h, const uint8_t *a)
{
    rsm_attr *at;
    SCANNER_OR_FAIL
    pthread_mutex_lock(&lk);
    at = find_attr(s, (int)rd32(a, 8));
    if (!at) { pthread_mutex_unlock(&lk); return E_SCN_RSMATTRIBINVALID; }
    if (at->type == T_STRING || at->type == T_ARRAY) {
        const uint8_t *buf;
        int len = (int)rd32(a, 20);
        memcpy(&buf, a + 24, sizeof buf);
        if (at->type == T_STRING) len = (len - 1) * 2;
        if (len < 0 || len > (int)sizeof at->val - 2 || !buf) { pthread_mutex_unlock(&lk); return 0xA000001A; }
        memcpy(at->val, buf, len);
        at->len = len;
    } else if (at->type != T_ACTION) {
        at->val[0] = a[20];
        at->val[1] = at->type == T_USHORT ? a[21] : 0;
    }
    pthread_mutex_unlock(&lk);
    return SUCCESS;
}
