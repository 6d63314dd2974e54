/* Stand-in for the display functions of the device's DispAPI32.dll (display driver): backlight on/off, backlight
   intensity and contrast, each with its number of levels, and the version. The keypad light functions of the same
   DLL are in dispapi32_keylight.c.
   State: the backlight state, intensity and contrast set are kept and read back; the display has 5 intensity
   levels (0..4) and 8 contrast levels (0..7). Reads no input file.
   Return codes: 0 = success, 0xA0000001 E_DSP_ERROR (a value out of range), 0xA0000002 E_DSP_NULLPTR,
   0xA0000003 E_DSP_STRUCTINFO. */
#include "coredll.h"
#include <pthread.h>

#define E_DSP_SUCCESS    0x00000000u
#define E_DSP_ERROR      0xA0000001u
#define E_DSP_NULLPTR    0xA0000002u
#define E_DSP_STRUCTINFO 0xA0000003u

#define INTENSITY_LEVELS 5
#define CONTRAST_LEVELS 8
#define DISPLAY_VERSION 0x00010004u        /* 1.04 */

static pthread_mutex_t lock = PTHREAD_MUTEX_INITIALIZER;
static DWORD backlight = 1, intensity = 3, contrast = 4;

static DWORD get(DWORD *out, DWORD *value)
{
    if (!out) return E_DSP_NULLPTR;
    pthread_mutex_lock(&lock); *out = *value; pthread_mutex_unlock(&lock);
    return E_DSP_SUCCESS;
}

static DWORD set(DWORD *value, DWORD v, DWORD levels)
{
    if (v >= levels) return E_DSP_ERROR;
    pthread_mutex_lock(&lock); *value = v; pthread_mutex_unlock(&lock);
    return E_DSP_SUCCESS;
}

static DWORD get_levels(DWORD *out, DWORD levels)
{
    if (!out) return E_DSP_NULLPTR;
    *out = levels;
    return E_DSP_SUCCESS;
}

EXPORT DWORD DISPLAY_GetBacklightState(DWORD *s) { return get(s, &backlight); }
EXPORT DWORD DISPLAY_SetBacklightState(DWORD s) { return set(&backlight, s, 2); }   /* 0 = off, 1 = on */
EXPORT DWORD DISPLAY_GetBacklightIntensity(DWORD *v) { return get(v, &intensity); }
EXPORT DWORD DISPLAY_SetBacklightIntensity(DWORD v) { return set(&intensity, v, INTENSITY_LEVELS); }
EXPORT DWORD DISPLAY_GetBacklightIntensityLevels(DWORD *n) { return get_levels(n, INTENSITY_LEVELS); }
EXPORT DWORD DISPLAY_GetContrast(DWORD *v) { return get(v, &contrast); }
EXPORT DWORD DISPLAY_SetContrast(DWORD v) { return set(&contrast, v, CONTRAST_LEVELS); }
EXPORT DWORD DISPLAY_GetContrastLevels(DWORD *n) { return get_levels(n, CONTRAST_LEVELS); }

/* The buffer is {dwAllocated, dwUsed, dwCAPIVersion}. */
EXPORT DWORD DISPLAY_GetVersion(DWORD *info)
{
    if (!info) return E_DSP_NULLPTR;
    if (info[0] < 12) return E_DSP_STRUCTINFO;
    info[2] = DISPLAY_VERSION;
    info[1] = 12;
    return E_DSP_SUCCESS;
}
