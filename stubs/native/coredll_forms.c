/* Stand-in for coredll.dll's GetDeviceCaps, as the standard forms (Symbol.StandardForms) use it: they ask for
   the screen's logical pixels per inch (LOGPIXELSX 88, LOGPIXELSY 90) to cap the dialog size and to size list
   rows. The window handle they pass as the device context is not a real one, so it is ignored; the stand-in
   screen has the common 96 dpi of a device display. Other capabilities are unknown here and give 0, as for an
   unsupported index. Reads no input files. */
#include "coredll.h"

EXPORT int GetDeviceCaps(intptr_t hdc, int index)
{
    return (index == 88 || index == 90) ? 96 : 0;
}
