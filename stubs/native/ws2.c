/* Stand-in for the device's Ws2.dll (WSAStartup, WSACleanup), which the MS Bluetooth stack's lookups need.
   WSAStartup returns 10 for success, as the Bluetooth API compares it; WSACleanup returns 0, or -1 with the last
   error 10093 (WSANOTINITIALISED) without a matching WSAStartup. WSADATA is laid out as Mono marshals it here
   (1-byte strings). Reads no input file. */
#include "coredll.h"
#include <errno.h>
#include <pthread.h>
#include <stdio.h>
#include <string.h>

typedef struct { int16_t version, high_version; char description[257], status[257]; int32_t max_sockets, max_udp; void *vendor; } WSADATA;

static pthread_mutex_t lock = PTHREAD_MUTEX_INITIALIZER;
static int started;

EXPORT int WSAStartup(uint16_t version, WSADATA *d)
{
    memset(d, 0, sizeof *d);
    d->version = (int16_t)version;
    d->high_version = 0x0202;
    snprintf(d->description, sizeof d->description, "WinSock 2.2");
    snprintf(d->status, sizeof d->status, "Running");
    d->max_sockets = 100;
    pthread_mutex_lock(&lock);
    started++;
    pthread_mutex_unlock(&lock);
    return 10;
}

EXPORT int WSACleanup(void)
{
    int ok;
    pthread_mutex_lock(&lock);
    ok = started > 0;
    if (ok) started--;
    pthread_mutex_unlock(&lock);
    if (!ok) { ce_set_last_error(10093); errno = 10093; return -1; }
    return 0;
}
