/* Stand-in for the RFID3 functions of rfidapi32.dll (used by Symbol.RFID3, 027): one UHF Gen2 reader.
   The DLL stands in for the reader itself: "connecting" to a host and port opens a session with it, no network.
   State kept while any session is open: capabilities, antennas, GPIs/GPOs, singulation, RF mode, tag storage,
   pre-filters, radio power, duty cycle, statistics and the management settings (reader info, time, time zone,
   USB mode, LED, LLRP, read points, profiles, updates). Events go to the handles handed in through
   RFID_RegisterEventNotification (coredll stand-in events); their data waits in a queue per type.
   Input files in $DEVICE_STUB_DIR:
     rfid3_tags.txt    the tags in the field, read at RFID_Connect/AcceptConnection (when no other session has it):
                       one tag a line, "EPC-hex [antenna=N] [rssi=-NN] [tid=hex] [user=hex] [access=hex8] [kill=hex8]"
                       (antenna=0 or none: seen by every antenna). Inventory reports them; write, lock, kill and erase
                       change them.
     rfid3_events.txt  what happens at the reader while a session is open: each complete line added after the
                       session opened, once:
                       "gpi N high|low", "antenna N connected|disconnected", "trigger pressed|released",
                       "exception TEXT", "disconnect", "sled connected|disconnected"
     rfid3_reader.txt  the reader's description, key=value lines (all optional): model=, firmware=, antennas=,
                       gpis=, gpos=, serial=, user=, password= (management login checks them when given)
     profile, firmware and configuration files named by the caller (import/export/update). */
#include <stdio.h>
#include <stdlib.h>
#include <string.h>
#include <strings.h>
#include <ctype.h>
#include <stdint.h>
#include <pthread.h>
#include <time.h>
#include <unistd.h>
#include <sys/time.h>
#include "coredll.h"

/* Result codes (RFIDResults) */
#define OK 0
#define E_PARAM 2
#define E_RANGE 3
#define E_UNKNOWN 5
#define E_HANDLE 6
#define E_UNSUPPORTED 8
#define E_RECONNECT 9
#define E_NO_CONNECTION 105
#define E_CONFIG_SET 201
#define E_FILTER_INDEX 401
#define E_FILTER_MAX 402
#define E_NO_READ_TAGS_CODE 403
#define E_NO_EVENTS 404
#define E_INV_RUNNING 406
#define E_NO_INV 407
#define E_LOC_RUNNING 420
#define E_NO_LOC 421
#define E_EAS_RUNNING 422
#define E_NO_EAS 423
#define E_PD_RUNNING 424
#define E_NO_PD 425
#define E_TAG_NOT_FOUND 508
#define E_SEQ_NOT_INIT 510
#define E_SEQ_EMPTY 511
#define E_SEQ_MAX 513
#define E_RM_LOGIN 601
#define E_RM_NO_UPDATE 602
#define E_RM_CMD 604

/* Event types (RFID_EVENT_TYPE) */
enum { EV_GPI = 0, EV_TAG_READ, EV_BUF_WARN, EV_ANTENNA, EV_INV_START, EV_INV_STOP, EV_ACC_START, EV_ACC_STOP,
       EV_DISCONNECT, EV_BUF_FULL, EV_EAS, EV_EXCEPTION, EV_HANDHELD, EV_13, EV_14, EV_SLED_ON, EV_SLED_OFF, NEV };

/* Access operation codes and statuses */
enum { OP_READ = 0, OP_WRITE, OP_LOCK, OP_KILL, OP_BLOCK_WRITE, OP_BLOCK_ERASE, OP_RECOMMISSION, OP_PERMALOCK,
       OP_NXP_EAS, OP_NXP_RP, OP_NXP_RRP, OP_FJ_WORDLOCK, OP_FJ_BLOCKLOCK, OP_FJ_READ_BLOCKLOCK, OP_FJ_BURST_WRITE,
       OP_FJ_BURST_ERASE, OP_FJ_PASSWORD, OP_FJ_AREA_READLOCK, OP_FJ_AREA_WRITELOCK, OP_FJ_AREA_WRITELOCK_WOPW,
       OP_QT_WRITE, OP_QT_READ, OP_NXP_CONFIG, NOPS };
enum { ST_OK = 0, ST_TAG_ERR, ST_READER_ERR, ST_NO_RESPONSE, ST_POWER, ST_LOCKED, ST_OVERRUN, ST_ZERO_KILL };
/* Lock privileges */
enum { LK_NONE = 0, LK_LOCK, LK_PERMALOCK, LK_PERMAUNLOCK, LK_UNLOCK };

typedef struct { uint16_t y, mo, dow, d, h, mi, s, ms; } SYSTIME;

/* TAG_DATA as Mono lays it out on this host (216 bytes). */
typedef struct {
    uint32_t memAllocated, memUsed;
    uint8_t *pTagID;
    uint32_t tagIDLength, tagIDAllocated;
    uint16_t PC;
    uint32_t XPC;
    uint16_t CRC, antennaID;
    union { struct { SYSTIME first, last; } utc; struct { uint64_t first, last; } up; } seen;
    int8_t peakRSSI;
    uint16_t channelIndex, tagSeenCount;
    int32_t opCode, opStatus, memoryBank;
    uint8_t *pMemoryBankData;
    uint32_t memoryBankDataByteOffset, memoryBankDataLength, memoryBankDataAllocated;
    int32_t tagEvent;
    SYSTIME tagEventTimeStamp;
    void *lpLocation, *lpAccessOperationResult, *lpPortalDirectionalityTagInfoList;
    uint32_t reserved32[2];
    void *lpReserved[6];
} TAG_DATA;
_Static_assert(sizeof(TAG_DATA) == 216, "TAG_DATA");
_Static_assert(offsetof(TAG_DATA, seen) == 40 && offsetof(TAG_DATA, peakRSSI) == 72 && offsetof(TAG_DATA, opCode) == 80, "TAG_DATA");
_Static_assert(offsetof(TAG_DATA, pMemoryBankData) == 96 && offsetof(TAG_DATA, tagEventTimeStamp) == 120, "TAG_DATA");
_Static_assert(offsetof(TAG_DATA, lpLocation) == 136 && offsetof(TAG_DATA, lpPortalDirectionalityTagInfoList) == 152, "TAG_DATA");

#define IDMAX 64
#define MEMMAX 512
/* A tag record handed to the caller: TAG_DATA first, then the buffers its pointers point into. */
typedef struct rec {
    TAG_DATA td;
    uint8_t id[IDMAX];
    uint8_t mem[MEMMAX];
    uint8_t aor[144];        /* ACCESS_OPERATION_RESULT */
    uint8_t loc[160];        /* LOCATION_INFO */
    uint8_t pdl[16];         /* PORTAL_DIRICTIONALITY_TAG_INFO_LIST */
    uint8_t pdi[20 * 8];     /* PORTAL_DIRECTIONALITY_TAG_INFO[] */
    struct rec *live;        /* list of records the stand-in gave out */
    int allocated, dead;     /* from RFID_AllocateTag; freed (kept, so a stale pointer is never reused) */
} rec;

/* A tag in the field: its four memory banks and states. */
typedef struct {
    uint8_t bank[4][MEMMAX / 4];
    int size[4];
    int antenna, rssi, killed, eas, readprotect;
    int lock[5];              /* per lock data field: 0 open, 1 locked, 2 perma-locked, 3 perma-unlocked */
    uint16_t blocklock, qt, config;
} tag;

#define MAXTAGS 256
#define MAXANT 16
#define MAXPORTS 8
#define MAXPF 32
#define MAXSEQ 32

typedef struct { int used; uint16_t antenna; int bank, bitoff, bits, action, target, aware; uint8_t pat[64]; } prefilter;
typedef struct { int bank, bitoff, bits, maskbits; uint8_t pat[64], mask[64]; int present; } pattern;
typedef struct { int present, match; pattern a, b; int rssi, rmatch, lo, hi; } filter;
typedef struct { int used, op; uint8_t p[80]; uint8_t data[MEMMAX]; int len; } seqop;
typedef struct { uint8_t d[296]; } evdata;
#define QEV 64

typedef struct conn {
    struct conn *next;
    int mgmt, lost;
    HANDLE ev[NEV];
    evdata q[NEV][QEV];
    int qh[NEV], qn[NEV];
    rec **tags; int ntags, captags;
    int warned, full;
    int last_err; char last_desc[260], last_vendor[260]; SYSTIME last_time;
    uint32_t acc_ok, acc_fail;
    /* running operations, driven by the reader thread */
    int inv, inv_waiting, inv_rounds, inv_start_type, inv_stop_type, inv_port, inv_gpi_state, inv_stop_port,
        inv_stop_state, inv_hh, inv_stop_hh, inv_n, inv_seen;
    uint64_t inv_start_at, inv_until, inv_timeout, inv_duration, inv_timeout_ms;
    int ants[MAXANT], nants;
    filter post;
    int loc; uint8_t loc_id[IDMAX]; int loc_len;
    int pd; int pd_src[8], pd_nant[8], pd_ant[8][MAXANT], pd_nsrc; uint8_t pd_done[MAXTAGS][8];
    int eas;
    int seq_init; seqop seq[MAXSEQ];
    long events_done;
    pthread_t thr; int stop;
} conn;

/* The reader (one per process), alive while any session is open. */
static struct {
    int open;
    char model[260], firmware[260], serial[64], user[260], password[260];
    int nant, ngpi, ngpo;
    tag tags[MAXTAGS]; int ntags;
    struct { uint16_t rx, tx, freq; uint32_t rfmode, tari; int connected, readpoint;
             int session, population, transit, perform, invstate, slflag; } ant[MAXANT + 1];
    int gpi_enabled[MAXPORTS + 1], gpi_state[MAXPORTS + 1], gpo[MAXPORTS + 1];
    uint16_t duty; int radio_on; uint32_t trace;
    uint32_t maxTags, maxMem, maxId; uint16_t fields; uint8_t accessReports, discardOnStop;
    prefilter pf[MAXPF];
    uint32_t stats[MAXANT + 1][106 / 2 * 2];
    /* management */
    char info[4][260];
    int tz; int64_t time_offset; int usb_mode, usb_override; uint32_t debounce;
    int led_color; uint32_t led_duration; int led_blink;
    int antenna_mode; uint8_t llrp_client; uint32_t llrp_port; char llrp_host[260]; int llrp_connected;
    char profiles[8][64]; int nprofiles, active_profile;
    int update_pct; char update_info[260]; int updating;
    uint64_t t0;
} R;

static pthread_mutex_t mu = PTHREAD_MUTEX_INITIALIZER;
static conn *conns;
static rec *live_recs;

/* ---- small helpers ---- */
static uint64_t now_ms(void) { struct timeval tv; gettimeofday(&tv, NULL); return (uint64_t)tv.tv_sec * 1000 + tv.tv_usec / 1000; }
static void systime(SYSTIME *t, int64_t offset_ms)
{
    struct timeval tv; gettimeofday(&tv, NULL);
    time_t s = tv.tv_sec + (time_t)(offset_ms / 1000); struct tm tm; gmtime_r(&s, &tm);
    t->y = tm.tm_year + 1900; t->mo = tm.tm_mon + 1; t->dow = tm.tm_wday; t->d = tm.tm_mday;
    t->h = tm.tm_hour; t->mi = tm.tm_min; t->s = tm.tm_sec; t->ms = tv.tv_usec / 1000;
}
static void put16(void *b, int off, uint16_t v) { memcpy((char *)b + off, &v, 2); }
static void put32(void *b, int off, uint32_t v) { memcpy((char *)b + off, &v, 4); }
static void putptr(void *b, int off, const void *p) { memcpy((char *)b + off, &p, sizeof p); }
static void putstr(void *b, int off, const char *s, int max) { strncpy((char *)b + off, s ? s : "", max - 1); ((char *)b)[off + max - 1] = 0; }
static uint16_t get16(const void *b, int off) { uint16_t v; memcpy(&v, (const char *)b + off, 2); return v; }
static uint32_t get32(const void *b, int off) { uint32_t v; memcpy(&v, (const char *)b + off, 4); return v; }
static void *getptr(const void *b, int off) { void *p; memcpy(&p, (const char *)b + off, sizeof p); return p; }
static int hexval(int c) { return isdigit(c) ? c - '0' : (toupper(c) >= 'A' && toupper(c) <= 'F') ? toupper(c) - 'A' + 10 : -1; }
static int parse_hex(const char *s, uint8_t *out, int max)
{
    int n = 0;
    while (s[0] && s[1] && n < max && hexval(s[0]) >= 0 && hexval(s[1]) >= 0) { out[n++] = (uint8_t)(hexval(s[0]) * 16 + hexval(s[1])); s += 2; }
    return n;
}

static conn *find_conn(void *h)
{
    for (conn *c = conns; c; c = c->next) if (c == h) return c;
    return NULL;
}

static const char *describe(int code)
{
    switch (code) {
    case OK: return "Success";
    case E_PARAM: return "Invalid parameter";
    case E_RANGE: return "Parameter out of range";
    case E_HANDLE: return "Invalid handle";
    case E_UNSUPPORTED: return "Function not supported by the reader";
    case E_RECONNECT: return "Reconnect failed";
    case 100: return "Could not open the connection to the reader";
    case E_NO_CONNECTION: return "No connection to the reader";
    case E_CONFIG_SET: return "Configuration could not be set";
    case E_FILTER_INDEX: return "Invalid filter index";
    case E_FILTER_MAX: return "Maximum number of filters exceeded";
    case E_NO_EVENTS: return "No events reported by the reader";
    case E_INV_RUNNING: return "Inventory already running";
    case E_NO_INV: return "Inventory not running";
    case E_TAG_NOT_FOUND: return "Tag not found";
    case E_SEQ_NOT_INIT: return "Access sequence not initialized";
    case E_SEQ_EMPTY: return "Access sequence is empty";
    case E_RM_LOGIN: return "Invalid user name or password";
    case E_RM_NO_UPDATE: return "No update in progress";
    case E_RM_CMD: return "Reader management command failed";
    }
    if (code >= 502 && code <= 529) return "Tag access operation failed";
    return "Reader error";
}

static int fail(conn *c, int code, const char *vendor)
{
    if (c) {
        c->last_err = code;
        snprintf(c->last_desc, sizeof c->last_desc, "%s", describe(code));
        snprintf(c->last_vendor, sizeof c->last_vendor, "%s", vendor ? vendor : "");
        systime(&c->last_time, 0);
    }
    return code;
}

/* ---- records and queues ---- */
static rec *rec_new(void)
{
    rec *r = calloc(1, sizeof *r);
    r->td.memAllocated = r->td.memUsed = sizeof(TAG_DATA);
    r->td.pTagID = r->id; r->td.tagIDAllocated = IDMAX;
    r->td.pMemoryBankData = r->mem; r->td.memoryBankDataAllocated = MEMMAX;
    r->td.opCode = 255;
    r->live = live_recs; live_recs = r;
    return r;
}
static void rec_free(rec *r)
{
    for (rec **p = &live_recs; *p; p = &(*p)->live)
        if (*p == r) {
            if (r->allocated) { r->dead = 1; return; }   /* the caller frees its tag buffer more than once */
            *p = r->live; free(r); return;
        }
}

static void notify(conn *c, int type, const void *data, int size)
{
    if (!c->ev[type]) return;
    if (data && c->qn[type] < QEV) {
        memcpy(c->q[type][(c->qh[type] + c->qn[type]) % QEV].d, data, size);
        c->qn[type]++;
    }
    ce_event_set(c->ev[type]);
}

/* ---- the tag field ---- */
static uint16_t crc16(const uint8_t *p, int n)
{
    uint16_t crc = 0xFFFF;
    for (int i = 0; i < n; i++) { crc ^= (uint16_t)p[i] << 8; for (int b = 0; b < 8; b++) crc = (crc & 0x8000) ? (crc << 1) ^ 0x1021 : crc << 1; }
    return ~crc;
}
static int epc_len(const tag *t) { return (t->bank[1][2] >> 3) * 2; }
static void set_epc(tag *t, const uint8_t *id, int n)
{
    if (n > t->size[1] - 4) n = t->size[1] - 4;
    memcpy(t->bank[1] + 4, id, n);
    t->bank[1][2] = (uint8_t)(((n / 2) << 3) | (t->bank[1][2] & 7));
    uint16_t crc = crc16(t->bank[1] + 2, 2 + n);
    t->bank[1][0] = crc >> 8; t->bank[1][1] = crc & 0xFF;
}
static void fix_crc(tag *t) { uint16_t crc = crc16(t->bank[1] + 2, 2 + epc_len(t)); t->bank[1][0] = crc >> 8; t->bank[1][1] = crc & 0xFF; }

static void load_field(void)
{
    char path[1024], line[2048];
    R.ntags = 0;
    FILE *f = fopen(ce_stub_path("rfid3_tags.txt", path, sizeof path), "r");
    if (!f) return;
    while (fgets(line, sizeof line, f) && R.ntags < MAXTAGS) {
        char *tok = strtok(line, " \t\r\n");
        if (!tok || tok[0] == '#') continue;
        tag *t = &R.tags[R.ntags]; memset(t, 0, sizeof *t);
        t->size[0] = 8; t->size[1] = 4 + 62; t->size[2] = 12; t->size[3] = 64; t->rssi = -55;
        uint8_t id[IDMAX]; int n = parse_hex(tok, id, 62) & ~1;
        if (n == 0) continue;
        set_epc(t, id, n);
        while ((tok = strtok(NULL, " \t\r\n"))) {
            char *v = strchr(tok, '='); if (!v) continue; *v++ = 0;
            if (!strcmp(tok, "antenna")) t->antenna = atoi(v);
            else if (!strcmp(tok, "rssi")) t->rssi = atoi(v);
            else if (!strcmp(tok, "tid")) t->size[2] = parse_hex(v, t->bank[2], MEMMAX / 4);
            else if (!strcmp(tok, "user")) { int m = parse_hex(v, t->bank[3], MEMMAX / 4); if (m > t->size[3]) t->size[3] = m; }
            else if (!strcmp(tok, "access")) parse_hex(v, t->bank[0] + 4, 4);
            else if (!strcmp(tok, "kill")) parse_hex(v, t->bank[0], 4);
        }
        fix_crc(t);
        R.ntags++;
    }
    fclose(f);
}

static void reader_defaults(void)
{
    char path[1024], line[512];
    strcpy(R.model, "RFID3 reader"); strcpy(R.firmware, "1.0.0"); strcpy(R.serial, "0000000001");
    R.user[0] = R.password[0] = 0; R.nant = 4; R.ngpi = 2; R.ngpo = 2;
    FILE *f = fopen(ce_stub_path("rfid3_reader.txt", path, sizeof path), "r");
    while (f && fgets(line, sizeof line, f)) {
        line[strcspn(line, "\r\n")] = 0;
        char *v = strchr(line, '='); if (!v) continue; *v++ = 0;
        if (!strcmp(line, "model")) snprintf(R.model, sizeof R.model, "%s", v);
        else if (!strcmp(line, "firmware")) snprintf(R.firmware, sizeof R.firmware, "%s", v);
        else if (!strcmp(line, "serial")) snprintf(R.serial, sizeof R.serial, "%s", v);
        else if (!strcmp(line, "user")) snprintf(R.user, sizeof R.user, "%s", v);
        else if (!strcmp(line, "password")) snprintf(R.password, sizeof R.password, "%s", v);
        else if (!strcmp(line, "antennas")) R.nant = atoi(v);
        else if (!strcmp(line, "gpis")) R.ngpi = atoi(v);
        else if (!strcmp(line, "gpos")) R.ngpo = atoi(v);
    }
    if (f) fclose(f);
    if (R.nant < 1 || R.nant > MAXANT) R.nant = 4;
    if (R.ngpi < 0 || R.ngpi > MAXPORTS) R.ngpi = 2;
    if (R.ngpo < 0 || R.ngpo > MAXPORTS) R.ngpo = 2;
}

/* Settings the factory gives the reader. */
static void config_defaults(void)
{
    for (int a = 0; a <= MAXANT; a++) {
        R.ant[a].rx = 0; R.ant[a].tx = 0; R.ant[a].freq = 1; R.ant[a].rfmode = 0; R.ant[a].tari = 0;
        R.ant[a].connected = 1; R.ant[a].readpoint = 1;
        R.ant[a].session = 0; R.ant[a].population = 100; R.ant[a].transit = 0; R.ant[a].perform = 0;
        R.ant[a].invstate = 0; R.ant[a].slflag = 0;
    }
    for (int p = 0; p <= MAXPORTS; p++) { R.gpi_enabled[p] = 1; R.gpi_state[p] = 0; R.gpo[p] = 0; }
    R.duty = 0; R.radio_on = 1; R.trace = 0;
    R.maxTags = 4096; R.maxMem = 64; R.maxId = 12; R.fields = 511; R.accessReports = 1; R.discardOnStop = 0;
    memset(R.pf, 0, sizeof R.pf);
}

static void reader_open(void)
{
    if (R.open++) return;
    reader_defaults(); config_defaults();
    memset(R.stats, 0, sizeof R.stats);
    strcpy(R.info[0], R.model); strcpy(R.info[1], "RFID reader"); R.info[2][0] = R.info[3][0] = 0;
    R.tz = 0; R.time_offset = 0; R.usb_mode = 0; R.usb_override = 0; R.debounce = 50;
    R.led_color = 0; R.led_duration = 0; R.led_blink = 0; R.antenna_mode = 1;
    R.llrp_client = 0; R.llrp_port = 5084; R.llrp_host[0] = 0; R.llrp_connected = 0;
    R.nprofiles = 1; strcpy(R.profiles[0], "Default"); R.active_profile = 0;
    R.update_pct = 0; R.update_info[0] = 0; R.updating = 0;
    R.t0 = now_ms();
    load_field();
}

/* ---- memory and filters ---- */
static int bit_at(const uint8_t *b, int i) { return (b[i / 8] >> (7 - i % 8)) & 1; }
static int bank_match(const tag *t, int bank, int bitoff, int bits, const uint8_t *pat, const uint8_t *mask, int maskbits)
{
    if (bank < 0 || bank > 3) return 0;
    if (bitoff + bits > t->size[bank] * 8) return 0;
    for (int i = 0; i < bits; i++)
        if ((!mask || i >= maskbits || bit_at(mask, i)) && bit_at(t->bank[bank], bitoff + i) != bit_at(pat, i)) return 0;
    return 1;
}
static void read_pattern(const void *p, pattern *out)
{
    memset(out, 0, sizeof *out);
    if (!p) return;
    out->present = 1;
    out->bank = (int)get32(p, 0); out->bitoff = get16(p, 4); out->bits = get16(p, 16); out->maskbits = get16(p, 32);
    const uint8_t *pp = getptr(p, 8), *pm = getptr(p, 24);
    if (pp) memcpy(out->pat, pp, (out->bits + 7) / 8 > 64 ? 64 : (out->bits + 7) / 8);
    if (pm && out->maskbits) memcpy(out->mask, pm, (out->maskbits + 7) / 8 > 64 ? 64 : (out->maskbits + 7) / 8); else out->maskbits = 0;
}
/* ACCESS_FILTER and POST_FILTER share one layout (160 bytes). */
static void read_filter(const void *p, filter *f)
{
    memset(f, 0, sizeof *f);
    if (!p) return;
    f->present = 1;
    read_pattern(getptr(p, 8), &f->a); read_pattern(getptr(p, 16), &f->b);
    f->match = (int)get32(p, 24);
    const void *r = getptr(p, 32);
    if (r) { f->rssi = 1; f->lo = ((const int8_t *)r)[0]; f->hi = ((const int8_t *)r)[1]; f->rmatch = (int)get32(r, 4); }
}
static int pat_match(const tag *t, const pattern *p)
{
    return p->present && bank_match(t, p->bank, p->bitoff, p->bits, p->pat, p->maskbits ? p->mask : NULL, p->maskbits);
}
static int filter_pass(const tag *t, const filter *f)
{
    if (!f->present) return 1;
    int a = f->a.present ? pat_match(t, &f->a) : 1, b = pat_match(t, &f->b), ok;
    switch (f->match) {
    case 0: ok = a && b; break;
    case 1: ok = !a && b; break;
    case 2: ok = !a && !b; break;
    case 3: ok = a && !b; break;
    default: ok = a; break;
    }
    if (ok && f->rssi) {
        int r = t->rssi;
        switch (f->rmatch) {
        case 0: ok = r >= f->lo && r <= f->hi; break;
        case 1: ok = r < f->lo || r > f->hi; break;
        case 2: ok = r > f->lo; break;
        default: ok = r < f->hi; break;
        }
    }
    return ok;
}
/* Pre-filters (select) of the antenna: matching tags take part for the "select" actions, the others for the
   "unselect" ones (state-unaware actions 3..5); state-aware filters keep the matching tags. */
static int prefilters_pass(const tag *t, int antenna)
{
    for (int i = 0; i < MAXPF; i++) {
        prefilter *p = &R.pf[i];
        if (!p->used || (p->antenna && p->antenna != antenna)) continue;
        int m = bank_match(t, p->bank, p->bitoff, p->bits, p->pat, NULL, 0);
        int want = (p->aware == 2 && p->action >= 3) ? 0 : 1;
        if (m != want) return 0;
    }
    return 1;
}

static int ant_ok(int a) { return a >= 1 && a <= R.nant && R.ant[a].connected && R.ant[a].readpoint; }
/* The antenna a tag answers on among the given ones (0 if none). */
static int tag_antenna(const tag *t, const int *ants, int nants)
{
    if (t->killed || !R.radio_on) return 0;
    if (nants == 0) {
        if (t->antenna) return ant_ok(t->antenna) ? t->antenna : 0;
        for (int a = 1; a <= R.nant; a++) if (ant_ok(a)) return a;
        return 0;
    }
    for (int i = 0; i < nants; i++)
        if ((t->antenna == 0 || t->antenna == ants[i]) && ant_ok(ants[i])) return ants[i];
    return 0;
}
static void read_antennas(const void *p, int *ants, int *n)
{
    *n = 0;
    if (!p) return;
    const uint16_t *list = getptr(p, 0); uint32_t len = get32(p, 8);
    for (uint32_t i = 0; list && i < len && *n < MAXANT; i++) ants[(*n)++] = list[i];
}

/* Fills a record with what the reader knows of a tag. */
static void fill_rec(rec *r, const tag *t, int antenna)
{
    int n = epc_len(t);
    memcpy(r->id, t->bank[1] + 4, n); r->td.tagIDLength = n;
    r->td.PC = get16(t->bank[1], 2) >> 8 | (uint16_t)(t->bank[1][2] << 8);
    r->td.CRC = (uint16_t)(t->bank[1][0] << 8 | t->bank[1][1]);
    r->td.antennaID = (uint16_t)antenna; r->td.peakRSSI = (int8_t)t->rssi;
    r->td.channelIndex = R.ant[antenna].freq; r->td.tagSeenCount = 1;
    r->td.seen.up.first = r->td.seen.up.last = now_ms() - R.t0;
    r->td.tagEvent = 4;
}

static int tag_index(const tag *t) { return (int)(t - R.tags); }
static void queue_tag(conn *c, rec *r)
{
    if (c->ntags >= (int)R.maxTags) {
        if (!c->full) { c->full = 1; notify(c, EV_BUF_FULL, NULL, 0); }
        rec_free(r); return;
    }
    if (c->ntags == c->captags) { c->captags = c->captags ? c->captags * 2 : 64; c->tags = realloc(c->tags, c->captags * sizeof *c->tags); }
    c->tags[c->ntags++] = r;
    if (!c->warned && c->ntags * 10 >= (int)R.maxTags * 9) { c->warned = 1; notify(c, EV_BUF_WARN, NULL, 0); }
}
/* An inventory sighting: counts into a queued report of the same tag and antenna, or queues a new one. */
static int sight(conn *c, const tag *t, int antenna)
{
    int n = epc_len(t);
    for (int i = 0; i < c->ntags; i++) {
        TAG_DATA *d = &c->tags[i]->td;
        if (d->opCode == 255 && d->antennaID == antenna && (int)d->tagIDLength == n && !memcmp(d->pTagID, t->bank[1] + 4, n)
            && !d->lpLocation && !d->lpPortalDirectionalityTagInfoList) {
            d->tagSeenCount++; d->seen.up.last = now_ms() - R.t0; d->peakRSSI = (int8_t)t->rssi;
            return 0;
        }
    }
    rec *r = rec_new(); fill_rec(r, t, antenna); queue_tag(c, r);
    return 1;
}

/* ---- the reader thread: events file, inventory, locationing, portal, EAS scan ---- */
static void stop_inventory(conn *c)
{
    c->inv = 0; c->inv_waiting = 0;
    if (R.discardOnStop) { for (int i = 0; i < c->ntags; i++) rec_free(c->tags[i]); c->ntags = 0; }
    notify(c, EV_INV_STOP, NULL, 0);
}

static void begin_inventory(conn *c)
{
    uint64_t t = now_ms();
    c->inv_waiting = 0;
    if (c->inv_stop_type == 1) c->inv_until = t + c->inv_duration;
    if (c->inv_timeout_ms) c->inv_timeout = t + c->inv_timeout_ms;
    notify(c, EV_INV_START, NULL, 0);
}

static void on_gpi(conn *c, int port, int high)
{
    if (port < 1 || port > R.ngpi) return;
    R.gpi_state[port] = high;
    if (!R.gpi_enabled[port]) return;
    uint8_t d[40] = {0}; put16(d, 0, (uint16_t)port); d[2] = (uint8_t)high;
    notify(c, EV_GPI, d, sizeof d);
    if (c->inv && c->inv_waiting && c->inv_start_type == 2 && c->inv_port == port && c->inv_gpi_state == high) begin_inventory(c);
    else if (c->inv && !c->inv_waiting && c->inv_stop_type == 2 && c->inv_stop_port == port && c->inv_stop_state == high) stop_inventory(c);
}
static void on_trigger(conn *c, int pressed)
{
    uint8_t d[40] = {0}; put32(d, 0, (uint32_t)pressed);
    notify(c, EV_HANDHELD, d, sizeof d);
    if (c->inv && c->inv_waiting && c->inv_start_type == 3 && c->inv_hh == pressed) begin_inventory(c);
    else if (c->inv && !c->inv_waiting && c->inv_stop_type == 5 && c->inv_stop_hh == pressed) stop_inventory(c);
}

/* Lines already in the events file when a session opens happened before it. */
static long count_event_lines(void)
{
    char path[1024], line[512]; long n = 0;
    FILE *f = fopen(ce_stub_path("rfid3_events.txt", path, sizeof path), "r");
    while (f && fgets(line, sizeof line, f)) if (line[strlen(line) - 1] == '\n') n++;
    if (f) fclose(f);
    return n;
}

static void read_events(conn *c)
{
    char path[1024], line[512];
    FILE *f = fopen(ce_stub_path("rfid3_events.txt", path, sizeof path), "r");
    if (!f) return;
    long n = 0;
    while (fgets(line, sizeof line, f)) {
        size_t len = strlen(line);
        if (len == 0 || line[len - 1] != '\n') break;          /* a line still being written */
        if (n++ < c->events_done) continue;
        c->events_done = n;
        char w1[64] = "", w2[256] = "", w3[64] = "";
        sscanf(line, "%63s %255s %63s", w1, w2, w3);
        if (!strcmp(w1, "gpi")) on_gpi(c, atoi(w2), !strcasecmp(w3, "high"));
        else if (!strcmp(w1, "trigger")) on_trigger(c, !strcasecmp(w2, "pressed"));
        else if (!strcmp(w1, "antenna")) {
            int a = atoi(w2), on = !strcasecmp(w3, "connected");
            if (a < 1 || a > R.nant) continue;
            R.ant[a].connected = on;
            uint8_t d[40] = {0}; put16(d, 0, (uint16_t)a); put32(d, 4, (uint32_t)on);
            notify(c, EV_ANTENNA, d, sizeof d);
        } else if (!strcmp(w1, "exception")) {
            uint8_t d[296] = {0}; char *text = line + strlen("exception");
            while (*text == ' ') text++;
            text[strcspn(text, "\r\n")] = 0;
            put32(d, 0, 0); putstr(d, 4, text, 260);
            notify(c, EV_EXCEPTION, d, sizeof d);
        } else if (!strcmp(w1, "disconnect")) {
            uint8_t d[40] = {0}; put32(d, 0, 0);
            c->lost = 1; c->inv = 0; c->loc = 0; c->pd = 0; c->eas = 0;
            notify(c, EV_DISCONNECT, d, sizeof d);
        } else if (!strcmp(w1, "sled")) notify(c, !strcasecmp(w2, "connected") ? EV_SLED_ON : EV_SLED_OFF, NULL, 0);
    }
    fclose(f);
}

static void inventory_round(conn *c)
{
    uint64_t t = now_ms();
    if (c->inv_waiting) {
        if (c->inv_start_type == 1 && t >= c->inv_start_at) begin_inventory(c);
        else return;
    }
    int added = 0;
    for (int i = 0; i < R.ntags; i++) {
        tag *tg = &R.tags[i];
        int a = tag_antenna(tg, c->ants, c->nants);
        if (!a || !prefilters_pass(tg, a) || !filter_pass(tg, &c->post)) continue;
        R.stats[a][0]++; R.stats[0][0]++;
        if (!c->pd_done[i][0]) { c->pd_done[i][0] = 1; c->inv_seen++; }
        added += sight(c, tg, a);
    }
    c->inv_rounds++;
    if (c->ntags && c->ev[EV_TAG_READ]) ce_event_set(c->ev[EV_TAG_READ]);
    (void)added;
    if ((c->inv_stop_type == 1 && t >= c->inv_until) ||
        (c->inv_stop_type == 3 && c->inv_seen >= c->inv_n && c->inv_n) ||
        (c->inv_stop_type == 4 && c->inv_rounds >= c->inv_n && c->inv_n) ||
        (c->inv_stop_type >= 2 && c->inv_timeout && t >= c->inv_timeout))
        stop_inventory(c);
}

static void locate_round(conn *c)
{
    for (int i = 0; i < R.ntags; i++) {
        tag *tg = &R.tags[i];
        if (epc_len(tg) != c->loc_len || memcmp(tg->bank[1] + 4, c->loc_id, c->loc_len)) continue;
        int a = tag_antenna(tg, c->ants, c->nants);
        if (!a) continue;
        rec *r = rec_new(); fill_rec(r, tg, a);
        int dist = (tg->rssi + 90) * 100 / 60;                 /* -90 dBm far (0) .. -30 dBm near (100) */
        put16(r->loc, 0, (uint16_t)(dist < 0 ? 0 : dist > 100 ? 100 : dist));
        r->td.lpLocation = r->loc;
        queue_tag(c, r);
    }
    if (c->ntags && c->ev[EV_TAG_READ]) ce_event_set(c->ev[EV_TAG_READ]);
}

static void portal_round(conn *c)
{
    int any = 0;
    for (int i = 0; i < R.ntags; i++) {
        tag *tg = &R.tags[i];
        if (tg->killed || !R.radio_on) continue;
        for (int s = 0; s < c->pd_nsrc && s < 8; s++) {
            if (c->pd_done[i][s + 1]) continue;
            int a = tag_antenna(tg, c->pd_ant[s], c->pd_nant[s]);
            if (!a) continue;
            c->pd_done[i][s + 1] = 1;
            rec *r = rec_new(); fill_rec(r, tg, a);
            SYSTIME st; systime(&st, R.time_offset);
            memcpy(r->pdi, &st, 16); put16(r->pdi, 16, (uint16_t)c->pd_src[s]);
            r->pdi[18] = (uint8_t)((tg->rssi + 90) * 100 / 60 > 100 ? 100 : (tg->rssi + 90) * 100 / 60 < 0 ? 0 : (tg->rssi + 90) * 100 / 60);
            put16(r->pdl, 0, 1); putptr(r->pdl, 8, r->pdi);
            r->td.lpPortalDirectionalityTagInfoList = r->pdl;
            queue_tag(c, r); any = 1;
        }
    }
    if (any && c->ev[EV_TAG_READ]) ce_event_set(c->ev[EV_TAG_READ]);
}

static void eas_round(conn *c)
{
    for (int i = 0; i < R.ntags; i++) {
        tag *tg = &R.tags[i];
        int a = tag_antenna(tg, c->ants, c->nants);
        if (!a || !tg->eas || c->pd_done[i][0]) continue;
        c->pd_done[i][0] = 1;
        uint8_t d[48] = {0}; uint64_t code = 0;
        for (int k = 0; k < 8; k++) code = code << 8 | tg->bank[2][k % (tg->size[2] ? tg->size[2] : 1)];
        memcpy(d, &code, 8); put16(d, 8, (uint16_t)a);
        notify(c, EV_EAS, d, sizeof d);
    }
}

static void *reader_thread(void *arg)
{
    conn *c = arg;
    while (1) {
        pthread_mutex_lock(&mu);
        if (c->stop) { pthread_mutex_unlock(&mu); break; }
        read_events(c);
        if (!c->lost) {
            if (c->inv) inventory_round(c);
            if (c->loc) locate_round(c);
            if (c->pd) portal_round(c);
            if (c->eas) eas_round(c);
        }
        pthread_mutex_unlock(&mu);
        usleep(20000);
    }
    return NULL;
}

/* ---- sessions ---- */
static conn *conn_open(int mgmt)
{
    conn *c = calloc(1, sizeof *c);
    c->mgmt = mgmt;
    c->next = conns; conns = c;
    reader_open();
    if (!mgmt) {
        int readers = 0;
        for (conn *o = conns; o; o = o->next) if (!o->mgmt) readers++;
        if (readers == 1) load_field();
        c->events_done = count_event_lines();
        pthread_create(&c->thr, NULL, reader_thread, c);
    }
    return c;
}
static void conn_close(conn *c)
{
    for (conn **p = &conns; *p; p = &(*p)->next) if (*p == c) { *p = c->next; break; }
    c->stop = 1;
    if (!c->mgmt) { pthread_mutex_unlock(&mu); pthread_join(c->thr, NULL); pthread_mutex_lock(&mu); }
    for (int i = 0; i < c->ntags; i++) rec_free(c->tags[i]);
    free(c->tags); free(c);
    R.open--;
}

#define LOCK_CONN(h) pthread_mutex_lock(&mu); conn *c = find_conn(h); \
    if (!c) { pthread_mutex_unlock(&mu); return E_HANDLE; }
#define LIVE_CONN(h) LOCK_CONN(h) if (c->lost) { int r_ = fail(c, E_NO_CONNECTION, "connection lost"); pthread_mutex_unlock(&mu); return r_; }
#define RET(v) do { int r_ = (v); pthread_mutex_unlock(&mu); return r_; } while (0)

EXPORT int RFID_Connect(void **handle, const char *host, uint32_t port, uint32_t timeout, void *info)
{
    if (!handle) return E_PARAM;
    pthread_mutex_lock(&mu);
    conn *c = conn_open(0);
    *handle = c;
    RET(OK);
}

EXPORT int RFID_AcceptConnection(void **handle, uint64_t socket, void *server_info, void *rsvd)
{
    if (!handle || socket == 0 || socket == (uint64_t)-1) return 106;
    pthread_mutex_lock(&mu);
    *handle = conn_open(0);
    RET(OK);
}

EXPORT int RFID_Reconnect(void *h)
{
    LOCK_CONN(h);
    c->lost = 0;
    RET(OK);
}

EXPORT int RFID_Disconnect(void *h)
{
    LOCK_CONN(h);
    conn_close(c);
    RET(OK);
}

EXPORT int RFID_GetDllVersionInfo(char *info)
{
    if (!info) return E_PARAM;
    putstr(info, 0, "5.1.0.0", 260);
    return OK;
}

/* Capability tables live as long as the library. */
static int32_t rx_table[] = { -80, -75, -70, -65, -60, -55, -50 };
static int16_t tx_table[] = { 1000, 1500, 2000, 2500, 3000 };
static int32_t hop_freqs[] = { 902750, 915250, 927250 };
static int32_t fixed_freqs[] = { 915250 };
static uint16_t duty_values[] = { 100, 50, 25 };
static uint8_t hop_table[16], rf_table[16], rf_entries[2][80], duty_table[48], versions[48], version_list[2][520];

EXPORT int RFID_GetReaderCaps(void *h, uint8_t *caps)
{
    LIVE_CONN(h);
    memset(caps, 0, 1408);
    put32(caps, 0, 1408); put32(caps, 4, 1408);
    put32(caps, 8, 0); putstr(caps, 12, R.serial, 260);
    putstr(caps, 272, R.firmware, 260); putstr(caps, 532, R.model, 260);
    put16(caps, 792, (uint16_t)R.nant); put16(caps, 794, (uint16_t)R.ngpi); put16(caps, 796, (uint16_t)R.ngpo);
    caps[798] = 0;
    put16(caps, 800, sizeof rx_table / sizeof *rx_table); putptr(caps, 808, rx_table);
    for (int i = 1072; i <= 1078; i++) caps[i] = 1;
    put16(caps, 1080, MAXSEQ); put16(caps, 1082, MAXPF);
    put16(hop_table, 0, 1); put16(hop_table, 2, 3); putptr(hop_table, 8, hop_freqs);
    for (int e = 0; e < 2; e++) {
        memset(rf_entries[e], 0, 80);
        put32(rf_entries[e], 0, (uint32_t)e); put32(rf_entries[e], 4, 0); put32(rf_entries[e], 8, e ? 320000 : 640000);
        put32(rf_entries[e], 12, (uint32_t)e); put32(rf_entries[e], 20, 1500); put32(rf_entries[e], 24, 6250);
        put32(rf_entries[e], 28, 25000); put32(rf_entries[e], 32, 6250); rf_entries[e][40] = 1;
    }
    put16(rf_table, 0, 0); put16(rf_table, 2, 2); putptr(rf_table, 8, rf_entries);
    put16(caps, 1088, 1); putptr(caps, 1096, rf_table);
    put16(caps, 1104, 840); put32(caps, 1108, 1);
    put16(caps, 1112, sizeof tx_table / sizeof *tx_table); putptr(caps, 1120, tx_table);
    caps[1128] = 1;
    put16(caps, 1136, 1); putptr(caps, 1144, hop_table);
    put16(caps, 1152, 1); putptr(caps, 1160, fixed_freqs);
    for (int i = 1168; i <= 1171; i++) caps[i] = 1;
    put16(duty_table, 0, 3); putptr(duty_table, 8, duty_values); putptr(caps, 1176, duty_table);
    caps[1184] = caps[1185] = caps[1186] = 1;
    putstr(version_list[0], 0, "Firmware", 260); putstr(version_list[0], 260, R.firmware, 260);
    putstr(version_list[1], 0, "RFID3 API", 260); putstr(version_list[1], 260, "5.1.0.0", 260);
    put16(versions, 0, 2); putptr(versions, 8, version_list); putptr(caps, 1192, versions);
    caps[1201] = 0;
    RET(OK);
}

EXPORT int RFID_SetTraceLevel(void *h, uint32_t level) { LOCK_CONN(h); R.trace = level; RET(OK); }

/* ---- events ---- */
EXPORT int RFID_RegisterEventNotification(void *h, int type, HANDLE ev)
{
    LOCK_CONN(h);
    if (type < 0 || type >= NEV || !ev) RET(fail(c, E_PARAM, "event type"));
    c->ev[type] = ev;
    RET(OK);
}
EXPORT int RFID_DeregisterEventNotification(void *h, int type)
{
    LOCK_CONN(h);
    if (type < 0 || type >= NEV) RET(fail(c, E_PARAM, "event type"));
    c->ev[type] = NULL; c->qn[type] = 0;
    RET(OK);
}
EXPORT int RFID_GetEventData(void *h, int type, void *data)
{
    static const int sizes[NEV] = { [EV_GPI] = 40, [EV_ANTENNA] = 40, [EV_DISCONNECT] = 40, [EV_EAS] = 48,
                                    [EV_EXCEPTION] = 296, [EV_HANDHELD] = 40 };
    LOCK_CONN(h);
    if (type < 0 || type >= NEV || !data) RET(E_PARAM);
    if (!c->qn[type]) RET(E_NO_EVENTS);
    memcpy(data, c->q[type][c->qh[type]].d, sizes[type]);
    c->qh[type] = (c->qh[type] + 1) % QEV; c->qn[type]--;
    RET(OK);
}

/* ---- tags ---- */
EXPORT void *RFID_AllocateTag(void *h)
{
    pthread_mutex_lock(&mu);
    rec *r = rec_new();
    r->allocated = 1;
    pthread_mutex_unlock(&mu);
    return &r->td;
}
EXPORT int RFID_DeallocateTag(void *h, void *td)
{
    pthread_mutex_lock(&mu);
    rec_free((rec *)td);                       /* ignores a record it does not know (freed already) */
    RET(OK);
}
EXPORT int rfid_GetReadTags(void *h, uint32_t want, void **out, uint32_t *got)
{
    LOCK_CONN(h);
    uint32_t n = 0;
    while (n < want && c->ntags) {
        out[n++] = c->tags[0];
        memmove(c->tags, c->tags + 1, (c->ntags - 1) * sizeof *c->tags);
        c->ntags--;
    }
    if (c->ntags * 10 < (int)R.maxTags * 9) c->warned = 0;
    if (c->ntags < (int)R.maxTags) c->full = 0;
    *got = n;
    RET(n ? OK : E_NO_READ_TAGS_CODE);
}
EXPORT int RFID_GetReadTag(void *h, void *td)
{
    LOCK_CONN(h);
    if (!c->ntags) RET(403);
    rec *r = c->tags[0];
    memmove(c->tags, c->tags + 1, (c->ntags - 1) * sizeof *c->tags); c->ntags--;
    rec *dst = (rec *)td;
    TAG_DATA keep = dst->td;
    memcpy(dst->id, r->id, IDMAX); memcpy(dst->mem, r->mem, MEMMAX);
    dst->td = r->td; dst->td.pTagID = keep.pTagID; dst->td.pMemoryBankData = keep.pMemoryBankData;
    dst->td.lpLocation = dst->td.lpAccessOperationResult = dst->td.lpPortalDirectionalityTagInfoList = NULL;
    rec_free(r);
    RET(OK);
}
EXPORT int rfid_DeallocateTags(void *h, void **tags, uint32_t n)
{
    pthread_mutex_lock(&mu);
    for (uint32_t i = 0; i < n; i++) rec_free(tags[i]);
    RET(OK);
}
EXPORT int RFID_PurgeTags(void *h, void *rsvd)
{
    LOCK_CONN(h);
    for (int i = 0; i < c->ntags; i++) rec_free(c->tags[i]);
    c->ntags = 0; c->warned = c->full = 0;
    RET(OK);
}

/* ---- inventory ---- */
static void read_trigger(conn *c, const uint8_t *t)
{
    c->inv_start_type = 0; c->inv_stop_type = 0; c->inv_n = 0; c->inv_until = c->inv_timeout = 0;
    c->inv_duration = c->inv_timeout_ms = 0;
    if (!t) return;
    c->inv_start_type = (int)get32(t, 0);
    if (c->inv_start_type == 1) c->inv_start_at = now_ms() + get32(t, 8);
    if (c->inv_start_type == 2) { c->inv_port = get16(t, 8); c->inv_gpi_state = t[10]; }
    if (c->inv_start_type == 3) c->inv_hh = (int)get32(t, 8);
    c->inv_stop_type = (int)get32(t, 24);
    switch (c->inv_stop_type) {
    case 1: c->inv_duration = get32(t, 28); break;
    case 2: c->inv_stop_port = get16(t, 28); c->inv_stop_state = t[30]; c->inv_timeout_ms = get32(t, 32); break;
    case 3: case 4: c->inv_n = get16(t, 28); c->inv_timeout_ms = get32(t, 32); break;
    case 5: c->inv_stop_hh = (int)get32(t, 28); c->inv_timeout_ms = get32(t, 32); break;
    }
}

EXPORT int RFID_PerformInventory(void *h, void *post, void *antennas, void *trigger, void *rsvd)
{
    LIVE_CONN(h);
    if (c->inv) RET(fail(c, E_INV_RUNNING, "inventory running"));
    read_filter(post, &c->post);
    read_antennas(antennas, c->ants, &c->nants);
    read_trigger(c, trigger);
    for (int i = 0; i < MAXTAGS; i++) c->pd_done[i][0] = 0;
    c->inv_seen = 0; c->inv_rounds = 0;
    c->inv = 1; c->inv_waiting = 1;
    if (c->inv_start_type == 0) begin_inventory(c);
    RET(OK);
}

EXPORT int RFID_StopInventory(void *h)
{
    LIVE_CONN(h);
    if (!c->inv) RET(fail(c, E_NO_INV, "no inventory"));
    stop_inventory(c);
    RET(OK);
}

/* ---- tag access ---- */
static uint32_t be32(const uint8_t *b) { return (uint32_t)b[0] << 24 | b[1] << 16 | b[2] << 8 | b[3]; }
static int secured(const tag *t, uint32_t pw) { uint32_t a = be32(t->bank[0] + 4); return a == 0 || a == pw; }
static int lock_field(int bank, int offset) { return bank == 0 ? (offset < 4 ? 0 : 1) : bank + 1; }
static int can_write(const tag *t, int bank, int off, uint32_t pw)
{
    int l = t->lock[lock_field(bank, off)];
    return l == 0 || l == 3 || (l == 1 && secured(t, pw));
}
static int can_read(const tag *t, int bank, int off, uint32_t pw)
{
    return bank != 0 || t->lock[lock_field(0, off)] == 0 || t->lock[lock_field(0, off)] == 3 || (t->lock[lock_field(0, off)] == 1 && secured(t, pw));
}
static int write_bank(tag *t, int bank, int off, const uint8_t *d, int len, uint32_t pw)
{
    if (bank < 0 || bank > 3 || off + len > t->size[bank]) return ST_OVERRUN;
    for (int i = 0; i < len; i++) if (!can_write(t, bank, off + i, pw)) return ST_LOCKED;
    memcpy(t->bank[bank] + off, d, len);
    if (bank == 1) { if (off >= 2) fix_crc(t); }
    return ST_OK;
}
static void put_result(rec *r, int op, uint16_t v)
{
    memset(r->aor, 0, sizeof r->aor);
    if (op == OP_FJ_BURST_WRITE || op == OP_FJ_BURST_ERASE) r->aor[0] = (uint8_t)v; else put16(r->aor, 0, v);
    r->td.lpAccessOperationResult = r->aor;
}

/* Performs one access operation on a tag; fills the record; returns the ACCESS_OPERATION_STATUS. */
static int do_op(tag *t, int op, const uint8_t *p, rec *r)
{
    uint8_t zero[MEMMAX] = {0};
    switch (op) {
    case OP_READ: {
        int bank = (int)get32(p, 0), off = get16(p, 4), len = get16(p, 6); uint32_t pw = get32(p, 8);
        if (bank < 0 || bank > 3) return ST_TAG_ERR;
        if (len == 0) len = t->size[bank] - off;
        if (off + len > t->size[bank] || len < 0) return ST_OVERRUN;
        for (int i = 0; i < len; i++) if (!can_read(t, bank, off + i, pw)) return ST_LOCKED;
        memcpy(r->mem, t->bank[bank] + off, len);
        r->td.memoryBank = bank; r->td.memoryBankDataByteOffset = off; r->td.memoryBankDataLength = len;
        return ST_OK;
    }
    case OP_WRITE: case OP_BLOCK_WRITE:
        return write_bank(t, (int)get32(p, 0), get16(p, 4), getptr(p, 8), get16(p, 16), get32(p, 20));
    case OP_BLOCK_ERASE:
        return write_bank(t, (int)get32(p, 0), get16(p, 4), zero, get16(p, 6), get32(p, 8));
    case OP_LOCK: {
        uint32_t pw = get32(p, 20);
        if (!secured(t, pw)) return ST_LOCKED;
        for (int f = 0; f < 5; f++) {
            int pr = (int)get32(p, f * 4);
            if (pr == LK_NONE) continue;
            if (t->lock[f] == 2 || (t->lock[f] == 3 && pr != LK_PERMAUNLOCK)) return ST_LOCKED;
        }
        for (int f = 0; f < 5; f++) {
            int pr = (int)get32(p, f * 4);
            if (pr == LK_LOCK) t->lock[f] = 1; else if (pr == LK_PERMALOCK) t->lock[f] = 2;
            else if (pr == LK_PERMAUNLOCK) t->lock[f] = 3; else if (pr == LK_UNLOCK) t->lock[f] = 0;
        }
        return ST_OK;
    }
    case OP_KILL: {
        uint32_t pw = get32(p, 0), kill = be32(t->bank[0]);
        if (pw == 0 || kill == 0) return ST_ZERO_KILL;
        if (pw != kill) return ST_TAG_ERR;
        t->killed = 1;
        return ST_OK;
    }
    case OP_RECOMMISSION: {
        uint32_t pw = get32(p, 0), kill = be32(t->bank[0]);
        if (pw == 0 || kill == 0) return ST_ZERO_KILL;
        if (pw != kill) return ST_TAG_ERR;
        int code = (int)get32(p, 4);
        if (code == 1 || code == 4 || code == 5) for (int f = 0; f < 5; f++) if (t->lock[f] == 2) t->lock[f] = 1;
        if (code == 2 || code == 3 || code == 6 || code == 7) t->size[3] = 0;
        if (code >= 4) memset(t->bank[0], 0, 8);
        return ST_OK;
    }
    case OP_PERMALOCK: {
        int bank = (int)get32(p, 0); uint32_t pw = get32(p, 12);
        if (!secured(t, pw)) return ST_LOCKED;
        if (bank == 3 && !p[4] && getptr(p, 16)) t->lock[4] = 2;
        r->td.memoryBank = bank; r->td.memoryBankDataLength = 2;
        r->mem[0] = t->lock[4] == 2 ? 0xFF : 0; r->mem[1] = r->mem[0];
        return ST_OK;
    }
    case OP_NXP_EAS: if (!secured(t, get32(p, 0))) return ST_LOCKED; t->eas = p[4] != 0; return ST_OK;
    case OP_NXP_RP: if (!secured(t, get32(p, 0))) return ST_LOCKED; t->readprotect = 1; return ST_OK;
    case OP_NXP_RRP: if (!secured(t, get32(p, 0))) return ST_LOCKED; t->readprotect = 0; return ST_OK;
    case OP_NXP_CONFIG:
        if (!secured(t, get32(p, 0))) return ST_LOCKED;
        t->config ^= get16(p, 4); put_result(r, op, t->config);
        return ST_OK;
    case OP_FJ_WORDLOCK: case OP_FJ_AREA_WRITELOCK: case OP_FJ_AREA_READLOCK:
        if (get32(p, 8) != be32(t->bank[0] + 4)) return ST_LOCKED;
        t->blocklock = (uint16_t)((t->blocklock & ~(op == OP_FJ_WORDLOCK ? p[7] : get16(p, 4))) | ((op == OP_FJ_WORDLOCK ? p[6] : get16(p, 2)) & (op == OP_FJ_WORDLOCK ? p[7] : get16(p, 4))));
        return ST_OK;
    case OP_FJ_BLOCKLOCK:
        if (get32(p, 8) != be32(t->bank[0] + 4)) return ST_LOCKED;
        t->blocklock = (uint16_t)((t->blocklock & ~get16(p, 4)) | (get16(p, 2) & get16(p, 4)));
        return ST_OK;
    case OP_FJ_AREA_WRITELOCK_WOPW:
        t->blocklock |= get16(p, 2);
        return ST_OK;
    case OP_FJ_READ_BLOCKLOCK: put_result(r, op, t->blocklock); return ST_OK;
    case OP_FJ_PASSWORD:
        if (get32(p, 8) != be32(t->bank[0] + 4)) return ST_LOCKED;
        { uint32_t n = get32(p, 4); uint8_t b[4] = { n >> 24, n >> 16, n >> 8, n }; memcpy(t->bank[0] + 4, b, 4); }
        return ST_OK;
    case OP_FJ_BURST_WRITE: {
        int bank = (int)get32(p, 0), off = get16(p, 4), len = get16(p, 16), st;
        st = write_bank(t, bank, off, getptr(p, 8), len, get32(p, 20));
        put_result(r, op, st == ST_OK ? 0 : len);
        return st;
    }
    case OP_FJ_BURST_ERASE: {
        int len = get16(p, 6), st = write_bank(t, (int)get32(p, 0), get16(p, 4), zero, len, get32(p, 8));
        put_result(r, op, st == ST_OK ? 0 : len);
        return st;
    }
    case OP_QT_READ: if (!secured(t, get32(p, 0))) return ST_LOCKED; put_result(r, op, t->qt); return ST_OK;
    case OP_QT_WRITE: if (!secured(t, get32(p, 0))) return ST_LOCKED; t->qt = get16(p, 8); return ST_OK;
    }
    return ST_READER_ERR;
}

static const int op_error[NOPS] = { 502, 503, 504, 505, 507, 506, 514, 515, 516, 517, 517, 518, 519, 520, 521, 522, 523,
                                    524, 525, 526, 529, 528, 527 };
/* Size of each operation's parameter structure. */
static const int op_size[NOPS] = { 48, 56, 56, 40, 56, 48, 40, 64, 40, 40, 40, 32, 20, 12, 40, 32, 32, 32, 32, 24, 80, 40, 40 };
static const int op_stat[NOPS] = { 2, 4, 8, 6, 10, 12, 6, 14, 16, 20, 22, 28, 30, 32, 36, 38, 34, 40, 42, 44, 46, 46, 26 };

static int tag_by_id(const uint8_t *id, int n, const int *ants, int nants, int *antenna)
{
    for (int i = 0; i < R.ntags; i++) {
        tag *t = &R.tags[i];
        if (epc_len(t) == n && !memcmp(t->bank[1] + 4, id, n) && (*antenna = tag_antenna(t, ants, nants))) return i;
    }
    return -1;
}

static void count(int op, int antenna, int ok)
{
    int s = op_stat[op] + (ok ? 0 : 1);
    R.stats[antenna][s]++; R.stats[0][s]++;
}

/* One access operation: on the tag named by its ID (wait form: result into lpTagData), or on every tag the
   filter lets through (event form: access reports through TAG_READ, between ACCESS_START and ACCESS_STOP). */
static int access_op(void *h, int op, const uint8_t *params, const uint8_t *id, uint32_t idlen, void *flt,
                     void *antennas, void *lpTagData)
{
    LIVE_CONN(h);
    int ants[MAXANT], nants, a;
    read_antennas(antennas, ants, &nants);
    if (!R.radio_on) RET(fail(c, op_error[op], "radio is off"));
    if (id && idlen) {
        int i = tag_by_id(id, (int)idlen, ants, nants, &a);
        if (i < 0) { c->acc_ok = 0; c->acc_fail = 1; RET(fail(c, E_TAG_NOT_FOUND, "no such tag in the field")); }
        rec *r = rec_new(); fill_rec(r, &R.tags[i], a);
        int st = do_op(&R.tags[i], op, params, r);
        r->td.opCode = op; r->td.opStatus = st;
        count(op, a, st == ST_OK);
        c->acc_ok = st == ST_OK; c->acc_fail = st != ST_OK;
        if (lpTagData && st == ST_OK) {
            rec *dst = (rec *)lpTagData; TAG_DATA keep = dst->td;
            memcpy(dst->id, r->id, IDMAX); memcpy(dst->mem, r->mem, MEMMAX); memcpy(dst->aor, r->aor, sizeof r->aor);
            dst->td = r->td; dst->td.pTagID = keep.pTagID; dst->td.pMemoryBankData = keep.pMemoryBankData;
            dst->td.tagIDAllocated = keep.tagIDAllocated; dst->td.memoryBankDataAllocated = keep.memoryBankDataAllocated;
            dst->td.lpAccessOperationResult = r->td.lpAccessOperationResult ? dst->aor : NULL;
        }
        rec_free(r);
        if (st != ST_OK) {
            static const char *names[] = { "success", "tag error", "reader error", "no response from tag", "insufficient power",
                                           "tag memory locked", "tag memory overrun", "zero kill password" };
            RET(fail(c, op_error[op], names[st]));
        }
        RET(OK);
    }
    filter f; read_filter(flt, &f);
    c->acc_ok = c->acc_fail = 0;
    notify(c, EV_ACC_START, NULL, 0);
    for (int i = 0; i < R.ntags; i++) {
        tag *t = &R.tags[i];
        if (!(a = tag_antenna(t, ants, nants)) || !filter_pass(t, &f)) continue;
        rec *r = rec_new(); fill_rec(r, t, a);
        int st = do_op(t, op, params, r);
        r->td.opCode = op; r->td.opStatus = st;
        count(op, a, st == ST_OK);
        if (st == ST_OK) c->acc_ok++; else c->acc_fail++;
        if (R.accessReports) queue_tag(c, r); else rec_free(r);
    }
    if (c->ntags && c->ev[EV_TAG_READ]) ce_event_set(c->ev[EV_TAG_READ]);
    notify(c, EV_ACC_STOP, NULL, 0);
    RET(OK);
}

#define ACCESS(name, op) \
    EXPORT int name(void *h, const uint8_t *id, uint32_t n, const uint8_t *params, void *flt, void *ants, void *rsvd) \
    { return access_op(h, op, params, id, n, flt, ants, NULL); }
#define ACCESS_TD(name, op) \
    EXPORT int name(void *h, const uint8_t *id, uint32_t n, const uint8_t *params, void *flt, void *ants, void *td, void *rsvd) \
    { return access_op(h, op, params, id, n, flt, ants, td); }
ACCESS_TD(RFID_Read, OP_READ)
ACCESS(RFID_Write, OP_WRITE)
ACCESS(RFID_BlockWrite, OP_BLOCK_WRITE)
ACCESS(RFID_BlockErase, OP_BLOCK_ERASE)
ACCESS(RFID_Kill, OP_KILL)
ACCESS(RFID_Lock, OP_LOCK)
ACCESS(RFID_Recommission, OP_RECOMMISSION)
ACCESS_TD(RFID_BlockPermalock, OP_PERMALOCK)
ACCESS(RFID_NXPSetEAS, OP_NXP_EAS)
ACCESS(RFID_NXPReadProtect, OP_NXP_RP)
ACCESS_TD(RFID_NXPChangeConfig, OP_NXP_CONFIG)
ACCESS(RFID_FujitsuChangeWordLock, OP_FJ_WORDLOCK)
ACCESS(RFID_FujitsuChangeBlockLock, OP_FJ_BLOCKLOCK)
ACCESS_TD(RFID_FujitsuReadBlockLock, OP_FJ_READ_BLOCKLOCK)
ACCESS(RFID_FujitsuChangeBlockOrAreaGroupPassword, OP_FJ_PASSWORD)
ACCESS_TD(RFID_FujitsuBurstWrite, OP_FJ_BURST_WRITE)
ACCESS_TD(RFID_FujitsuBurstErase, OP_FJ_BURST_ERASE)
ACCESS(RFID_FujitsuAreaReadLock, OP_FJ_AREA_READLOCK)
ACCESS(RFID_FujitsuAreaWriteLock, OP_FJ_AREA_WRITELOCK)
ACCESS(RFID_FujitsuAreaWriteLockWOPassword, OP_FJ_AREA_WRITELOCK_WOPW)
ACCESS_TD(RFID_ImpinjQTRead, OP_QT_READ)
ACCESS(RFID_ImpinjQTWrite, OP_QT_WRITE)

/* Reset read protect names no tag: it works on every tag in the field. */
EXPORT int RFID_NXPResetReadProtect(void *h, const uint8_t *params, void *ants, void *rsvd)
{
    return access_op(h, OP_NXP_RRP, params, NULL, 0, NULL, ants, NULL);
}

/* Writes of the tag ID, kill password and access password (WRITE_SPECIFIC_FIELD_ACCESS_PARAMS). */
static int write_field(void *h, const uint8_t *id, uint32_t n, const uint8_t *p, void *antennas, int field)
{
    uint8_t w[24] = {0};
    const uint8_t *data = getptr(p, 0); int len = get16(p, 8);
    put32(w, 0, 1); put32(w, 20, get32(p, 12)); put16(w, 16, (uint16_t)len); putptr(w, 8, data);
    put16(w, 4, (uint16_t)(field == 0 ? 4 : field == 1 ? 0 : 4));
    if (field != 0) put32(w, 0, 0);
    int i = -1;
    if (field == 0) {
        pthread_mutex_lock(&mu);
        conn *c = find_conn(h); int ants[MAXANT], nants, a;
        read_antennas(antennas, ants, &nants);
        i = c && !c->lost && id ? tag_by_id(id, (int)n, ants, nants, &a) : -1;
        pthread_mutex_unlock(&mu);
    }
    int r = access_op(h, OP_WRITE, w, id, n, NULL, antennas, NULL);
    if (r == OK && i >= 0) {
        /* a new tag ID: the PC word's length bits follow it */
        pthread_mutex_lock(&mu);
        R.tags[i].bank[1][2] = (uint8_t)(((len / 2) << 3) | (R.tags[i].bank[1][2] & 7));
        fix_crc(&R.tags[i]);
        pthread_mutex_unlock(&mu);
    }
    return r;
}
EXPORT int RFID_WriteTagID(void *h, const uint8_t *id, uint32_t n, const uint8_t *p, void *ants, void *rsvd) { return write_field(h, id, n, p, ants, 0); }
EXPORT int RFID_WriteKillPassword(void *h, const uint8_t *id, uint32_t n, const uint8_t *p, void *ants, void *rsvd) { return write_field(h, id, n, p, ants, 1); }
EXPORT int RFID_WriteAccessPassword(void *h, const uint8_t *id, uint32_t n, const uint8_t *p, void *ants, void *rsvd) { return write_field(h, id, n, p, ants, 2); }

EXPORT int RFID_GetLastAccessResult(void *h, uint32_t *ok, uint32_t *failed)
{
    LOCK_CONN(h);
    *ok = c->acc_ok; *failed = c->acc_fail;
    RET(OK);
}

/* ---- access sequences ---- */
EXPORT int RFID_InitializeAccessSequence(void *h) { LOCK_CONN(h); memset(c->seq, 0, sizeof c->seq); c->seq_init = 1; RET(OK); }
EXPORT int RFID_DeinitializeAccessSequence(void *h) { LOCK_CONN(h); memset(c->seq, 0, sizeof c->seq); c->seq_init = 0; RET(OK); }
EXPORT int RFID_AddOperationToAccessSequence(void *h, const uint8_t *opp, uint32_t *index)
{
    LOCK_CONN(h);
    if (!c->seq_init) RET(fail(c, E_SEQ_NOT_INIT, "access sequence"));
    int op = (int)get32(opp, 0); const uint8_t *p = getptr(opp, 8);
    if (op < 0 || op >= NOPS || !p) RET(fail(c, E_PARAM, "operation"));
    for (int i = 0; i < MAXSEQ; i++) {
        seqop *s = &c->seq[i];
        if (s->used) continue;
        s->used = 1; s->op = op; memcpy(s->p, p, op_size[op]);
        int dptr = -1, dlen = -1;
        if (op == OP_WRITE || op == OP_BLOCK_WRITE || op == OP_FJ_BURST_WRITE) { dptr = 8; dlen = 16; }
        if (op == OP_PERMALOCK) { dptr = 16; dlen = 24; }
        if (dptr >= 0 && getptr(p, dptr)) {
            s->len = get16(p, dlen) > MEMMAX ? MEMMAX : get16(p, dlen);
            memcpy(s->data, getptr(p, dptr), s->len);
            putptr(s->p, dptr, s->data);
        }
        *index = (uint32_t)(i + 1);
        RET(OK);
    }
    RET(fail(c, E_SEQ_MAX, "access sequence full"));
}
EXPORT int RFID_DeleteOperationFromAccessSequence(void *h, uint32_t index)
{
    LOCK_CONN(h);
    /* index 0: every operation */
    if (index == 0) { for (int i = 0; i < MAXSEQ; i++) c->seq[i].used = 0; RET(OK); }
    if (index > MAXSEQ || !c->seq[index - 1].used) RET(fail(c, E_PARAM, "operation index"));
    c->seq[index - 1].used = 0;
    RET(OK);
}
EXPORT int RFID_PerformAccessSequence(void *h, void *flt, void *antennas, void *trigger, void *rsvd)
{
    LIVE_CONN(h);
    if (!c->seq_init) RET(fail(c, E_SEQ_NOT_INIT, "access sequence"));
    int n = 0;
    for (int i = 0; i < MAXSEQ; i++) n += c->seq[i].used;
    if (!n) RET(fail(c, E_SEQ_EMPTY, "access sequence"));
    int ants[MAXANT], nants, a; filter f;
    read_antennas(antennas, ants, &nants); read_filter(flt, &f);
    c->acc_ok = c->acc_fail = 0;
    notify(c, EV_ACC_START, NULL, 0);
    for (int i = 0; i < R.ntags; i++) {
        tag *t = &R.tags[i];
        if (!(a = tag_antenna(t, ants, nants)) || !filter_pass(t, &f)) continue;
        for (int k = 0; k < MAXSEQ; k++) {
            if (!c->seq[k].used || t->killed) continue;
            rec *r = rec_new(); fill_rec(r, t, a);
            int st = do_op(t, c->seq[k].op, c->seq[k].p, r);
            r->td.opCode = c->seq[k].op; r->td.opStatus = st;
            count(c->seq[k].op, a, st == ST_OK);
            if (st == ST_OK) c->acc_ok++; else c->acc_fail++;
            if (R.accessReports) queue_tag(c, r); else rec_free(r);
        }
    }
    if (c->ntags && c->ev[EV_TAG_READ]) ce_event_set(c->ev[EV_TAG_READ]);
    notify(c, EV_ACC_STOP, NULL, 0);
    RET(OK);
}
EXPORT int RFID_StopAccessSequence(void *h) { LIVE_CONN(h); RET(OK); }

/* ---- pre-filters ---- */
EXPORT int RFID_AddPreFilter(void *h, uint16_t antenna, const uint8_t *p, uint32_t *index)
{
    LOCK_CONN(h);
    if (!p || antenna > R.nant) RET(fail(c, E_PARAM, "pre-filter"));
    for (int i = 0; i < MAXPF; i++) {
        prefilter *f = &R.pf[i];
        if (f->used) continue;
        memset(f, 0, sizeof *f);
        f->used = 1; f->antenna = antenna; f->bank = (int)get32(p, 0); f->bits = get16(p, 16); f->bitoff = get16(p, 18);
        f->aware = (int)get32(p, 20);
        f->action = (int)(f->aware == 1 ? get32(p, 28) : get32(p, 24)); f->target = (int)get32(p, 24);
        const uint8_t *pat = getptr(p, 8);
        if (pat) memcpy(f->pat, pat, (f->bits + 7) / 8 > 64 ? 64 : (f->bits + 7) / 8);
        *index = (uint32_t)(i + 1);
        RET(OK);
    }
    RET(fail(c, E_FILTER_MAX, "too many pre-filters"));
}
EXPORT int RFID_DeletePreFilter(void *h, uint16_t antenna, uint32_t index)
{
    LOCK_CONN(h);
    if (antenna == 0 && index == 0) { memset(R.pf, 0, sizeof R.pf); RET(OK); }
    if (index < 1 || index > MAXPF || !R.pf[index - 1].used || (antenna && R.pf[index - 1].antenna != antenna))
        RET(fail(c, E_FILTER_INDEX, "no such pre-filter"));
    R.pf[index - 1].used = 0;
    RET(OK);
}

/* ---- locationing, portal directionality, EAS scan ---- */
EXPORT int RFID_PerformTagLocationing(void *h, const uint8_t *id, uint32_t n, void *antennas, void *r1, void *r2)
{
    LIVE_CONN(h);
    if (c->loc) RET(fail(c, E_LOC_RUNNING, "locationing running"));
    if (!id || !n || n > IDMAX) RET(fail(c, E_PARAM, "tag ID"));
    memcpy(c->loc_id, id, n); c->loc_len = (int)n;
    read_antennas(antennas, c->ants, &c->nants);
    c->loc = 1;
    RET(OK);
}
EXPORT int RFID_StopTagLocationing(void *h)
{
    LIVE_CONN(h);
    if (!c->loc) RET(fail(c, E_NO_LOC, "no locationing"));
    c->loc = 0;
    RET(OK);
}
EXPORT int RFID_PerformPortalDirectionality(void *h, const uint8_t *p, void *trigger, void *r1, void *r2)
{
    LIVE_CONN(h);
    if (c->pd) RET(fail(c, E_PD_RUNNING, "portal directionality running"));
    if (!p) RET(fail(c, E_PARAM, "portal directionality parameters"));
    c->pd_nsrc = (int)get32(p, 4) > 8 ? 8 : (int)get32(p, 4);
    const uint8_t *src = getptr(p, 8);
    for (int s = 0; s < c->pd_nsrc; s++) {
        const uint8_t *e = src + s * 48, *al = getptr(e, 8);
        c->pd_src[s] = get16(e, 0); c->pd_nant[s] = get16(e, 2) > MAXANT ? MAXANT : get16(e, 2);
        for (int k = 0; k < c->pd_nant[s]; k++) c->pd_ant[s][k] = get16(al + k * 8, 0);
    }
    for (int i = 0; i < MAXTAGS; i++) for (int s = 1; s < 8; s++) c->pd_done[i][s] = 0;
    c->pd = 1;
    RET(OK);
}
EXPORT int RFID_StopPortalDirectionality(void *h)
{
    LIVE_CONN(h);
    if (!c->pd) RET(fail(c, E_NO_PD, "no portal directionality"));
    c->pd = 0;
    RET(OK);
}
EXPORT int RFID_PerformNXPEASScan(void *h, void *antennas, void *trigger, void *rsvd)
{
    LIVE_CONN(h);
    if (c->eas) RET(fail(c, E_EAS_RUNNING, "EAS scan running"));
    read_antennas(antennas, c->ants, &c->nants);
    for (int i = 0; i < MAXTAGS; i++) c->pd_done[i][0] = 0;
    c->eas = 1;
    RET(OK);
}
EXPORT int RFID_StopNXPEASScan(void *h)
{
    LIVE_CONN(h);
    if (!c->eas) RET(fail(c, E_NO_EAS, "no EAS scan"));
    c->eas = 0;
    RET(OK);
}

/* ---- configuration ---- */
#define CHECK_ANT(a) if ((a) < 1 || (a) > R.nant) RET(fail(c, E_PARAM, "antenna ID"))
EXPORT int RFID_GetAntennaConfig(void *h, uint16_t a, uint16_t *rx, uint16_t *tx, uint16_t *freq)
{
    LIVE_CONN(h); CHECK_ANT(a);
    *rx = R.ant[a].rx; *tx = R.ant[a].tx; *freq = R.ant[a].freq;
    RET(OK);
}
EXPORT int RFID_SetAntennaConfig(void *h, uint16_t a, uint16_t rx, uint16_t tx, uint16_t freq)
{
    LIVE_CONN(h); CHECK_ANT(a);
    if (rx >= sizeof rx_table / sizeof *rx_table || tx >= sizeof tx_table / sizeof *tx_table || freq < 1 || freq > 1)
        RET(fail(c, E_RANGE, "antenna configuration index"));
    R.ant[a].rx = rx; R.ant[a].tx = tx; R.ant[a].freq = freq;
    RET(OK);
}
EXPORT int RFID_GetPhysicalAntennaProperties(void *h, uint16_t a, BOOL *connected, uint32_t *gain)
{
    LIVE_CONN(h); CHECK_ANT(a);
    *connected = R.ant[a].connected; *gain = 600;
    RET(OK);
}
EXPORT int RFID_GetSingulationControl(void *h, uint16_t a, uint8_t *s)
{
    LIVE_CONN(h); CHECK_ANT(a);
    put32(s, 0, (uint32_t)R.ant[a].session); put16(s, 4, (uint16_t)R.ant[a].population); put16(s, 6, (uint16_t)R.ant[a].transit);
    s[8] = (uint8_t)R.ant[a].perform; put32(s, 12, (uint32_t)R.ant[a].invstate); put32(s, 16, (uint32_t)R.ant[a].slflag);
    RET(OK);
}
EXPORT int RFID_SetSingulationControl(void *h, uint16_t a, const uint8_t *s)
{
    LIVE_CONN(h); CHECK_ANT(a);
    if (get32(s, 0) > 3) RET(fail(c, E_RANGE, "session"));
    R.ant[a].session = (int)get32(s, 0); R.ant[a].population = get16(s, 4); R.ant[a].transit = get16(s, 6);
    R.ant[a].perform = s[8]; R.ant[a].invstate = (int)get32(s, 12); R.ant[a].slflag = (int)get32(s, 16);
    RET(OK);
}
EXPORT int RFID_GetRFMode(void *h, uint16_t a, uint32_t *index, uint32_t *tari)
{
    LIVE_CONN(h); CHECK_ANT(a);
    *index = R.ant[a].rfmode; *tari = R.ant[a].tari;
    RET(OK);
}
EXPORT int RFID_SetRFMode(void *h, uint16_t a, uint32_t index, uint32_t tari)
{
    LIVE_CONN(h); CHECK_ANT(a);
    if (index >= 2 || (tari && (tari < 6250 || tari > 25000))) RET(fail(c, E_RANGE, "RF mode"));
    R.ant[a].rfmode = index; R.ant[a].tari = tari;
    RET(OK);
}
#define CHECK_PORT(p, n) if ((p) < 1 || (p) > (uint32_t)(n)) RET(fail(c, E_PARAM, "port number"))
EXPORT int RFID_GetGPIState(void *h, uint32_t port, uint8_t *enabled, int32_t *state)
{
    LIVE_CONN(h); CHECK_PORT(port, R.ngpi);
    *enabled = (uint8_t)R.gpi_enabled[port]; *state = R.gpi_state[port];
    RET(OK);
}
EXPORT int RFID_EnableGPIPort(void *h, uint32_t port, uint8_t enable)
{
    LIVE_CONN(h); CHECK_PORT(port, R.ngpi);
    R.gpi_enabled[port] = enable != 0;
    RET(OK);
}
EXPORT int RFID_GetGPOState(void *h, uint32_t port, uint8_t *state)
{
    LIVE_CONN(h); CHECK_PORT(port, R.ngpo);
    *state = (uint8_t)R.gpo[port];
    RET(OK);
}
EXPORT int RFID_SetGPOState(void *h, uint32_t port, uint8_t state)
{
    LIVE_CONN(h); CHECK_PORT(port, R.ngpo);
    R.gpo[port] = state != 0;
    RET(OK);
}
EXPORT int RFID_GetDutyCycle(void *h, uint16_t *index, void *rsvd) { LIVE_CONN(h); *index = R.duty; RET(OK); }
EXPORT int RFID_SetDutyCycle(void *h, uint16_t index, void *rsvd)
{
    LIVE_CONN(h);
    if (index >= sizeof duty_values / sizeof *duty_values) RET(fail(c, E_RANGE, "duty cycle index"));
    R.duty = index;
    RET(OK);
}
EXPORT int RFID_GetRadioPowerState(void *h, BOOL *on) { LIVE_CONN(h); *on = R.radio_on; RET(OK); }
EXPORT int RFID_SetRadioPowerState(void *h, BOOL on) { LIVE_CONN(h); R.radio_on = on != 0; RET(OK); }
/* No sled: the reader has no battery (SledBatteryStatusSupported is 0). */
EXPORT int RFID_GetSledBatteryStatus(void *h, void *status) { LIVE_CONN(h); RET(fail(c, E_UNSUPPORTED, "no sled battery")); }
EXPORT int RFID_GetTagStorageSettings(void *h, uint8_t *s)
{
    LIVE_CONN(h);
    put32(s, 0, R.maxTags); put32(s, 4, R.maxMem); put32(s, 8, R.maxId); put16(s, 12, R.fields);
    s[14] = R.accessReports; s[15] = R.discardOnStop;
    RET(OK);
}
EXPORT int RFID_SetTagStorageSettings(void *h, const uint8_t *s)
{
    LIVE_CONN(h);
    if (get32(s, 0) == 0 || get32(s, 4) > MEMMAX || get32(s, 8) > IDMAX) RET(fail(c, E_RANGE, "tag storage settings"));
    R.maxTags = get32(s, 0); R.maxMem = get32(s, 4); R.maxId = get32(s, 8); R.fields = get16(s, 12);
    R.accessReports = s[14]; R.discardOnStop = s[15];
    RET(OK);
}
EXPORT int RFID_ResetConfigToFactoryDefaults(void *h)
{
    LIVE_CONN(h);
    if (c->inv) stop_inventory(c);
    config_defaults();
    RET(OK);
}
EXPORT int RFID_GetReaderStats(void *h, uint16_t a, uint32_t *stats)
{
    LOCK_CONN(h);
    if (a > R.nant) RET(fail(c, E_PARAM, "antenna ID"));
    memset(stats, 0, 424);
    memcpy(stats, R.stats[a], 48 * 4);
    RET(OK);
}
EXPORT int RFID_ClearReaderStats(void *h) { LOCK_CONN(h); memset(R.stats, 0, sizeof R.stats); RET(OK); }

/* ---- errors ---- */
EXPORT int RFID_GetLastErrorInfo(void *h, uint8_t *info)
{
    LOCK_CONN(h);
    if (!c->last_err) RET(E_UNKNOWN);
    memset(info, 0, 540);
    memcpy(info, &c->last_time, 16); put32(info, 16, (uint32_t)c->last_err);
    putstr(info, 20, c->last_desc, 260); putstr(info, 280, c->last_vendor, 260);
    RET(OK);
}
EXPORT int rfid_GetErrorDescription(int code, char *desc)
{
    if (!desc) return E_PARAM;
    putstr(desc, 0, describe(code), 260);
    return OK;
}
EXPORT char *RFID_GetErrorDescription(int code) { return strdup(describe(code)); }

/* ---- reader management ---- */
EXPORT int RFID_Login(void **h, const uint8_t *info, int reader_type, BOOL secure, void *rsvd)
{
    if (!h || !info || !info[0]) return E_PARAM;
    pthread_mutex_lock(&mu);
    reader_open();
    int ok = (!R.user[0] || !strcmp((const char *)info + 260, R.user)) && (!R.password[0] || !strcmp((const char *)info + 520, R.password));
    if (!ok) { R.open--; RET(E_RM_LOGIN); }
    R.open--;
    *h = conn_open(1);
    RET(OK);
}
EXPORT int RFID_Logout(void *h) { LOCK_CONN(h); if (!c->mgmt) RET(E_HANDLE); conn_close(c); RET(OK); }
EXPORT int RFID_Restart(void *h) { LOCK_CONN(h); RET(OK); }

static uint16_t serial_w[64];
EXPORT int RFID_GetSystemInfo(void *h, uint8_t *si)
{
    LOCK_CONN(h);
    memset(si, 0, 1416);
    put32(si, 0, 1416); put32(si, 4, 1416);
    putstr(si, 8, R.firmware, 260); putstr(si, 268, "1.0", 260);
    uint64_t up = (now_ms() - R.t0) / 1000; char buf[64];
    snprintf(buf, sizeof buf, "%u days %02u:%02u:%02u", (unsigned)(up / 86400), (unsigned)(up / 3600 % 24), (unsigned)(up / 60 % 60), (unsigned)(up % 60));
    putstr(si, 528, buf, 260); putstr(si, 788, R.info[0], 260); putstr(si, 1048, R.info[2], 260);
    long pages = sysconf(_SC_PHYS_PAGES), avail = sysconf(_SC_AVPHYS_PAGES), psz = sysconf(_SC_PAGESIZE);
    put32(si, 1308, (uint32_t)(avail * (psz / 1024))); put32(si, 1312, 0);
    put32(si, 1316, (uint32_t)((pages - avail) * (psz / 1024))); put32(si, 1320, (uint32_t)(pages * (psz / 1024)));
    ce_utf8_to_wide(R.serial, serial_w, 64); putptr(si, 1344, serial_w);
    RET(OK);
}
EXPORT int RFID_GetHealthStatus(void *h, int service, int32_t *status, void *rsvd)
{
    LOCK_CONN(h);
    if (service < 0 || service > 1) RET(fail(c, E_PARAM, "service"));
    *status = 1;
    RET(OK);
}
EXPORT int RFID_SetUserLED(void *h, const uint8_t *led)
{
    LOCK_CONN(h);
    if (get32(led, 0) > 3) RET(fail(c, E_RANGE, "LED color"));
    R.led_color = (int)get32(led, 0); R.led_duration = get32(led, 4); R.led_blink = led[8];
    RET(OK);
}
EXPORT int RFID_GetGPIDebounceTime(void *h, uint32_t *t, void *rsvd) { LOCK_CONN(h); *t = R.debounce; RET(OK); }
EXPORT int RFID_SetGPIDebounceTime(void *h, uint32_t t, void *rsvd) { LOCK_CONN(h); R.debounce = t; RET(OK); }

static const char *zones[] = { "UTC", "America/New_York", "Europe/London", "Asia/Tokyo" };
static uint16_t zones_w[4][32];
static uint16_t *zones_p[4];
EXPORT int RFID_GetTimeZoneList(void *h, uint8_t *list)
{
    LOCK_CONN(h);
    for (int i = 0; i < 4; i++) { ce_utf8_to_wide(zones[i], zones_w[i], 32); zones_p[i] = zones_w[i]; }
    put32(list, 0, 4); put32(list, 4, (uint32_t)R.tz); putptr(list, 8, zones_p);
    RET(OK);
}
EXPORT int RFID_SetTimeZone(void *h, uint16_t index)
{
    LOCK_CONN(h);
    if (index >= 4) RET(fail(c, E_RANGE, "time zone index"));
    R.tz = index;
    RET(OK);
}
EXPORT int RFID_GetLocalTime(void *h, SYSTIME *t) { LOCK_CONN(h); systime(t, R.time_offset); RET(OK); }
EXPORT int RFID_SetLocalTime(void *h, const SYSTIME *t)
{
    LOCK_CONN(h);
    struct tm tm = {0};
    tm.tm_year = t->y - 1900; tm.tm_mon = t->mo - 1; tm.tm_mday = t->d; tm.tm_hour = t->h; tm.tm_min = t->mi; tm.tm_sec = t->s;
    time_t want = timegm(&tm);
    if (want == (time_t)-1 || t->mo < 1 || t->mo > 12 || t->d < 1) RET(fail(c, E_PARAM, "time"));
    R.time_offset = ((int64_t)want - (int64_t)time(NULL)) * 1000;
    RET(OK);
}
EXPORT int RFID_GetUSBOperationMode(void *h, uint8_t *u) { LOCK_CONN(h); put32(u, 0, (uint32_t)R.usb_mode); u[4] = (uint8_t)R.usb_override; RET(OK); }
EXPORT int RFID_SetUSBOperationMode(void *h, const uint8_t *u)
{
    LOCK_CONN(h);
    if (get32(u, 0) > 1) RET(fail(c, E_RANGE, "USB mode"));
    R.usb_mode = (int)get32(u, 0); R.usb_override = u[4] != 0;
    RET(OK);
}
EXPORT int RFID_GetReaderInfo(void *h, uint8_t *ri)
{
    LOCK_CONN(h);
    memset(ri, 0, 1072);
    for (int i = 0; i < 4; i++) putstr(ri, i * 260, R.info[i], 260);
    RET(OK);
}
EXPORT int RFID_SetReaderInfo(void *h, const uint8_t *ri)
{
    LOCK_CONN(h);
    for (int i = 0; i < 4; i++) snprintf(R.info[i], 260, "%s", (const char *)ri + i * 260);
    RET(OK);
}
EXPORT int RFID_GetLLRPConnectionConfig(void *h, uint8_t *l)
{
    LOCK_CONN(h);
    memset(l, 0, 320); l[0] = R.llrp_client; put32(l, 4, R.llrp_port); putstr(l, 8, R.llrp_host, 260);
    RET(OK);
}
EXPORT int RFID_SetLLRPConnectionConfig(void *h, const uint8_t *l)
{
    LOCK_CONN(h);
    R.llrp_client = l[0]; R.llrp_port = get32(l, 4); snprintf(R.llrp_host, sizeof R.llrp_host, "%s", (const char *)l + 8);
    RET(OK);
}
EXPORT int RFID_InitiateLLRPConnectionFromReader(void *h, void *rsvd)
{
    LOCK_CONN(h);
    if (!R.llrp_client || !R.llrp_host[0]) RET(fail(c, E_RM_CMD, "the reader is not an LLRP client"));
    R.llrp_connected = 1;
    RET(OK);
}
EXPORT int RFID_DisconnectLLRPConnectionFromReader(void *h) { LOCK_CONN(h); R.llrp_connected = 0; RET(OK); }
EXPORT int RFID_SetAntennaMode(void *h, int mode)
{
    LOCK_CONN(h);
    if (mode < 0 || mode > 1) RET(fail(c, E_RANGE, "antenna mode"));
    R.antenna_mode = mode;
    RET(OK);
}
EXPORT int RFID_GetAntennaMode(void *h, int32_t *mode) { LOCK_CONN(h); *mode = R.antenna_mode; RET(OK); }
EXPORT int RFID_EnableReadPoint(void *h, uint16_t a, BOOL on) { LOCK_CONN(h); CHECK_ANT(a); R.ant[a].readpoint = on != 0; RET(OK); }
EXPORT int RFID_GetReadPointStatus(void *h, uint16_t a, BOOL *on) { LOCK_CONN(h); CHECK_ANT(a); *on = R.ant[a].readpoint; RET(OK); }

/* Profiles: named configurations the reader keeps; export takes a file from the caller's side,
   import writes one back there. */
static char *profile_text[8];
static int profile_find(const char *name) { for (int i = 0; i < R.nprofiles; i++) if (!strcmp(R.profiles[i], name)) return i; return -1; }
EXPORT int rfid_GetProfileList(void *h, uint8_t *pl)
{
    LOCK_CONN(h);
    char names[5220] = "";
    for (int i = 0; i < R.nprofiles; i++) { if (i) strcat(names, ":"); strcat(names, R.profiles[i]); }
    memset(pl, 0, 5256);
    put16(pl, 0, (uint16_t)R.nprofiles); putstr(pl, 2, names, 5220); put16(pl, 5222, (uint16_t)R.active_profile);
    RET(OK);
}
EXPORT int RFID_ExportProfileToReader(void *h, const char *name, const char *path, BOOL activate)
{
    LOCK_CONN(h);
    char full[1024]; FILE *f = fopen(path[0] == '/' ? path : ce_stub_path(path, full, sizeof full), "rb");
    if (!f) RET(fail(c, E_RM_CMD, "profile file not found"));
    char *text = calloc(1, 65536); size_t n = fread(text, 1, 65535, f); fclose(f); text[n] = 0;
    int i = profile_find(name);
    if (i < 0) {
        if (R.nprofiles == 8) { free(text); RET(fail(c, E_RM_CMD, "no room for another profile")); }
        i = R.nprofiles++; snprintf(R.profiles[i], 64, "%s", name);
    }
    free(profile_text[i]); profile_text[i] = text;
    if (activate) R.active_profile = i;
    RET(OK);
}
EXPORT int RFID_ImportProfileFromReader(void *h, const char *name, const char *path)
{
    LOCK_CONN(h);
    int i = profile_find(name);
    if (i < 0) RET(fail(c, E_RM_CMD, "no such profile"));
    char full[1024]; FILE *f = fopen(path[0] == '/' ? path : ce_stub_path(path, full, sizeof full), "wb");
    if (!f) RET(fail(c, E_RM_CMD, "cannot write the profile file"));
    const char *text = profile_text[i] ? profile_text[i] : "";
    if (!profile_text[i]) fprintf(f, "profile=%s\nantennas=%d\n", R.profiles[i], R.nant); else fputs(text, f);
    fclose(f);
    RET(OK);
}
EXPORT int RFID_SetActiveProfile(void *h, const char *name)
{
    LOCK_CONN(h);
    int i = profile_find(name);
    if (i < 0) RET(fail(c, E_RM_CMD, "no such profile"));
    R.active_profile = i;
    RET(OK);
}
EXPORT int RFID_DeleteProfile(void *h, const char *name)
{
    LOCK_CONN(h);
    int i = profile_find(name);
    if (i < 0 || i == R.active_profile) RET(fail(c, E_RM_CMD, i < 0 ? "no such profile" : "the active profile cannot be deleted"));
    free(profile_text[i]);
    for (int k = i; k < R.nprofiles - 1; k++) { memcpy(R.profiles[k], R.profiles[k + 1], 64); profile_text[k] = profile_text[k + 1]; }
    profile_text[--R.nprofiles] = NULL;
    if (R.active_profile > i) R.active_profile--;
    RET(OK);
}

/* Updates: each status query moves a running update on by a quarter. */
static int start_update(conn *c, const char *what, const char *file)
{
    if (R.updating) return fail(c, 603, "update in progress");
    if (file) {
        char full[1024]; FILE *f = fopen(file[0] == '/' ? file : ce_stub_path(file, full, sizeof full), "rb");
        if (!f) return fail(c, E_RM_CMD, "update file not found");
        fclose(f);
    }
    R.updating = 1; R.update_pct = 0; snprintf(R.update_info, sizeof R.update_info, "%s update started", what);
    return OK;
}
EXPORT int RFID_UpdateSoftware(void *h, const uint8_t *login)
{
    LOCK_CONN(h);
    if (!login || !login[0]) RET(fail(c, E_PARAM, "update location"));
    RET(start_update(c, "Software", NULL));
}
EXPORT int RFID_UpdateRadioFirmware(void *h, const char *file) { LOCK_CONN(h); RET(start_update(c, "Radio firmware", file)); }
EXPORT int RFID_UpdateRadioConfig(void *h, const char *file) { LOCK_CONN(h); RET(start_update(c, "Radio configuration", file)); }
EXPORT int RFID_GetUpdateStatus(void *h, uint8_t *st)
{
    LOCK_CONN(h);
    if (!R.updating && !R.update_pct) RET(fail(c, E_RM_NO_UPDATE, "no update"));
    if (R.updating) {
        R.update_pct += 25;
        if (R.update_pct >= 100) { R.update_pct = 100; R.updating = 0; snprintf(R.update_info, sizeof R.update_info, "Update complete"); }
        else snprintf(R.update_info, sizeof R.update_info, "Updating");
    }
    memset(st, 0, 296); put32(st, 0, (uint32_t)R.update_pct); putstr(st, 4, R.update_info, 260);
    RET(OK);
}
