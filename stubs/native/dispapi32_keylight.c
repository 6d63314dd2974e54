/* Stand-in for the keypad light functions of the device's DispAPI32.dll (display driver): DISPLAY_GetKeyLiteInfo and
   DISPLAY_SetKeyLiteInfo, the key light state (0 off, 1 on, 2 follows the backlight, 3 on until the timeout) and
   its timeout, set together. State: both are kept and read back; starts off with a 10 s timeout. Reads no input
   file. Return codes: 0 = success, 0xA0000001 E_DSP_ERROR (a state out of range), 0xA0000002 E_DSP_NULLPTR. */
#include "coredll.h"
#include <pthread.h>

static pthread_mutex_t keylite_lock = PTHREAD_MUTEX_INITIALIZER;
static DWORD keylite_state = 0, keylite_timeout = 10;

EXPORT DWORD DISPLAY_GetKeyLiteInfo(DWORD *state, DWORD *timeout)
{
    if (!state || !timeout) return 0xA0000002u;
    pthread_mutex_lock(&keylite_lock);
    *state = keylite_state; *timeout = keylite_timeout;
    pthread_mutex_unlock(&keylite_lock);
    return 0;
}

EXPORT DWORD DISPLAY_SetKeyLiteInfo(DWORD state, DWORD timeout)
{
    if (state > 3) return 0xA0000001u;
    pthread_mutex_lock(&keylite_lock);
    keylite_state = state; keylite_timeout = timeout;
    pthread_mutex_unlock(&keylite_lock);
    return 0;
}
