/* Stand-in for the GDI subset of the device's coredll.dll that the printing API (020) calls: SelectObject,
   DeleteObject, CreateFontIndirect, CreatePen, CreateCompatibleDC, CreateDIBSection (with real pixel memory),
   DeleteDC. DCs, fonts, pens and bitmaps are handles of libcoredll, so the PrintAPI32 stand-in (printapi32.c)
   draws with what is selected into its DCs; it reaches them through the ce_gdi_* functions below.
   Reads no input files. */
#include "coredll.h"
#include <pthread.h>
#include <stdlib.h>
#include <string.h>

#define CE_HANDLE_GDI 0x47444900
enum { GDI_DC = 1, GDI_FONT, GDI_PEN, GDI_BITMAP };

typedef struct {
    int type;
    HANDLE font, pen, bitmap;       /* DC: what is selected */
    void *user;                     /* DC: the printer's own state (printapi32) */
    uint8_t logfont[92];            /* font: the LOGFONT (UTF-16 face name at offset 28) */
    int style, width;               /* pen */
    uint32_t color;
    int bw, bh, stride;             /* bitmap: 1 bit a pixel, rows of `stride` bytes, set bit = ink */
    uint8_t *bits;
    int stock;                      /* default objects of a new DC are never freed */
} gdiobj;

static void gdi_free(void *o) { gdiobj *g = o; free(g->bits); free(g); }

static HANDLE gdi_new(int type, gdiobj **out)
{
    gdiobj *g = calloc(1, sizeof *g);
    g->type = type;
    *out = g;
    return ce_handle_new(CE_HANDLE_GDI, g, gdi_free);
}

static gdiobj *gdi_get(HANDLE h, int type)
{
    gdiobj *g = ce_handle_get(h, CE_HANDLE_GDI);
    return g && (!type || g->type == type) ? g : NULL;
}

/* The default font and pen a new DC starts with (CE's system font and black pen). */
static HANDLE stock_font, stock_pen;

EXPORT HANDLE CreateFontIndirect(const void *lf)
{
    gdiobj *g;
    HANDLE h = gdi_new(GDI_FONT, &g);
    if (lf) memcpy(g->logfont, lf, sizeof g->logfont);
    return h;
}

EXPORT HANDLE CreatePen(int style, int width, uint32_t color)
{
    gdiobj *g;
    HANDLE h = gdi_new(GDI_PEN, &g);
    g->style = style; g->width = width; g->color = color;
    return h;
}

static pthread_once_t stock_once = PTHREAD_ONCE_INIT;

static void make_stock(void)
{
    uint8_t lf[92] = { 0 };
    lf[0] = 12;
    ce_utf8_to_wide("System", (WCHAR *)(lf + 28), 32);
    stock_font = CreateFontIndirect(lf);
    stock_pen = CreatePen(0, 1, 0);
    gdi_get(stock_font, 0)->stock = gdi_get(stock_pen, 0)->stock = 1;
}

/* A new DC (memory DC, or a printer DC of printapi32 with its own state in `user`). */
EXPORT HANDLE ce_gdi_dc_new(void *user)
{
    gdiobj *g;
    pthread_once(&stock_once, make_stock);
    HANDLE h = gdi_new(GDI_DC, &g);
    g->font = stock_font; g->pen = stock_pen; g->user = user;
    return h;
}

EXPORT void *ce_gdi_dc_user(HANDLE dc)
{
    gdiobj *g = gdi_get(dc, GDI_DC);
    return g ? g->user : NULL;
}

EXPORT HANDLE CreateCompatibleDC(HANDLE dc) { return ce_gdi_dc_new(NULL); }

EXPORT BOOL DeleteDC(HANDLE dc)
{
    if (!gdi_get(dc, GDI_DC)) { ce_set_last_error(6); return 0; }
    return CloseHandle(dc);
}

EXPORT HANDLE SelectObject(HANDLE dc, HANDLE obj)
{
    gdiobj *d = gdi_get(dc, GDI_DC), *o = gdi_get(obj, 0);
    if (!d || !o) return NULL;
    HANDLE *slot = o->type == GDI_FONT ? &d->font : o->type == GDI_PEN ? &d->pen : o->type == GDI_BITMAP ? &d->bitmap : NULL;
    if (!slot) return NULL;
    HANDLE old = *slot;
    *slot = obj;
    return old;
}

EXPORT BOOL DeleteObject(HANDLE obj)
{
    gdiobj *g = gdi_get(obj, 0);
    if (!g || g->type == GDI_DC) return 0;
    if (g->stock) return 1;
    return CloseHandle(obj);
}

/* A 1-bit bitmap of w x h pixels with zeroed rows padded to 32 bits; returns its pixel memory in *bits. */
EXPORT HANDLE ce_gdi_bitmap_new(int w, int h, uint8_t **bits)
{
    gdiobj *g;
    HANDLE hb = gdi_new(GDI_BITMAP, &g);
    g->bw = w; g->bh = h; g->stride = ((w + 31) & ~31) / 8;
    g->bits = calloc(1, (size_t)g->stride * h + 1);
    if (bits) *bits = g->bits;
    return hb;
}

/* BITMAPINFOHEADER read by offsets (biSize is not relied on): width at 4, height at 8, bit count at 14. */
EXPORT HANDLE CreateDIBSection(HANDLE dc, const uint8_t *bmi, uint32_t usage, void **bits, HANDLE section, uint32_t offset)
{
    int32_t w, h; uint16_t bpp;
    if (!bmi) { ce_set_last_error(87); return NULL; }
    memcpy(&w, bmi + 4, 4); memcpy(&h, bmi + 8, 4); memcpy(&bpp, bmi + 14, 2);
    if (w <= 0 || h == 0 || bpp != 1) { ce_set_last_error(87); return NULL; }   /* ERROR_INVALID_PARAMETER */
    return ce_gdi_bitmap_new(w, h < 0 ? -h : h, (uint8_t **)bits);
}

/* What is selected into a DC: type 2 font, 3 pen, 4 bitmap. */
EXPORT HANDLE ce_gdi_selected(HANDLE dc, int type)
{
    gdiobj *d = gdi_get(dc, GDI_DC);
    if (!d) return NULL;
    return type == GDI_FONT ? d->font : type == GDI_PEN ? d->pen : type == GDI_BITMAP ? d->bitmap : NULL;
}

EXPORT const uint8_t *ce_gdi_logfont(HANDLE font)
{
    gdiobj *g = gdi_get(font, GDI_FONT);
    return g ? g->logfont : NULL;
}

EXPORT int ce_gdi_pen_width(HANDLE pen)
{
    gdiobj *g = gdi_get(pen, GDI_PEN);
    return g ? g->width : -1;
}

EXPORT const uint8_t *ce_gdi_bitmap_bits(HANDLE bmp, int *w, int *h, int *stride)
{
    gdiobj *g = gdi_get(bmp, GDI_BITMAP);
    if (!g) return NULL;
    *w = g->bw; *h = g->bh; *stride = g->stride;
    return g->bits;
}
