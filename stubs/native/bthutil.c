/* Stand-in for the device's bthutil.dll (BthGetMode, BthSetMode): the MS stack's radio mode, shared with
   BTInterface.dll's Get/SetMSRadioMode through coredll_bluetooth.c. Its modes are 0 off, 1 connectable,
   2 discoverable (and connectable). Calls return 10 for success, as the Bluetooth API compares them.
   Reads no input file. */
#include "coredll_bluetooth.h"

EXPORT int BthGetMode(DWORD *mode)
{
    int m = ce_bt_ms_mode();
    *mode = m >= 2 ? 2 : (DWORD)m;
    return 10;
}

EXPORT int BthSetMode(DWORD mode)
{
    if (mode > 2) { ce_set_last_error(87); return 87; }
    ce_bt_set_ms_mode(mode == 2 ? 3 : (int)mode);
    return 10;
}
