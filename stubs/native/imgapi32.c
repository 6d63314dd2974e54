/* Stand-in for ImgApi32.dll, the imager driver API (libimgapi32.so), used by Symbol.Imaging and Symbol.Imaging2.
   Imagers are found, opened, locked and started; every capability is kept as state per open handle (set values
   read back, enumerations, arrays, ranges, defaults, read-only values); IMAGE_GetImage encodes the scene in front
   of the imager and snapshots the caps in effect for IMAGE_GetCapImgAcqValue.
   Reads, at the time of the call, from $DEVICE_STUB_DIR:
   - imagers.txt: one imager per line, "name|friendly name|registry base path", e.g.
     "IMG1:|Image Capture Device|\Drivers\BuiltIn\Imager" (no file: no imagers).
   - image.ppm: the scene, a plain-text PPM: "P3 width height maxval" then "r g b" per pixel, row by row from the
     top ('#' starts a comment).
   The image is scaled to the resolution cap (10011, default 160x120), cropped (40003-40006, in pixels of that
   resolution; width/height 0 = to the edge), flipped (40008/40009), rotated clockwise (40010: 0/90/180/270),
   made negative (40011), and encoded as cap 40000 says:
   BMP (2, 24-bit), DIB (99, the BMP without its file header) or TIFF (0, uncompressed RGB).
   Stand-in values: the sensor is 640x480, versions (20000-20004) are fixed numbers, there is no focus control
   (30000 is not supported). */
#include "coredll.h"
#include <pthread.h>
#include <stdio.h>
#include <stdlib.h>
#include <string.h>
#include <ctype.h>

BOOL CloseHandle(HANDLE h); /* libcoredll */

#define OK 0
#define E_IMG_INVALIDHANDLE 0xA0000003
#define E_IMG_INVALIDDEVICE 0xA0000004
#define E_IMG_NOIMAGE 0xA0000008
#define E_IMG_NOMOREITEMS 0xA0000009
#define E_IMG_BUFFERSIZEIN 0xA000000B
#define E_IMG_STRUCTSIZE 0xA000000D
#define E_IMG_BUFFERTOSMALL 0xA000000F
#define E_IMG_LOCKFAILED 0xA0000010
#define E_IMG_NOTACQUIRING 0xA0000011
#define E_IMG_CAPNOTSUPPORTED 0xA000001B
#define E_IMG_CAPINVALIDVALUE 0xA000001C
#define E_IMG_CAPINVALIDCONTAINER 0xA000001E
#define E_IMG_CAPREADONLY 0xA000001F
#define E_IMG_BADIMAGEFORMAT 0xA0000027

enum { T_DWORD = 5, T_BOOL = 6 };
enum { C_ARRAY = 3, C_ENUM = 4, C_ONE = 5, C_RANGE = 6 };
#define KIND_IMAGER 0x494D4731
#define KIND_FIND 0x494D4746

/* ---------- capability table ---------- */
typedef struct { int id, type, container, dflt, readonly, min, max, step; int items[8]; int nitems; const char *name; } capdef;
#define E(...) { __VA_ARGS__ }, sizeof((int[]){ __VA_ARGS__ }) / sizeof(int)
static const capdef caps[] = {
    { 10000, T_DWORD, C_ARRAY, 0, 1, 0, 0, 0, {0}, 0, "Supported caps" },
    { 10001, T_DWORD, C_ENUM, 3, 0, 0, 0, 0, E(0, 1, 3), "Power mode" },
    { 10002, T_DWORD, C_ONE, 640, 1, 0, 0, 0, {0}, 0, "X native resolution" },
    { 10003, T_DWORD, C_ONE, 480, 1, 0, 0, 0, {0}, 0, "Y native resolution" },
    { 10004, T_DWORD, C_ENUM, 8, 1, 0, 0, 0, E(8), "Color format" },
    { 10005, T_DWORD, C_ENUM, 0, 0, 0, 0, 0, E(0, 1), "Bit order" },
    { 10006, T_DWORD, C_ENUM, 0, 0, 0, 0, 0, E(0), "Plane or chunky" },
    { 10007, T_DWORD, C_ENUM, 3, 0, 0, 0, 0, E(3, 4), "Light source" },
    { 10008, T_DWORD, C_RANGE, 5000, 0, 0, 30000, 1, {0}, 0, "Get image timeout" },
    { 10011, T_DWORD, C_ENUM, 5, 0, 0, 0, 0, E(3, 6, 5, 8), "Resolution" },
    { 20000, T_DWORD, C_ONE, 0x00010002, 1, 0, 0, 0, {0}, 0, "API version" },
    { 20001, T_DWORD, C_ONE, 0x00020001, 1, 0, 0, 0, {0}, 0, "MDD version" },
    { 20002, T_DWORD, C_ONE, 0x00030000, 1, 0, 0, 0, {0}, 0, "PDD version" },
    { 20003, T_DWORD, C_ONE, 0x00040005, 1, 0, 0, 0, {0}, 0, "Hardware version" },
    { 20004, T_DWORD, C_ONE, 0x00060002, 1, 0, 0, 0, {0}, 0, "JPEG library version" },
    { 30001, T_BOOL, C_ENUM, 1, 0, 0, 0, 0, E(0, 1), "Auto exposure" },
    { 30002, T_DWORD, C_RANGE, 50, 0, 0, 100, 1, {0}, 0, "Brightness" },
    { 30003, T_DWORD, C_RANGE, 100, 0, 1, 1000, 1, {0}, 0, "Exposure time" },
    { 30004, T_DWORD, C_RANGE, 16, 0, 0, 255, 1, {0}, 0, "Analog gain" },
    { 30005, T_DWORD, C_RANGE, 16, 0, 0, 255, 1, {0}, 0, "Digital gain" },
    { 30006, T_BOOL, C_ENUM, 0, 0, 0, 0, 0, E(0, 1), "Lamp state" },
    { 30007, T_DWORD, C_ENUM, 0, 0, 0, 0, 0, E(0, 1, 2), "Aiming" },
    { 30008, T_DWORD, C_RANGE, 0, 0, 0, 100, 1, {0}, 0, "AE settle" },
    { 30009, T_DWORD, C_RANGE, 0, 0, 0, 10, 1, {0}, 0, "AE frame skip" },
    { 40000, T_DWORD, C_ENUM, 2, 0, 0, 0, 0, E(0, 2, 99), "File format" },
    { 40001, T_DWORD, C_RANGE, 90, 0, 0, 100, 1, {0}, 0, "JPEG quality" },
    { 40002, T_DWORD, C_RANGE, 0, 0, 0, 1000000, 1, {0}, 0, "JPEG size" },
    { 40003, T_DWORD, C_RANGE, 0, 0, 0, 640, 1, {0}, 0, "Crop X" },
    { 40004, T_DWORD, C_RANGE, 0, 0, 0, 480, 1, {0}, 0, "Crop Y" },
    { 40005, T_DWORD, C_RANGE, 0, 0, 0, 640, 1, {0}, 0, "Crop width" },
    { 40006, T_DWORD, C_RANGE, 0, 0, 0, 480, 1, {0}, 0, "Crop height" },
    { 40007, T_BOOL, C_ENUM, 0, 0, 0, 0, 0, E(0, 1), "Match viewfinder crop" },
    { 40008, T_BOOL, C_ENUM, 0, 0, 0, 0, 0, E(0, 1), "Flip horizontal" },
    { 40009, T_BOOL, C_ENUM, 0, 0, 0, 0, 0, E(0, 1), "Flip vertical" },
    { 40010, T_DWORD, C_RANGE, 0, 0, 0, 270, 90, {0}, 0, "Rotate" },
    { 40011, T_BOOL, C_ENUM, 0, 0, 0, 0, 0, E(0, 1), "Negative" },
    { 50000, T_DWORD, C_RANGE, 0, 0, 0, 640, 1, {0}, 0, "Viewfinder crop X" },
    { 50001, T_DWORD, C_RANGE, 0, 0, 0, 480, 1, {0}, 0, "Viewfinder crop Y" },
    { 50002, T_DWORD, C_RANGE, 0, 0, 0, 640, 1, {0}, 0, "Viewfinder crop width" },
    { 50003, T_DWORD, C_RANGE, 0, 0, 0, 480, 1, {0}, 0, "Viewfinder crop height" },
    { 50004, T_DWORD, C_ENUM, 0, 0, 0, 0, 0, E(0, 1, 2, 3), "Viewfinder crop style" },
    { 50005, T_BOOL, C_ENUM, 1, 0, 0, 0, 0, E(0, 1), "Viewfinder fixed aspect ratio" },
    { 50006, T_DWORD, C_RANGE, 15, 0, 1, 30, 1, {0}, 0, "Viewfinder frame rate" },
    { 50007, T_DWORD, C_ONE, 0, 0, 0, 0, 0, {0}, 0, "Viewfinder window" },
    { 50008, T_DWORD, C_RANGE, 0, 0, 0, 4096, 1, {0}, 0, "Viewfinder window X" },
    { 50009, T_DWORD, C_RANGE, 0, 0, 0, 4096, 1, {0}, 0, "Viewfinder window Y" },
    { 50010, T_DWORD, C_RANGE, 0, 0, 0, 4096, 1, {0}, 0, "Viewfinder window width" },
    { 50011, T_DWORD, C_RANGE, 0, 0, 0, 4096, 1, {0}, 0, "Viewfinder window height" },
};
#define NCAPS (int)(sizeof caps / sizeof caps[0])

static int cap_index(int id)
{
    for (int i = 0; i < NCAPS; i++) if (caps[i].id == id) return i;
    return -1;
}

/* ---------- imagers ---------- */
typedef struct { char name[16], friendly[260], regpath[260]; } devinfo;
typedef struct imager {
    char name[16];
    int acquiring, viewfinder, acquired;
    int cur[NCAPS], acq[NCAPS];
    unsigned char *image; size_t image_size;
} imager;
typedef struct { int next; } finder;

static pthread_mutex_t lock = PTHREAD_MUTEX_INITIALIZER;
static char lock_owner[16];          /* imager name locked ... */
static imager *lock_holder;          /* ... and by which open handle */

static int read_devices(devinfo *out, int max)
{
    char path[1024], line[1024];
    FILE *f = fopen(ce_stub_path("imagers.txt", path, sizeof path), "r");
    int n = 0;
    if (!f) return 0;
    while (n < max && fgets(line, sizeof line, f)) {
        line[strcspn(line, "\r\n")] = 0;
        if (!line[0]) continue;
        char *a = line, *b = strchr(a, '|'), *c = b ? strchr(b + 1, '|') : NULL;
        if (b) *b++ = 0;
        if (c) *c++ = 0;
        memset(&out[n], 0, sizeof out[n]);
        snprintf(out[n].name, sizeof out[n].name, "%.15s", a);
        snprintf(out[n].friendly, sizeof out[n].friendly, "%.259s", b ? b : "");
        snprintf(out[n].regpath, sizeof out[n].regpath, "%.259s", c ? c : "");
        n++;
    }
    fclose(f);
    return n;
}

/* IMAGE_FINDINFO: {dwAllocated, dwUsed}, device name[6], friendly name[260], registry path[260]; 1060 bytes with
   UTF-16 characters (CharSet.Unicode), 536 with 1-byte characters. */
static void put_str(unsigned char *p, int wide, const char *s, int chars)
{
    if (wide) ce_utf8_to_wide(s, (WCHAR *)p, chars);
    else { strncpy((char *)p, s, chars - 1); p[chars - 1] = 0; }
}

static DWORD fill_findinfo(unsigned char *fi, const devinfo *d)
{
    DWORD alloc = *(DWORD *)fi;
    int wide = alloc >= 1060, cw = wide ? 2 : 1;
    if (alloc < 8 + 526u * cw) return E_IMG_STRUCTSIZE;
    memset(fi + 8, 0, 526 * cw);
    put_str(fi + 8, wide, d->name, 6);
    put_str(fi + 8 + 6 * cw, wide, d->friendly, 260);
    put_str(fi + 8 + 266 * cw, wide, d->regpath, 260);
    ((DWORD *)fi)[1] = 8 + 526 * cw;
    return OK;
}

static void finder_free(void *o) { free(o); }

EXPORT DWORD IMAGE_FindFirst(unsigned char *fi, HANDLE *hFind)
{
    devinfo d[16];
    if (!fi || !hFind) return 0xA0000001;
    if (read_devices(d, 16) == 0) return E_IMG_NOMOREITEMS;
    DWORD r = fill_findinfo(fi, &d[0]);
    if (r) return r;
    finder *f = calloc(1, sizeof *f);
    f->next = 1;
    *hFind = ce_handle_new(KIND_FIND, f, finder_free);
    return OK;
}

EXPORT DWORD IMAGE_FindNext(unsigned char *fi, HANDLE hFind)
{
    devinfo d[16];
    finder *f = ce_handle_get(hFind, KIND_FIND);
    if (!f) return E_IMG_INVALIDHANDLE;
    if (f->next >= read_devices(d, 16)) return E_IMG_NOMOREITEMS;
    DWORD r = fill_findinfo(fi, &d[f->next]);
    if (!r) f->next++;
    return r;
}

EXPORT DWORD IMAGE_FindClose(HANDLE hFind)
{
    if (!ce_handle_get(hFind, KIND_FIND)) return E_IMG_INVALIDHANDLE;
    CloseHandle(hFind);
    return OK;
}

static void imager_free(void *o)
{
    imager *im = o;
    pthread_mutex_lock(&lock);
    if (lock_holder == im) { lock_holder = NULL; lock_owner[0] = 0; }
    pthread_mutex_unlock(&lock);
    free(im->image);
    free(im);
}

EXPORT DWORD IMAGE_Open(const char *name, HANDLE *h)
{
    devinfo d[16];
    int n = read_devices(d, 16), i;
    if (!name || !h) return 0xA0000001;
    for (i = 0; i < n && strcmp(d[i].name, name); i++) ;
    if (i == n) return E_IMG_INVALIDDEVICE;
    imager *im = calloc(1, sizeof *im);
    snprintf(im->name, sizeof im->name, "%s", name);
    for (int c = 0; c < NCAPS; c++) im->cur[c] = caps[c].dflt;
    *h = ce_handle_new(KIND_IMAGER, im, imager_free);
    return OK;
}

/* Looks up an open imager; a call through another handle while the imager is locked fails. */
static DWORD get(HANDLE h, imager **out)
{
    imager *im = ce_handle_get(h, KIND_IMAGER);
    if (!im) return E_IMG_INVALIDHANDLE;
    if (lock_holder && lock_holder != im && !strcmp(lock_owner, im->name)) return E_IMG_LOCKFAILED;
    *out = im;
    return OK;
}

#define WITH_IMAGER(h, im) imager *im; DWORD _r; pthread_mutex_lock(&lock); \
    if ((_r = get(h, &im)) != OK) { pthread_mutex_unlock(&lock); return _r; }
#define DONE(r) do { DWORD _v = (r); pthread_mutex_unlock(&lock); return _v; } while (0)

EXPORT DWORD IMAGE_Close(HANDLE h)
{
    if (!ce_handle_get(h, KIND_IMAGER)) return E_IMG_INVALIDHANDLE;
    CloseHandle(h);
    return OK;
}

EXPORT DWORD IMAGE_StartAcquisition(HANDLE h) { WITH_IMAGER(h, im); im->acquiring = 1; DONE(OK); }
EXPORT DWORD IMAGE_StopAcquisition(HANDLE h) { WITH_IMAGER(h, im); im->acquiring = 0; DONE(OK); }
EXPORT DWORD IMAGE_StartViewfinder(HANDLE h) { WITH_IMAGER(h, im); im->viewfinder = 1; DONE(OK); }
EXPORT DWORD IMAGE_StopViewfinder(HANDLE h) { WITH_IMAGER(h, im); im->viewfinder = 0; DONE(OK); }

EXPORT DWORD IMAGE_LockImager(HANDLE h)
{
    WITH_IMAGER(h, im);
    lock_holder = im;
    snprintf(lock_owner, sizeof lock_owner, "%s", im->name);
    DONE(OK);
}

EXPORT DWORD IMAGE_UnLockImager(HANDLE h)
{
    WITH_IMAGER(h, im);
    if (lock_holder != im) DONE(E_IMG_LOCKFAILED);
    lock_holder = NULL;
    lock_owner[0] = 0;
    DONE(OK);
}

/* ---------- capabilities ---------- */
static int supported_ids(int *out)
{
    int n = 0;
    for (int i = 1; i < NCAPS; i++) out[n++] = caps[i].id;
    return n;
}

static int container_size(const capdef *c)
{
    switch (c->container) {
    case C_ARRAY: return (NCAPS - 1) * 4;
    case C_ENUM: return c->nitems * 4;
    case C_RANGE: return 12;
    default: return 4;
    }
}

/* CAPINFO: {dwAllocated, dwUsed}, dwCapId, bSupported, dwDataTypeId, dwDataSize, dwContainerId, dwContainerSize,
   dwNumItems, then the name: 64 UTF-16 characters when dwAllocated is 164 (CharSet.Unicode), else 1-byte
   characters up to dwAllocated. */
EXPORT DWORD IMAGE_GetCapInfo(HANDLE h, int id, DWORD *ci)
{
    WITH_IMAGER(h, im);
    DWORD alloc = ci[0];
    if (alloc < 36) DONE(E_IMG_STRUCTSIZE);
    int i = cap_index(id);
    memset(ci + 2, 0, alloc - 8);
    ci[1] = 36;
    ci[2] = (DWORD)id;
    if (i < 0) DONE(E_IMG_CAPNOTSUPPORTED);
    const capdef *c = &caps[i];
    ci[3] = 1;
    ci[4] = c->type;
    ci[5] = 4;
    ci[6] = c->container;
    ci[7] = container_size(c);
    ci[8] = c->container == C_ARRAY ? NCAPS - 1 : c->container == C_ENUM ? c->nitems : 1;
    if (alloc > 36) {
        int wide = alloc == 164, chars = wide ? 64 : (int)alloc - 36;
        put_str((unsigned char *)(ci + 9), wide, c->name, chars);
        ci[1] = alloc;
    }
    DONE(OK);
}

static DWORD cap_list(HANDLE h, int id, int *n, int bytes, int *buf, int container)
{
    WITH_IMAGER(h, im);
    int i = cap_index(id), items[NCAPS], count;
    if (i < 0) DONE(E_IMG_CAPNOTSUPPORTED);
    if (caps[i].container != container) DONE(E_IMG_CAPINVALIDCONTAINER);
    if (container == C_ARRAY) count = supported_ids(items);
    else { count = caps[i].nitems; memcpy(items, caps[i].items, count * sizeof(int)); }
    *n = count;
    if (bytes < count * 4) DONE(E_IMG_BUFFERTOSMALL);
    memcpy(buf, items, count * sizeof(int));
    DONE(OK);
}

EXPORT DWORD IMAGE_GetCapEnum(HANDLE h, int id, int *n, int bytes, int *buf) { return cap_list(h, id, n, bytes, buf, C_ENUM); }
EXPORT DWORD IMAGE_GetCapArray(HANDLE h, int id, int *n, int bytes, int *buf) { return cap_list(h, id, n, bytes, buf, C_ARRAY); }

EXPORT DWORD IMAGE_GetCapRange(HANDLE h, int id, int *min, int *max, int *step)
{
    WITH_IMAGER(h, im);
    int i = cap_index(id);
    if (i < 0) DONE(E_IMG_CAPNOTSUPPORTED);
    if (caps[i].container != C_RANGE) DONE(E_IMG_CAPINVALIDCONTAINER);
    *min = caps[i].min; *max = caps[i].max; *step = caps[i].step;
    DONE(OK);
}

/* which: 0 = current, 1 = default, 2 = in effect for the last image */
static DWORD cap_value(HANDLE h, int id, DWORD size, int *value, int which)
{
    WITH_IMAGER(h, im);
    int i = cap_index(id);
    if (i < 0 || caps[i].container == C_ARRAY) DONE(E_IMG_CAPNOTSUPPORTED);
    if (size != 4) DONE(E_IMG_BUFFERSIZEIN);
    if (which == 2 && !im->acquired) DONE(E_IMG_NOIMAGE);
    *value = which == 0 ? im->cur[i] : which == 1 ? caps[i].dflt : im->acq[i];
    DONE(OK);
}

EXPORT DWORD IMAGE_GetCapCurrValue(HANDLE h, int id, DWORD size, int *v) { return cap_value(h, id, size, v, 0); }
EXPORT DWORD IMAGE_GetCapDfltValue(HANDLE h, int id, DWORD size, int *v) { return cap_value(h, id, size, v, 1); }
EXPORT DWORD IMAGE_GetCapImgAcqValue(HANDLE h, int id, DWORD size, int *v) { return cap_value(h, id, size, v, 2); }

EXPORT DWORD IMAGE_SetCapCurrValue(HANDLE h, int id, DWORD size, const int *value)
{
    WITH_IMAGER(h, im);
    int i = cap_index(id), v = *value, ok = 0;
    if (i < 0) DONE(E_IMG_CAPNOTSUPPORTED);
    const capdef *c = &caps[i];
    if (c->readonly) DONE(E_IMG_CAPREADONLY);
    if (size != 4) DONE(E_IMG_BUFFERSIZEIN);
    if (c->container == C_ENUM) { for (int k = 0; k < c->nitems; k++) ok |= c->items[k] == v; }
    else if (c->container == C_RANGE) ok = v >= c->min && v <= c->max && (v - c->min) % c->step == 0;
    else ok = 1;
    if (!ok) DONE(E_IMG_CAPINVALIDVALUE);
    im->cur[i] = v;
    DONE(OK);
}

/* ---------- the image ---------- */
typedef struct { int w, h; unsigned char *px; } picture; /* RGB, rows from the top */

static int next_num(FILE *f, int *out)
{
    int ch;
    for (;;) {
        ch = fgetc(f);
        if (ch == '#') { while (ch != '\n' && ch != EOF) ch = fgetc(f); }
        if (ch == EOF) return 0;
        if (!isspace(ch)) break;
    }
    ungetc(ch, f);
    return fscanf(f, "%d", out) == 1;
}

static DWORD read_scene(picture *p)
{
    char path[1024], magic[3] = { 0 };
    int maxv, v;
    FILE *f = fopen(ce_stub_path("image.ppm", path, sizeof path), "r");
    if (!f) return E_IMG_NOIMAGE;
    if (fread(magic, 1, 2, f) != 2 || strcmp(magic, "P3") || !next_num(f, &p->w) || !next_num(f, &p->h) || !next_num(f, &maxv)
        || p->w <= 0 || p->h <= 0 || maxv <= 0 || p->w > 4096 || p->h > 4096) { fclose(f); return E_IMG_BADIMAGEFORMAT; }
    p->px = malloc((size_t)p->w * p->h * 3);
    for (int i = 0; i < p->w * p->h * 3; i++) {
        if (!next_num(f, &v)) { fclose(f); free(p->px); return E_IMG_BADIMAGEFORMAT; }
        p->px[i] = (unsigned char)(v * 255 / maxv);
    }
    fclose(f);
    return OK;
}

static int capv(imager *im, int id) { return im->cur[cap_index(id)]; }

static void resolution_size(int r, int *w, int *h)
{
    static const int sizes[][2] = { {1024,768},{800,600},{752,480},{640,480},{1280,1024},{160,120},{320,240},{160,120},{80,60},
        {352,288},{176,144},{88,72},{44,36},{128,96},{1280,960},{1600,1200},{2048,1536},{2240,1680},{2560,1920},{3032,2008} };
    *w = sizes[r][0]; *h = sizes[r][1];
}

/* Output pixel (x, y) of a picture of size w x h is taken from source pixel src(x, y). */
static picture transform(const picture *s, int w, int h, int (*fx)(int, int, int, int, const void *), const void *arg)
{
    picture d = { w, h, malloc((size_t)w * h * 3) };
    for (int y = 0; y < h; y++)
        for (int x = 0; x < w; x++) {
            int sx, sy, k = fx(x, y, w, h, arg);
            sx = k & 0xFFFF; sy = k >> 16;
            memcpy(d.px + ((size_t)y * w + x) * 3, s->px + ((size_t)sy * s->w + sx) * 3, 3);
        }
    return d;
}

typedef struct { int a, b, c, d; } quad;
static int map_scale(int x, int y, int w, int h, const void *a) { const quad *q = a; return (x * q->a / w) | ((y * q->b / h) << 16); }
static int map_crop(int x, int y, int w, int h, const void *a) { const quad *q = a; return (x + q->a) | ((y + q->b) << 16); }
static int map_flip(int x, int y, int w, int h, const void *a)
{
    const quad *q = a;
    return (q->a ? w - 1 - x : x) | ((q->b ? h - 1 - y : y) << 16);
}
/* Clockwise by 90 * q->a degrees; w, h are the output size. */
static int map_rotate(int x, int y, int w, int h, const void *a)
{
    const quad *q = a;
    switch (q->a) {
    case 1: return y | ((w - 1 - x) << 16);
    case 2: return (w - 1 - x) | ((h - 1 - y) << 16);
    default: return (h - 1 - y) | (x << 16);
    }
}

static void replace(picture *p, picture n) { free(p->px); *p = n; }

static void put16(unsigned char *p, int v) { p[0] = v; p[1] = v >> 8; }
static void put32(unsigned char *p, unsigned v) { p[0] = v; p[1] = v >> 8; p[2] = v >> 16; p[3] = v >> 24; }

static unsigned char *encode_bmp(const picture *p, int header, size_t *size)
{
    int stride = (p->w * 3 + 3) & ~3, off = header ? 14 : 0;
    *size = off + 40 + (size_t)stride * p->h;
    unsigned char *b = calloc(1, *size), *ih = b + off;
    if (header) { b[0] = 'B'; b[1] = 'M'; put32(b + 2, (unsigned)*size); put32(b + 10, 54); }
    put32(ih, 40); put32(ih + 4, p->w); put32(ih + 8, p->h); put16(ih + 12, 1); put16(ih + 14, 24);
    put32(ih + 20, (unsigned)stride * p->h); put32(ih + 24, 2835); put32(ih + 28, 2835);
    for (int y = 0; y < p->h; y++)
        for (int x = 0; x < p->w; x++) {
            const unsigned char *s = p->px + ((size_t)y * p->w + x) * 3;
            unsigned char *d = ih + 40 + (size_t)(p->h - 1 - y) * stride + x * 3;
            d[0] = s[2]; d[1] = s[1]; d[2] = s[0];
        }
    return b;
}

static unsigned char *encode_tiff(const picture *p, size_t *size)
{
    enum { NTAGS = 10 };
    size_t data = (size_t)p->w * p->h * 3;
    int ifd = 8, extra = ifd + 2 + NTAGS * 12 + 4; /* bits-per-sample values follow the IFD */
    *size = extra + 6 + data;
    unsigned char *b = calloc(1, *size), *t = b + ifd + 2;
    static const int tags[NTAGS][3] = { {256,4,0},{257,4,0},{258,3,3},{259,3,1},{262,3,2},{273,4,0},{277,3,3},{278,4,0},{279,4,0},{284,3,1} };
    b[0] = 'I'; b[1] = 'I'; put16(b + 2, 42); put32(b + 4, ifd); put16(b + ifd, NTAGS);
    for (int i = 0; i < NTAGS; i++, t += 12) {
        unsigned v = tags[i][2];
        switch (tags[i][0]) {
        case 256: v = p->w; break;
        case 257: case 278: v = p->h; break;
        case 258: v = extra; break;
        case 273: v = extra + 6; break;
        case 279: v = (unsigned)data; break;
        }
        put16(t, tags[i][0]); put16(t + 2, tags[i][1]); put32(t + 4, tags[i][0] == 258 ? 3 : 1);
        if (tags[i][1] == 3 && tags[i][0] != 258) put16(t + 8, v); else put32(t + 8, v);
    }
    put16(b + extra, 8); put16(b + extra + 2, 8); put16(b + extra + 4, 8);
    memcpy(b + extra + 6, p->px, data);
    return b;
}

EXPORT DWORD IMAGE_GetImage(HANDLE h, int *size, void **buf)
{
    WITH_IMAGER(h, im);
    picture p;
    int w, hh;
    DWORD r;
    quad q;
    if (!im->acquiring) DONE(E_IMG_NOTACQUIRING);
    if ((r = read_scene(&p)) != OK) DONE(r);
    resolution_size(capv(im, 10011), &w, &hh);
    q = (quad){ p.w, p.h };
    replace(&p, transform(&p, w, hh, map_scale, &q));
    q = (quad){ capv(im, 40003), capv(im, 40004), capv(im, 40005), capv(im, 40006) };
    if (q.a >= w) q.a = w - 1;
    if (q.b >= hh) q.b = hh - 1;
    if (!q.c || q.a + q.c > w) q.c = w - q.a;
    if (!q.d || q.b + q.d > hh) q.d = hh - q.b;
    replace(&p, transform(&p, q.c, q.d, map_crop, &q));
    q = (quad){ capv(im, 40008), capv(im, 40009) };
    replace(&p, transform(&p, p.w, p.h, map_flip, &q));
    q = (quad){ capv(im, 40010) / 90 };
    if (q.a) replace(&p, transform(&p, q.a == 2 ? p.w : p.h, q.a == 2 ? p.h : p.w, map_rotate, &q));
    for (size_t i = 0; i < (size_t)p.w * p.h; i++) {
        unsigned char *px = p.px + i * 3;
        if (capv(im, 40011)) { px[0] = 255 - px[0]; px[1] = 255 - px[1]; px[2] = 255 - px[2]; }
    }
    free(im->image);
    switch (capv(im, 40000)) {
    case 0: im->image = encode_tiff(&p, &im->image_size); break;
    case 99: im->image = encode_bmp(&p, 0, &im->image_size); break;
    default: im->image = encode_bmp(&p, 1, &im->image_size); break;
    }
    free(p.px);
    memcpy(im->acq, im->cur, sizeof im->acq);
    im->acquired = 1;
    *size = (int)im->image_size;
    *buf = im->image;
    DONE(OK);
}
