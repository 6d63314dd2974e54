/* Stand-in for the device's MSRAPI32.dll: a magnetic stripe card reader.
   Reads: $DEVICE_STUB_DIR/msr_devices.txt (the readers: "DEVICE PORT FRIENDLY NAME" a line, e.g.
   "MSR3000.DLL COM1: Card reader"; without it one reader MSR3000.DLL on COM1:), $DEVICE_STUB_DIR/cards.txt (the cards
   swiped, one a line: "track1|track2|track3", an empty field being an empty track; a line added is a new swipe,
   read once: the count of cards taken is kept across opens, as the settings are, and starts anew with another
   input folder), $DEVICE_STUB_DIR/pin.txt (the PIN the card holder types for MSR_GetPINBlock).
   The 4096-byte settings block is kept as sent; a read formats the selected tracks with its preamble, track
   separator, postamble and terminator. The PIN block is the ISO 9564 format-0 block (PIN field XOR PAN field),
   not encrypted: the stand-in holds no key. */
#include "coredll.h"
#include <stdio.h>
#include <stdlib.h>
#include <string.h>
#include <strings.h>
#include <pthread.h>

enum { MSR_SUCCESS = 0, MSR_ERR_PARAMETER = 0x20000002, MSR_ERR_NOTOPEN = 0x20000003, MSR_ERR_STILLOPEN = 0x20000004,
       MSR_ERR_TIMEOUT = 0x20000009, MSR_ERR_NODATA = 0x20000010, MSR_ERR_OPENFAILURE = 0x20000017,
       NO_DEVICE_FOUND = 0x30000004 };
#define STR 260
#define SETTINGS 4096
/* Offsets in the settings block, as the managed AccessMagStripeSetting packs it (1-byte values, ASCII strings). */
enum { S_BUFFER = 0, S_TERM = 1, S_PRE = 2, S_POST = 13, S_TRACKSEL = 24, S_TRACKSEP = 25, S_LRC = 26 };

typedef struct { WCHAR device[STR], port[STR], friendly[STR], registry[STR]; } MSR_FINDINFO;
typedef struct { WCHAR dll[STR], firmware[STR], api[STR]; } MSR_VERSIONINFO;

typedef struct { int next; } finder;
typedef struct { unsigned char settings[SETTINGS]; char device[STR], port[STR]; } reader;

static pthread_mutex_t lock = PTHREAD_MUTEX_INITIALIZER;
static int open_count;
static unsigned char saved_settings[SETTINGS];
static int settings_init;
static int consumed;                            /* the cards of cards.txt read or flushed so far */
static char cards_path[1024];                   /* the cards.txt they were counted in */

static int device_line(int index, char *dev, char *port, char *friendly)
{
    char path[1024], line[1024];
    FILE *f = fopen(ce_stub_path("msr_devices.txt", path, sizeof path), "r");
    if (!f) {
        if (index) return 0;
        strcpy(dev, "MSR3000.DLL"); strcpy(port, "COM1:"); strcpy(friendly, "Magnetic stripe reader");
        return 1;
    }
    int i = 0, found = 0;
    while (!found && fgets(line, sizeof line, f)) {
        int n = 0;
        line[strcspn(line, "\r\n")] = 0;
        if (sscanf(line, "%259s %259s %n", dev, port, &n) < 2) continue;
        if (i++ == index) { snprintf(friendly, STR, "%s", line + n); found = 1; }
    }
    fclose(f);
    return found;
}

static uint32_t fill_find(finder *fd, MSR_FINDINFO *fi)
{
    char dev[STR], port[STR], friendly[STR];
    if (!device_line(fd->next, dev, port, friendly)) return NO_DEVICE_FOUND;
    fd->next++;
    memset(fi, 0, sizeof *fi);
    ce_utf8_to_wide(dev, fi->device, STR); ce_utf8_to_wide(port, fi->port, STR);
    ce_utf8_to_wide(friendly, fi->friendly, STR);
    ce_utf8_to_wide("Drivers\\BuiltIn\\MSR", fi->registry, STR);
    return MSR_SUCCESS;
}

EXPORT uint32_t MSR_FindFirst(MSR_FINDINFO *fi, HANDLE *h)
{
    finder *fd = calloc(1, sizeof *fd);
    uint32_t rc = fill_find(fd, fi);
    if (rc) { free(fd); return rc; }
    *h = ce_handle_new(0x4D53, fd, free);
    return MSR_SUCCESS;
}

EXPORT uint32_t MSR_FindNext(MSR_FINDINFO *fi, HANDLE h)
{
    finder *fd = ce_handle_get(h, 0x4D53);
    return fd ? fill_find(fd, fi) : MSR_ERR_PARAMETER;
}

EXPORT uint32_t MSR_FindClose(HANDLE h) { return CloseHandle(h) ? MSR_SUCCESS : MSR_ERR_PARAMETER; }

static void reader_close(void *o)
{
    pthread_mutex_lock(&lock);
    open_count--;
    pthread_mutex_unlock(&lock);
    free(o);
}

#define KIND 0x4D52
static reader *get(HANDLE h) { return ce_handle_get(h, KIND); }

EXPORT uint32_t MSR_Open(const char *dll, const char *port, HANDLE *h)
{
    char dev[STR], p[STR], friendly[STR];
    int found = 0;
    for (int i = 0; !found && device_line(i, dev, p, friendly); i++)
        found = !strcasecmp(dev, dll) && !strcasecmp(p, port);
    if (!found) return MSR_ERR_OPENFAILURE;
    pthread_mutex_lock(&lock);
    if (open_count) { pthread_mutex_unlock(&lock); return MSR_ERR_STILLOPEN; }
    if (!settings_init) {                      /* the reader's factory settings: every field '0', no strings */
        memset(saved_settings, 0, SETTINGS);
        saved_settings[S_BUFFER] = saved_settings[S_TERM] = saved_settings[S_TRACKSEL] = saved_settings[S_LRC] = '0';
        for (int i = S_LRC + 1; i <= 28; i++) saved_settings[i] = '0';
        settings_init = 1;
    }
    char path[1024];
    if (strcmp(ce_stub_path("cards.txt", path, sizeof path), cards_path)) { strcpy(cards_path, path); consumed = 0; }
    open_count++;
    pthread_mutex_unlock(&lock);
    reader *r = calloc(1, sizeof *r);
    memcpy(r->settings, saved_settings, SETTINGS);
    snprintf(r->device, STR, "%s", dll); snprintf(r->port, STR, "%s", port);
    *h = ce_handle_new(KIND, r, reader_close);
    return MSR_SUCCESS;
}

EXPORT uint32_t MSR_Close(HANDLE h)
{
    reader *r = get(h);
    if (!r) return MSR_ERR_NOTOPEN;
    pthread_mutex_lock(&lock);
    memcpy(saved_settings, r->settings, SETTINGS);   /* the reader keeps its settings */
    pthread_mutex_unlock(&lock);
    CloseHandle(h);
    return MSR_SUCCESS;
}

EXPORT uint32_t MSR_GetVersion(HANDLE h, MSR_VERSIONINFO *vi)
{
    reader *r = get(h);
    if (!r) return MSR_ERR_NOTOPEN;
    memset(vi, 0, sizeof *vi);
    char dll[STR];
    snprintf(dll, sizeof dll, "%s 1.0", r->device);
    ce_utf8_to_wide(dll, vi->dll, STR);
    ce_utf8_to_wide("MSR stand-in 1.0", vi->firmware, STR);
    ce_utf8_to_wide("1.0", vi->api, STR);
    return MSR_SUCCESS;
}

/* The next card swiped and not yet taken, split into its three tracks; 0 when none is waiting. */
static int next_card(reader *r, char tracks[3][256])
{
    char path[1024], line[1024];
    FILE *f = fopen(ce_stub_path("cards.txt", path, sizeof path), "r");
    int i = 0, found = 0;
    if (!f) return 0;
    while (!found && fgets(line, sizeof line, f))
        if (i++ == consumed) {
            line[strcspn(line, "\r\n")] = 0;
            char *p = line;
            for (int t = 0; t < 3; t++) {
                char *bar = strchr(p, '|');
                size_t n = bar ? (size_t)(bar - p) : strlen(p);
                snprintf(tracks[t], 256, "%.*s", (int)n, p);
                p = bar ? bar + 1 : p + n;
            }
            found = 1;
        }
    fclose(f);
    return found;
}

/* Which tracks the track selection setting lets through. */
static int selected(reader *r, int t)
{
    switch (r->settings[S_TRACKSEL]) {
    case '1': return t == 0;
    case '2': return t == 1;
    case '3': return t == 2;
    case '5': return t != 2;
    case '6': return t != 0;
    case '7': return t != 1;
    default: return 1;
    }
}

EXPORT uint32_t MSR_GetStatus(HANDLE h, uint32_t *s1, uint32_t *s2, uint32_t *s3, uint32_t *d1, uint32_t *d2, uint32_t *d3)
{
    reader *r = get(h);
    char tracks[3][256];
    if (!r) return MSR_ERR_NOTOPEN;
    uint32_t *s[3] = { s1, s2, s3 }, *d[3] = { d1, d2, d3 };
    int card = next_card(r, tracks);
    for (int t = 0; t < 3; t++) {
        *s[t] = card && tracks[t][0];
        *d[t] = *s[t] && selected(r, t);
    }
    return MSR_SUCCESS;
}

EXPORT uint32_t MSR_ReadUnbuffer(HANDLE h, WCHAR *data, uint32_t timeout)
{
    reader *r = get(h);
    char tracks[3][256], out[1024] = "";
    if (!r) return MSR_ERR_NOTOPEN;
    if (!next_card(r, tracks)) return MSR_ERR_NODATA;
    consumed++;
    const unsigned char *st = r->settings;
    char sep = (char)st[S_TRACKSEP];
    size_t n = strlen(strncat(out, (const char *)st + S_PRE, 10));
    int first = 1, any = 0;
    for (int t = 0; t < 3; t++) {
        if (!tracks[t][0] || !selected(r, t)) continue;
        if (!first && sep && n < sizeof out - 1) { out[n++] = sep; out[n] = 0; }
        n += snprintf(out + n, sizeof out - n, "%s", tracks[t]);
        first = 0; any = 1;
    }
    if (!any) return MSR_ERR_NODATA;
    if (st[S_LRC] == '1') {                       /* the longitudinal redundancy check of the data */
        unsigned char lrc = 0;
        for (size_t i = 0; i < n; i++) lrc ^= (unsigned char)out[i];
        out[n++] = (char)lrc; out[n] = 0;
    }
    n += snprintf(out + n, sizeof out - n, "%.10s", (const char *)st + S_POST);
    const char *term = st[S_TERM] == '1' ? "\r" : st[S_TERM] == '2' ? "\n" : st[S_TERM] == '3' ? "\r\n" : "";
    snprintf(out + n, sizeof out - n, "%s", term);
    ce_utf8_to_wide(out, data, 1024);
    return MSR_SUCCESS;
}

EXPORT uint32_t MSR_Flush(HANDLE h)
{
    reader *r = get(h);
    char tracks[3][256];
    if (!r) return MSR_ERR_NOTOPEN;
    while (next_card(r, tracks)) consumed++;   /* cards swiped but not read are dropped */
    return MSR_SUCCESS;
}

EXPORT uint32_t MSR_GetSetting(HANDLE h, unsigned char *settings)
{
    reader *r = get(h);
    if (!r) return MSR_ERR_NOTOPEN;
    memcpy(settings, r->settings, SETTINGS);
    return MSR_SUCCESS;
}

EXPORT uint32_t MSR_SendSetting(HANDLE h, const unsigned char *settings)
{
    reader *r = get(h);
    if (!r) return MSR_ERR_NOTOPEN;
    memcpy(r->settings, settings, SETTINGS);
    return MSR_SUCCESS;
}

static int hexval(char c) { return c >= '0' && c <= '9' ? c - '0' : c >= 'A' && c <= 'F' ? c - 'A' + 10 : 0; }

EXPORT uint32_t MSR_GetPINBlock(HANDLE h, const char *pan, unsigned char format, uint16_t wait, unsigned char *out)
{
    reader *r = get(h);
    char path[1024], pin[32] = "", pinfield[17], panfield[17] = "0000";
    if (!r) return MSR_ERR_NOTOPEN;
    FILE *f = fopen(ce_stub_path("pin.txt", path, sizeof path), "r");
    if (!f || !fgets(pin, sizeof pin, f)) { if (f) fclose(f); return MSR_ERR_TIMEOUT; }
    fclose(f);
    pin[strcspn(pin, "\r\n")] = 0;
    size_t pl = strlen(pin), panl = pan ? strlen(pan) : 0;
    if (pl < 4 || pl > 12 || panl < 13) return MSR_ERR_PARAMETER;
    snprintf(pinfield, sizeof pinfield, "0%X%sFFFFFFFFFFFFFF", (unsigned)pl, pin);
    memcpy(panfield + 4, pan + panl - 13, 12);        /* the 12 rightmost PAN digits but the check digit */
    panfield[16] = 0;
    for (int i = 0; i < 8; i++)
        out[i] = (unsigned char)(((hexval(pinfield[2 * i]) << 4) | hexval(pinfield[2 * i + 1])) ^
                                 ((hexval(panfield[2 * i]) << 4) | hexval(panfield[2 * i + 1])));
    return MSR_SUCCESS;
}
