/* Stand-in for the device's AudioAPI32.dll (the beeper/audio driver): beeper volume and its levels, the
   ear-save delay, version, and playing a tone or a wave file (AUDIO_PlayBeeper).
   State: the volume and ear-save delay set are kept and read back (4 volume levels, 0..3).
   Sounds go to the speaker stand-in of coredll_sound.c ($DEVICE_STUB_DIR/sound.log); a wave file is read from
   $DEVICE_STUB_DIR under its device path (\Windows\x.wav is Windows/x.wav).
   Return codes as Symbol.Audio.ErrorConstants: 0 = success, 0xA0000001.. for the errors. */
#include "coredll.h"
#include <pthread.h>
#include <string.h>

#define E_AUD_SUCCESS       0x00000000u
#define E_AUD_NULLPOINTER   0xA0000001u
#define E_AUD_OUTOFRANGE    0xA0000004u
#define E_AUD_IOCTRLFAILED  0xA0000005u
#define E_AUD_STRUCTINFO    0xA0000008u

#define BEEPER_LEVELS 4
#define AUDIO_VERSION 0x00010002u          /* 1.02, both the C API and the notify API */

int ce_sound_wave(const char *name);        /* coredll_sound.c */
void ce_sound_tone(DWORD frequency, DWORD duration);

typedef struct { DWORD dwAllocated, dwUsed; } STRUCT_INFO;
/* As Mono marshals it here: the 260-character ByValTStr (CharSet.Auto) goes as 260 bytes of UTF-8. */
typedef struct { char szSound[260]; DWORD dwDuration, dwFrequency; } AUDIO_INFO;
typedef struct { STRUCT_INFO StructInfo; DWORD dwNotifyAPIVersion, dwCAPIVersion; } AUDIO_VERSION_INFO;

static pthread_mutex_t lock = PTHREAD_MUTEX_INITIALIZER;
static DWORD volume = 2, ear_save_delay = 1000;

EXPORT DWORD AUDIO_GetBeeperVolumeLevels(DWORD *levels)
{
    if (!levels) return E_AUD_NULLPOINTER;
    *levels = BEEPER_LEVELS;
    return E_AUD_SUCCESS;
}

EXPORT DWORD AUDIO_GetBeeperVolume(DWORD *v)
{
    if (!v) return E_AUD_NULLPOINTER;
    pthread_mutex_lock(&lock); *v = volume; pthread_mutex_unlock(&lock);
    return E_AUD_SUCCESS;
}

EXPORT DWORD AUDIO_SetBeeperVolume(DWORD v)
{
    if (v >= BEEPER_LEVELS) return E_AUD_OUTOFRANGE;
    pthread_mutex_lock(&lock); volume = v; pthread_mutex_unlock(&lock);
    return E_AUD_SUCCESS;
}

EXPORT DWORD AUDIO_GetEarSaveDelay(DWORD *d)
{
    if (!d) return E_AUD_NULLPOINTER;
    pthread_mutex_lock(&lock); *d = ear_save_delay; pthread_mutex_unlock(&lock);
    return E_AUD_SUCCESS;
}

EXPORT DWORD AUDIO_SetEarSaveDelay(DWORD d)
{
    pthread_mutex_lock(&lock); ear_save_delay = d; pthread_mutex_unlock(&lock);
    return E_AUD_SUCCESS;
}

EXPORT DWORD AUDIO_GetVersion(AUDIO_VERSION_INFO *v)
{
    if (!v) return E_AUD_NULLPOINTER;
    if (v->StructInfo.dwAllocated < sizeof *v) return E_AUD_STRUCTINFO;
    v->dwNotifyAPIVersion = AUDIO_VERSION;
    v->dwCAPIVersion = AUDIO_VERSION;
    v->StructInfo.dwUsed = sizeof *v;
    return E_AUD_SUCCESS;
}

/* A sound name plays that wave file; an empty name plays a tone of the given frequency and duration. */
EXPORT DWORD AUDIO_PlayBeeper(AUDIO_INFO *a)
{
    char name[261];
    if (!a) return E_AUD_NULLPOINTER;
    memcpy(name, a->szSound, 260);
    name[260] = 0;
    if (name[0]) return ce_sound_wave(name) ? E_AUD_SUCCESS : E_AUD_IOCTRLFAILED;
    ce_sound_tone(a->dwFrequency, a->dwDuration);
    return E_AUD_SUCCESS;
}
