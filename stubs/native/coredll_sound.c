/* Stand-in for the sound calls of the device's coredll.dll: sndPlaySound plays a wave file through the speaker.
   The speaker is the file $DEVICE_STUB_DIR/sound.log: one line is appended per sound played,
   "wave <device path> <bytes>" for a wave file and "tone <frequency> <duration>" for a beeper tone
   (ce_sound_tone, which the AudioAPI32 stand-in plays through).
   Reads: the wave file named by the caller; a device path such as \Windows\decode.wav is the file
   Windows/decode.wav under $DEVICE_STUB_DIR. A file that is missing or not RIFF/WAVE is not played. */
#include "coredll.h"
#include <stdio.h>
#include <string.h>

static void sound_log(const char *line)
{
    char path[1024];
    FILE *f = fopen(ce_stub_path("sound.log", path, sizeof path), "a");
    if (!f) return;
    fprintf(f, "%s\n", line);
    fclose(f);
}

/* Plays a wave file named by its device path (UTF-8); 1 when played. */
EXPORT int ce_sound_wave(const char *name)
{
    char rel[1024], path[1024], head[12], line[1200];
    size_t n = 0;
    const char *p = name;
    while (*p == '\\' || *p == '/') p++;
    for (; *p && n + 1 < sizeof rel; p++) rel[n++] = *p == '\\' ? '/' : *p;
    rel[n] = 0;
    FILE *f = fopen(ce_stub_path(rel, path, sizeof path), "rb");
    if (!f) return 0;
    size_t got = fread(head, 1, sizeof head, f);
    fseek(f, 0, SEEK_END);
    long size = ftell(f);
    fclose(f);
    if (got < 12 || memcmp(head, "RIFF", 4) || memcmp(head + 8, "WAVE", 4)) return 0;
    snprintf(line, sizeof line, "wave %s %ld", name, size);
    sound_log(line);
    return 1;
}

/* Plays a tone on the beeper. */
EXPORT void ce_sound_tone(DWORD frequency, DWORD duration)
{
    char line[64];
    snprintf(line, sizeof line, "tone %u %u", frequency, duration);
    sound_log(line);
}

/* sndPlaySound(name, flags): the name arrives as UTF-8 (char[] or string without CharSet) or UTF-16.
   A NULL name stops the sound playing, which the stand-in has not; SND_MEMORY (4) is not supported. */
EXPORT BOOL sndPlaySound(const void *name, DWORD flags)
{
    char s[1024];
    const unsigned char *b = name;
    if (!b) return 1;
    if (flags & 4) { ce_set_last_error(50); return 0; }     /* ERROR_NOT_SUPPORTED */
    if (b[0] && !b[1]) ce_wide_to_utf8((const WCHAR *)name, s, sizeof s);
    else snprintf(s, sizeof s, "%s", (const char *)name);
    if (ce_sound_wave(s)) return 1;
    ce_set_last_error(2);                                    /* ERROR_FILE_NOT_FOUND */
    return 0;
}
