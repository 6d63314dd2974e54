/* Stand-in for the device's NTFYAPI32.dll (notification driver): finds the LEDs, beepers and vibrators of the
   device, keeps the state (OFF 0 / ON 1 / CYCLE 2) and the cycle parameters of each, and gives the version.
   Reads: $DEVICE_STUB_DIR/notify.txt, one notification device a line, "<LED|BEEPER|VIBRATOR> <name>", in the order
   the driver numbers them (index 0, 1, ...); read at NOTIFY_FindFirst, where every device starts OFF with the
   default cycle parameters. No file: the device has none.
   Return codes: 0 = success, 0xA0000001 E_NTFY_NOMOREITEMS, 0xA0000002 invalid parameter, 0xA0000004 E_NTFY_NULLPTR,
   0xA0000006 E_NTFY_BADINDEX, 0xA0000007 E_NTFY_STRUCTINFO, 0xA0000008 E_NTFY_MISSINGFIELD. */
#include "coredll.h"
#include <pthread.h>
#include <stdio.h>
#include <stdlib.h>
#include <string.h>
#include <strings.h>

BOOL CloseHandle(HANDLE h);              /* libcoredll */

#define E_NTFY_SUCCESS      0x00000000u
#define E_NTFY_NOMOREITEMS  0xA0000001u
#define E_NTFY_INVALIDPARAM 0xA0000002u
#define E_NTFY_NULLPTR      0xA0000004u
#define E_NTFY_BADINDEX     0xA0000006u
#define E_NTFY_STRUCTINFO   0xA0000007u
#define E_NTFY_MISSINGFIELD 0xA0000008u

#define NOTIFY_VERSION 0x00010003u          /* 1.3 */
#define MAX_OBJECTS 32
#define HANDLE_FIND 0x4E54                  /* handle kind of a find */

typedef struct { DWORD dwAllocated, dwUsed; } STRUCT_INFO;
/* As Mono marshals it here: the 260-character ByValTStr (CharSet.Auto) goes as 260 bytes of UTF-8. */
typedef struct { STRUCT_INFO StructInfo; char szObjectName[260]; DWORD dwObjectType, dwObjectIndex; } NOTIFY_FINDINFO;
typedef struct { STRUCT_INFO StructInfo; DWORD dwCAPIVersion; } NOTIFY_VERSION_INFO;
/* The cycle info buffer: header, dwObjectType, then LED {on, off, count}, beeper {frequency, volume, duration}
   or vibrator {duration}. */
typedef struct { STRUCT_INFO StructInfo; DWORD dwObjectType; DWORD specific[3]; } CYCLE_INFO;

typedef struct { char name[260]; DWORD type, type_index, state, specific[3]; } object;
static object objects[MAX_OBJECTS];
static int count;
static pthread_mutex_t lock = PTHREAD_MUTEX_INITIALIZER;
static const DWORD defaults[3][3] = { { 500, 500, 5 }, { 2500, 3, 200 }, { 1000, 0, 0 } };
static const DWORD specific_count[3] = { 3, 3, 1 };

static void read_objects(void)
{
    char path[1024], line[512];
    DWORD per_type[3] = { 0 };
    count = 0;
    FILE *f = fopen(ce_stub_path("notify.txt", path, sizeof path), "r");
    if (!f) return;
    while (count < MAX_OBJECTS && fgets(line, sizeof line, f)) {
        static const char *types[3] = { "LED", "BEEPER", "VIBRATOR" };
        line[strcspn(line, "\r\n")] = 0;
        char *name = strchr(line, ' ');
        if (!name) continue;
        *name++ = 0;
        while (*name == ' ') name++;
        for (DWORD t = 0; t < 3; t++)
            if (!strcasecmp(line, types[t]) && *name) {
                object *o = &objects[count++];
                snprintf(o->name, sizeof o->name, "%s", name);
                o->type = t; o->type_index = per_type[t]++; o->state = 0;
                memcpy(o->specific, defaults[t], sizeof o->specific);
            }
    }
    fclose(f);
}

static DWORD fill(NOTIFY_FINDINFO *fi, int *next)
{
    if (*next >= count) return E_NTFY_NOMOREITEMS;
    object *o = &objects[(*next)++];
    memset(fi->szObjectName, 0, sizeof fi->szObjectName);
    snprintf(fi->szObjectName, sizeof fi->szObjectName, "%s", o->name);
    fi->dwObjectType = o->type;
    fi->dwObjectIndex = o->type_index;
    fi->StructInfo.dwUsed = sizeof *fi;
    return E_NTFY_SUCCESS;
}

EXPORT DWORD NOTIFY_FindFirst(NOTIFY_FINDINFO *fi, HANDLE *h)
{
    if (!fi || !h) return E_NTFY_NULLPTR;
    if (fi->StructInfo.dwAllocated < sizeof *fi) return E_NTFY_STRUCTINFO;
    pthread_mutex_lock(&lock);
    read_objects();
    int *next = calloc(1, sizeof *next);
    DWORD rc = fill(fi, next);
    pthread_mutex_unlock(&lock);
    if (rc) { free(next); return rc; }
    *h = ce_handle_new(HANDLE_FIND, next, free);
    return E_NTFY_SUCCESS;
}

EXPORT DWORD NOTIFY_FindNext(NOTIFY_FINDINFO *fi, HANDLE h)
{
    int *next = ce_handle_get(h, HANDLE_FIND);
    if (!fi) return E_NTFY_NULLPTR;
    if (!next) return E_NTFY_INVALIDPARAM;
    if (fi->StructInfo.dwAllocated < sizeof *fi) return E_NTFY_STRUCTINFO;
    pthread_mutex_lock(&lock);
    DWORD rc = fill(fi, next);
    pthread_mutex_unlock(&lock);
    return rc;
}

EXPORT DWORD NOTIFY_FindClose(HANDLE h)
{
    if (!ce_handle_get(h, HANDLE_FIND)) return E_NTFY_INVALIDPARAM;
    CloseHandle(h);
    return E_NTFY_SUCCESS;
}

EXPORT DWORD NOTIFY_GetState(DWORD index, DWORD *state)
{
    if (!state) return E_NTFY_NULLPTR;
    pthread_mutex_lock(&lock);
    DWORD rc = index < (DWORD)count ? (*state = objects[index].state, E_NTFY_SUCCESS) : E_NTFY_BADINDEX;
    pthread_mutex_unlock(&lock);
    return rc;
}

EXPORT DWORD NOTIFY_SetState(DWORD index, DWORD state)
{
    if (state > 2) return E_NTFY_INVALIDPARAM;
    pthread_mutex_lock(&lock);
    DWORD rc = index < (DWORD)count ? (objects[index].state = state, E_NTFY_SUCCESS) : E_NTFY_BADINDEX;
    pthread_mutex_unlock(&lock);
    return rc;
}

EXPORT DWORD NOTIFY_GetCycleInfo(DWORD index, CYCLE_INFO *ci)
{
    if (!ci) return E_NTFY_NULLPTR;
    if (ci->StructInfo.dwAllocated < sizeof *ci) return E_NTFY_STRUCTINFO;
    pthread_mutex_lock(&lock);
    DWORD rc = E_NTFY_BADINDEX;
    if (index < (DWORD)count) {
        object *o = &objects[index];
        ci->dwObjectType = o->type;
        memcpy(ci->specific, o->specific, sizeof ci->specific);
        ci->StructInfo.dwUsed = 12 + 4 * specific_count[o->type];
        rc = E_NTFY_SUCCESS;
    }
    pthread_mutex_unlock(&lock);
    return rc;
}

/* The buffer must be of the device's type and carry all of that type's fields. */
EXPORT DWORD NOTIFY_SetCycleInfo(DWORD index, CYCLE_INFO *ci)
{
    if (!ci) return E_NTFY_NULLPTR;
    if (ci->StructInfo.dwAllocated < 12) return E_NTFY_STRUCTINFO;
    pthread_mutex_lock(&lock);
    DWORD rc = E_NTFY_BADINDEX;
    if (index < (DWORD)count) {
        object *o = &objects[index];
        if (ci->dwObjectType != o->type) rc = E_NTFY_INVALIDPARAM;
        else if (ci->StructInfo.dwUsed < 12 + 4 * specific_count[o->type]) rc = E_NTFY_MISSINGFIELD;
        else { memcpy(o->specific, ci->specific, 4 * specific_count[o->type]); rc = E_NTFY_SUCCESS; }
    }
    pthread_mutex_unlock(&lock);
    return rc;
}

EXPORT DWORD NOTIFY_GetVersion(NOTIFY_VERSION_INFO *v)
{
    if (!v) return E_NTFY_NULLPTR;
    if (v->StructInfo.dwAllocated < sizeof *v) return E_NTFY_STRUCTINFO;
    v->dwCAPIVersion = NOTIFY_VERSION;
    v->StructInfo.dwUsed = sizeof *v;
    return E_NTFY_SUCCESS;
}
