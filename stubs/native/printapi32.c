/* Stand-in for the device's PrintAPI32.dll (the printer driver API of Symbol.Printing, 020): the 20 functions the
   code calls. The printer prints by recording each document, page and drawing command as lines of text.
   Reads, at the time of each call:
   - the registry (registry.txt, see coredll.c): the printers are the subkeys of HKLM\Drivers\BuiltIn\SymPrint;
     under a printer's key, DWORD values named as the GetDeviceCaps indices (HORZRES, VERTRES, HORZSIZE, VERTSIZE,
     TEXTCAPS, LINECAPS, POLYGONALCAPS, CURVECAPS, RASTERCAPS, ...; missing = 0) and CAPIVersion, PDDVersion,
     MDDVersion, TLDVersion; its Fonts subkey: one subkey per font (Height, Width, FaceName, Weight, Italic,
     Underline, StrikeOut, Family) and the unnamed value naming the default font (else the first font is it);
   - the bitmap files given to Print_LoadImage (BMP, 1/4/8/24/32 bits a pixel; dark pixels print).
   Writes: $DEVICE_STUB_DIR/printout.txt, appended: STARTDOC <printer>, PAGE n, TEXT/POLYLINE/BARCODE/BITMAP lines
   (a bitmap is followed by one line a row, '#' = ink, '.' = blank, rows in memory order), ENDPAGE n, ENDDOC or
   ABORTDOC. Strings arrive as UTF-16 (the imports use CharSet.Unicode). */
#include "coredll.h"
#include <stdarg.h>
#include <stdio.h>
#include <stdlib.h>
#include <string.h>

/* from libcoredll (coredll.c, coredll_gdi.c) */
long RegOpenKeyEx(HANDLE h, const void *sub, DWORD opt, DWORD sam, HANDLE *out);
long RegEnumKeyEx(HANDLE h, DWORD index, WCHAR *name, DWORD *cch, DWORD *res, WCHAR *cls, DWORD *ccls, void *ft);
long RegCloseKey(HANDLE h);
HANDLE CreateFontIndirect(const void *lf);
HANDLE ce_gdi_dc_new(void *user);
void *ce_gdi_dc_user(HANDLE dc);
BOOL DeleteDC(HANDLE dc);
HANDLE ce_gdi_selected(HANDLE dc, int type);
const uint8_t *ce_gdi_logfont(HANDLE font);
int ce_gdi_pen_width(HANDLE pen);
HANDLE ce_gdi_bitmap_new(int w, int h, uint8_t **bits);
const uint8_t *ce_gdi_bitmap_bits(HANDLE bmp, int *w, int *h, int *stride);

/* ErrorCodes of the driver */
#define E_NOT_SUPPORTED 3
#define E_PRINTER_NOT_READY 7
#define E_INVALID_HANDLE 8
#define E_INVALID_PARAMETER 9
#define E_CREATEDC_FAILED 13
#define E_REG_NO_MORE_ITEMS 94
#define E_OPENFILE_FAILED 103
#define E_READFILE_FAILED 104

#define PRINTERS "Drivers\\BuiltIn\\SymPrint"
#define KIND_FIND 0x50524E46
#define MAX_PRINTERS 32

static __thread int last_error;
static int fail(int e) { last_error = e; return 0; }

typedef struct { char name[128]; int in_doc, page; } printer_dc;
typedef struct { int count, next; char names[MAX_PRINTERS][128]; } find_state;

static void printout(const char *fmt, ...)
{
    char path[1024];
    FILE *f = fopen(ce_stub_path("printout.txt", path, sizeof path), "a");
    if (!f) return;
    va_list ap;
    va_start(ap, fmt);
    vfprintf(f, fmt, ap);
    va_end(ap);
    fclose(f);
}

static void wide_arg(const WCHAR *s, int nchars, char *out, size_t size)
{
    WCHAR w[1024];
    int n = 0;
    if (s) while ((nchars < 0 || n < nchars) && s[n] && n < 1023) { w[n] = s[n]; n++; }
    w[n] = 0;
    ce_wide_to_utf8(w, out, size);
}

static void key_of(const char *printer, const char *sub, char *out, size_t size)
{
    snprintf(out, size, "HKLM\\" PRINTERS "\\%s%s%s", printer, sub ? "\\" : "", sub ? sub : "");
}

/* The names of the subkeys of HKLM\<path>, in registry order. */
static int subkeys(const char *path, char names[][128], int max)
{
    HANDLE k;
    int n = 0;
    if (RegOpenKeyEx((HANDLE)(intptr_t)0x80000002, path, 0, 0, &k)) return 0;
    for (; n < max; n++) {
        WCHAR w[128]; DWORD cch = 128;
        if (RegEnumKeyEx(k, (DWORD)n, w, &cch, NULL, NULL, NULL, NULL)) break;
        ce_wide_to_utf8(w, names[n], 128);
    }
    RegCloseKey(k);
    return n;
}

static int printer_exists(const char *name)
{
    char names[MAX_PRINTERS][128];
    int n = subkeys(PRINTERS, names, MAX_PRINTERS);
    for (int i = 0; i < n; i++) if (!strcmp(names[i], name)) return 1;
    return 0;
}

static printer_dc *printer_of(HANDLE dc)
{
    printer_dc *p = ce_gdi_dc_user(dc);
    if (!p) last_error = E_INVALID_HANDLE;
    return p;
}

/* Writes the name at `i` of the find into buf (UTF-16), or only its size in bytes when buf is null. */
static int find_name(find_state *f, int i, WCHAR *buf, int *size)
{
    if (i >= f->count) return fail(E_REG_NO_MORE_ITEMS);
    WCHAR w[128];
    ce_utf8_to_wide(f->names[i], w, 128);
    int bytes = (int)(ce_wcslen(w) + 1) * 2;
    if (buf) {
        if (*size < bytes) return fail(E_INVALID_PARAMETER);
        memcpy(buf, w, bytes);
    }
    *size = bytes;
    return 1;
}

EXPORT HANDLE Print_FindFirst(WCHAR *buf, int *size)
{
    find_state *f = calloc(1, sizeof *f);
    f->count = subkeys(PRINTERS, f->names, MAX_PRINTERS);
    if (!find_name(f, 0, buf, size)) { free(f); return NULL; }
    f->next = 1;
    return ce_handle_new(KIND_FIND, f, free);
}

/* A size query (null buffer) does not advance the enumeration. */
EXPORT int Print_FindNext(HANDLE h, WCHAR *buf, int *size)
{
    find_state *f = ce_handle_get(h, KIND_FIND);
    if (!f) return fail(E_INVALID_HANDLE);
    if (!find_name(f, f->next, buf, size)) return 0;
    if (buf) f->next++;
    return 1;
}

EXPORT int Print_FindClose(HANDLE h)
{
    if (!ce_handle_get(h, KIND_FIND)) return fail(E_INVALID_HANDLE);
    return CloseHandle(h);
}

EXPORT HANDLE Print_CreateDC(const WCHAR *driver, const WCHAR *device, const WCHAR *output, void *init)
{
    char name[128];
    wide_arg(device, -1, name, sizeof name);
    if (!name[0] || !printer_exists(name)) { last_error = E_CREATEDC_FAILED; return NULL; }
    printer_dc *p = calloc(1, sizeof *p);
    snprintf(p->name, sizeof p->name, "%s", name);
    return ce_gdi_dc_new(p);
}

EXPORT int Print_DeleteDC(HANDLE dc)
{
    printer_dc *p = printer_of(dc);
    if (!p) return 0;
    free(p);
    return DeleteDC(dc);
}

EXPORT int Print_StartDoc(HANDLE dc, void *docinfo)
{
    printer_dc *p = printer_of(dc);
    if (!p) return 0;
    if (p->in_doc) return fail(E_PRINTER_NOT_READY);
    p->in_doc = 1; p->page = 0;
    printout("STARTDOC %s\n", p->name);
    return 1;
}

static int end_doc(HANDLE dc, const char *word)
{
    printer_dc *p = printer_of(dc);
    if (!p) return 0;
    if (!p->in_doc) return fail(E_INVALID_PARAMETER);
    p->in_doc = 0;
    printout("%s\n", word);
    return 1;
}

EXPORT int Print_EndDoc(HANDLE dc) { return end_doc(dc, "ENDDOC"); }
EXPORT int Print_AbortDoc(HANDLE dc) { return end_doc(dc, "ABORTDOC"); }

EXPORT int Print_StartPage(HANDLE dc)
{
    printer_dc *p = printer_of(dc);
    if (!p) return 0;
    if (!p->in_doc) return fail(E_INVALID_PARAMETER);
    printout("PAGE %d\n", ++p->page);
    return 1;
}

EXPORT int Print_EndPage(HANDLE dc)
{
    printer_dc *p = printer_of(dc);
    if (!p) return 0;
    if (!p->in_doc || !p->page) return fail(E_INVALID_PARAMETER);
    printout("ENDPAGE %d\n", p->page);
    return 1;
}

static DWORD printer_dword(const char *printer, const char *value)
{
    char key[512]; DWORD d = 0;
    key_of(printer, NULL, key, sizeof key);
    ce_reg_get_dword(key, value, &d);
    return d;
}

typedef struct { uint32_t allocated, used, capi, pdd, mdd, tld; } version_info;

EXPORT int Print_GetVersion(HANDLE dc, version_info *v)
{
    printer_dc *p = printer_of(dc);
    if (!p) return 0;
    if (!v || v->allocated < sizeof *v) return fail(E_INVALID_PARAMETER);
    v->capi = printer_dword(p->name, "CAPIVersion");
    v->pdd = printer_dword(p->name, "PDDVersion");
    v->mdd = printer_dword(p->name, "MDDVersion");
    v->tld = printer_dword(p->name, "TLDVersion");
    v->used = sizeof *v;
    return 1;
}

static const char *cap_name(int index)
{
    static const char *even[] = { "DRIVERVERSION", "TECHNOLOGY", "HORZSIZE", "VERTSIZE", "HORZRES", "VERTRES",
        "BITSPIXEL", "PLANES", "NUMBRUSHES", "NUMPENS", "NUMMARKERS", "NUMFONTS", "NUMCOLORS", "PDEVICESIZE",
        "CURVECAPS", "LINECAPS", "POLYGONALCAPS", "TEXTCAPS", "CLIPCAPS", "RASTERCAPS", "ASPECTX", "ASPECTY", "ASPECTXY" };
    static const char *phys[] = { "PHYSICALWIDTH", "PHYSICALHEIGHT", "PHYSICALOFFSETX", "PHYSICALOFFSETY" };
    if (index >= 0 && index <= 44 && !(index & 1)) return even[index / 2];
    if (index >= 110 && index <= 113) return phys[index - 110];
    return NULL;
}

EXPORT int Print_GetDeviceCaps(HANDLE dc, int index)
{
    printer_dc *p = printer_of(dc);
    const char *name = cap_name(index);
    if (!p) return 0;
    if (!name) return fail(E_INVALID_PARAMETER);
    return (int)printer_dword(p->name, name);
}

/* ---------- fonts: from the printer's Fonts key ---------- */
#define MAX_FONTS 64
static struct { HANDLE h; char name[128]; } fonts[MAX_FONTS];
static int font_count;

EXPORT HANDLE Print_GetFont(HANDLE dc, const WCHAR *wname)
{
    char name[128], key[512], face[64] = "";
    printer_dc *p = printer_of(dc);
    if (!p) return NULL;
    wide_arg(wname, -1, name, sizeof name);
    key_of(p->name, "Fonts", key, sizeof key);
    if (!name[0] && ce_reg_get_string(key, "", name, sizeof name)) {
        char names[1][128];
        char rel[512];
        snprintf(rel, sizeof rel, PRINTERS "\\%s\\Fonts", p->name);
        if (subkeys(rel, names, 1) == 1) snprintf(name, sizeof name, "%s", names[0]);
    }
    DWORD height, width, d;
    snprintf(key + strlen(key), sizeof key - strlen(key), "\\%s", name);
    if (!name[0] || ce_reg_get_dword(key, "Height", &height) || ce_reg_get_dword(key, "Width", &width)) {
        last_error = E_INVALID_PARAMETER;
        return NULL;
    }
    uint8_t lf[92] = { 0 };
    int32_t v[5] = { (int32_t)height, (int32_t)width, 0, 0, 0 };
    if (!ce_reg_get_dword(key, "Weight", &d)) v[4] = (int32_t)d;
    memcpy(lf, v, sizeof v);
    if (!ce_reg_get_dword(key, "Italic", &d)) lf[20] = d != 0;
    if (!ce_reg_get_dword(key, "Underline", &d)) lf[21] = d != 0;
    if (!ce_reg_get_dword(key, "StrikeOut", &d)) lf[22] = d != 0;
    if (!ce_reg_get_dword(key, "Family", &d)) lf[27] = (uint8_t)d;
    ce_reg_get_string(key, "FaceName", face, sizeof face);
    ce_utf8_to_wide(face, (WCHAR *)(lf + 28), 32);
    HANDLE h = CreateFontIndirect(lf);
    if (font_count < MAX_FONTS) {
        fonts[font_count].h = h;
        snprintf(fonts[font_count++].name, 128, "%s", name);
    }
    return h;
}

/* PRINT_FONTINFO: the font's name (100 UTF-16 characters), then its LOGFONT. */
EXPORT int Print_GetFontInfo(HANDLE dc, HANDLE font, uint8_t *info)
{
    const uint8_t *lf = ce_gdi_logfont(font);
    if (!printer_of(dc)) return 0;
    if (!lf || !info) return fail(E_INVALID_HANDLE);
    memset(info, 0, 200);
    for (int i = 0; i < font_count; i++)
        if (fonts[i].h == font) ce_utf8_to_wide(fonts[i].name, (WCHAR *)info, 100);
    memcpy(info + 200, lf, 92);
    return 1;
}

EXPORT int Print_GetLastError(void) { return last_error; }

/* ---------- bitmaps ---------- */
static uint32_t le(const uint8_t *p, int n) { uint32_t v = 0; while (n--) v = (v << 8) | p[n]; return v; }

EXPORT HANDLE Print_LoadImage(const WCHAR *wfile, int invert)
{
    char file[1024];
    wide_arg(wfile, -1, file, sizeof file);
    FILE *f = fopen(file, "rb");
    if (!f) { last_error = E_OPENFILE_FAILED; return NULL; }
    fseek(f, 0, SEEK_END);
    long n = ftell(f);
    fseek(f, 0, SEEK_SET);
    uint8_t *b = malloc(n > 0 ? n : 1);
    int ok = n > 54 && fread(b, 1, n, f) == (size_t)n && b[0] == 'B' && b[1] == 'M';
    fclose(f);
    int32_t w = ok ? (int32_t)le(b + 18, 4) : 0, h = ok ? (int32_t)le(b + 22, 4) : 0;
    int bpp = ok ? (int)le(b + 28, 2) : 0;
    uint32_t off = ok ? le(b + 10, 4) : 0, hdr = ok ? le(b + 14, 4) : 0;
    int rows = h < 0 ? -h : h, stride = ((w * bpp + 31) & ~31) / 8;
    if (!ok || w <= 0 || !rows || le(b + 30, 4) != 0 || (bpp != 1 && bpp != 4 && bpp != 8 && bpp != 24 && bpp != 32)
        || off + (long)stride * rows > n) {
        free(b);
        last_error = E_READFILE_FAILED;
        return NULL;
    }
    const uint8_t *pal = b + 14 + hdr;
    uint8_t *bits;
    HANDLE hb = ce_gdi_bitmap_new(w, rows, &bits);
    int out_stride = ((w + 31) & ~31) / 8;
    for (int y = 0; y < rows; y++) {
        const uint8_t *row = b + off + (size_t)stride * (h > 0 ? rows - 1 - y : y);   /* files are bottom-up */
        for (int x = 0; x < w; x++) {
            const uint8_t *c;
            if (bpp == 24 || bpp == 32) c = row + x * (bpp / 8);
            else {
                int idx = bpp == 8 ? row[x] : bpp == 4 ? (row[x / 2] >> (x & 1 ? 0 : 4)) & 15 : (row[x / 8] >> (7 - (x & 7))) & 1;
                c = pal + idx * 4;
            }
            int ink = (c[0] * 114 + c[1] * 587 + c[2] * 299) / 1000 < 128;
            if (ink != (invert != 0)) bits[y * out_stride + x / 8] |= (uint8_t)(0x80 >> (x & 7));
        }
    }
    free(b);
    return hb;
}

EXPORT int Print_BitBlt(HANDLE dst, int x, int y, int w, int h, HANDLE src, int xs, int ys, uint32_t rop)
{
    int bw, bh, stride;
    if (!printer_of(dst)) return 0;
    const uint8_t *bits = ce_gdi_bitmap_bits(ce_gdi_selected(src, 4), &bw, &bh, &stride);
    if (!bits) return fail(E_INVALID_HANDLE);
    if (w <= 0) w = bw;
    if (h <= 0) h = bh;
    printout("BITMAP %d,%d %dx%d rop=%X\n", x, y, w, h, rop);
    char line[4096];
    for (int r = 0; r < h; r++) {
        int n = 0;
        for (int c = 0; c < w && n < (int)sizeof line - 2; c++) {
            int sx = xs + c, sy = ys + r;
            int ink = sx < bw && sy < bh && (bits[sy * stride + sx / 8] & (0x80 >> (sx & 7)));
            line[n++] = ink ? '#' : '.';
        }
        line[n] = 0;
        printout(" %s\n", line);
    }
    return 1;
}

/* ---------- text, lines, bar codes ---------- */
static void rect_text(const int32_t *r, char *out, size_t size)
{
    if (r) snprintf(out, size, "%d,%d,%d,%d", r[0], r[1], r[2], r[3]);
    else snprintf(out, size, "none");
}

EXPORT int Print_DrawText(HANDLE dc, const WCHAR *s, int count, const int32_t *rect, uint32_t format)
{
    char text[2048], face[64], r[64];
    if (!printer_of(dc)) return 0;
    const uint8_t *lf = ce_gdi_logfont(ce_gdi_selected(dc, 2));
    if (!s || !rect || !lf) return fail(E_INVALID_PARAMETER);
    wide_arg(s, count, text, sizeof text);
    wide_arg((const WCHAR *)(lf + 28), 32, face, sizeof face);
    int32_t v[5];
    memcpy(v, lf, sizeof v);
    rect_text(rect, r, sizeof r);
    printout("TEXT %s font=\"%s\" height=%d width=%d weight=%d italic=%d underline=%d strikeout=%d family=%d format=%u \"%s\"\n",
             r, face, v[0], v[1], v[4], lf[20], lf[21], lf[22], lf[27], format, text);
    return v[0] > 0 ? v[0] : 1;
}

EXPORT int Print_PolyLine(HANDLE dc, const int32_t *pts, int n)
{
    char line[4096];
    if (!printer_of(dc)) return 0;
    if (!pts || n < 2) return fail(E_INVALID_PARAMETER);
    int len = snprintf(line, sizeof line, "POLYLINE pen=%d", ce_gdi_pen_width(ce_gdi_selected(dc, 3)));
    for (int i = 0; i < n && len < (int)sizeof line - 32; i++) len += snprintf(line + len, sizeof line - len, " %d,%d", pts[2 * i], pts[2 * i + 1]);
    printout("%s\n", line);
    return 1;
}

/* PRINT_BARCODEINFOEX: width, ratio (float), XD, YD, D, C, S, density, text type, increment. */
EXPORT int Print_BarCodeEx(HANDLE dc, int angle, uint32_t type, uint32_t flags, const uint8_t *info, int info_size,
                           const WCHAR *data, int count, const int32_t *rect, uint8_t *brush, void *constraint,
                           const WCHAR *label, const int32_t *text_rect, uint32_t format)
{
    char d[1024], l[1024], r[64], tr[64], inf[256] = "none";
    if (!printer_of(dc)) return 0;
    if (!data || !rect || count <= 0) return fail(E_INVALID_PARAMETER);
    wide_arg(data, count / 2, d, sizeof d);
    wide_arg(label, -1, l, sizeof l);
    rect_text(rect, r, sizeof r);
    rect_text(text_rect, tr, sizeof tr);
    if (info && info_size >= 40) {
        int32_t v[10]; float ratio;
        memcpy(v, info, 40); memcpy(&ratio, info + 4, 4);
        snprintf(inf, sizeof inf, "width=%d,ratio=%g,xd=%d,yd=%d,d=%d,c=%d,s=%d,density=%d,texttype=%d,incdec=%d",
                 v[0], ratio, v[2], v[3], v[4], v[5], v[6], v[7], v[8], v[9]);
    }
    printout("BARCODE type=%u flags=%u angle=%d rect=%s info=%s data=\"%s\" label=\"%s\" labelrect=%s\n",
             type, flags, angle, r, inf, d, l, tr);
    return 1;
}
