/* Stand-in for coredll.dll's GetDC, ReleaseDC and GetDeviceCaps, as the standard forms (Symbol.StandardForms) use
   them: they take the screen's device context and ask for its logical pixels per inch (LOGPIXELSX 88, LOGPIXELSY 90)
   to cap the dialog size and to size list rows. The screen DC is a DC of the GDI stand-in (coredll_gdi.c); the
   stand-in screen has the common 96 dpi of a device display. As on the device, a handle that is not a DC gives 0,
   and so do capabilities unknown here, as for an unsupported index. Reads no input files. */
#include "coredll.h"

HANDLE ce_gdi_dc_new(void *user);
HANDLE ce_gdi_selected(HANDLE dc, int type);
BOOL DeleteDC(HANDLE dc);

EXPORT HANDLE GetDC(HANDLE hwnd) { return ce_gdi_dc_new(NULL); }

EXPORT int ReleaseDC(HANDLE hwnd, HANDLE dc) { return DeleteDC(dc); }

EXPORT int GetDeviceCaps(HANDLE hdc, int index)
{
    if (!ce_gdi_selected(hdc, 2)) return 0;   /* every DC has a font selected */
    return (index == 88 || index == 90) ? 96 : 0;
}
