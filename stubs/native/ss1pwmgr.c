/* Stand-in for the device's SS1PWMGR.dll (OEMGetBthPowerState, OEMSetBthPowerState): the power of the
   Bluetooth radio under the Stonestreet One stack, 0 off and 1 on; on at first and on each new device
   ($DEVICE_STUB_DIR folder). Reads no input file. */
#include "coredll_bluetooth.h"
#include <pthread.h>

static pthread_mutex_t lock = PTHREAD_MUTEX_INITIALIZER;
static unsigned gen;
static DWORD power;

static void fresh(void)
{
    unsigned g = ce_bt_generation();
    if (g != gen) { gen = g; power = 1; }
}

EXPORT int OEMGetBthPowerState(DWORD *mode)
{
    pthread_mutex_lock(&lock);
    fresh();
    *mode = power;
    pthread_mutex_unlock(&lock);
    return 1;
}

EXPORT int OEMSetBthPowerState(DWORD mode)
{
    if (mode > 1) return 0;
    pthread_mutex_lock(&lock);
    fresh();
    power = mode;
    pthread_mutex_unlock(&lock);
    return 1;
}
