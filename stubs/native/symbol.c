/* Stand-in for the handheld's native Symbol.dll (the lines of the RFID module: reset, bootloader, power), which
   the TelbeLix device API drives before talking to the module. Keeps the state of each line. Reads no files. */
#include "coredll.h"

static volatile int reset_line, bootload_line, power_state;

EXPORT void SetResetLine(BOOL on) { reset_line = on != 0; }
EXPORT void SetBootloadLine(BOOL on) { bootload_line = on != 0; }
EXPORT void SetPowerState(BOOL on) { power_state = on != 0; }
