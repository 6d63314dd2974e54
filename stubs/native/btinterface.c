/* Stand-in for the device's BTInterface.dll: the MS stack's radio mode (GetMSRadioMode, SetMSRadioMode; 0 off,
   1 connectable, 2 discoverable, 3 both, kept in coredll_bluetooth.c and off on each new device), the service
   search of a remote device (PerformServiceSearch: the RFCOMM channel of the serial port service of that name, -1
   when there is none; an empty name finds nothing) and the version of a DLL (GetDllVersionInfo, FileVersion).
   Reads: $DEVICE_STUB_DIR/bt_devices.txt and bt_services.txt (through coredll_bluetooth.c), dllversions.txt
   (the DLLs' versions: "NAME VERSION", e.g. "Customerdll.dll 1.3.0.24500"). DLL_VERSIONINFO is laid out as Mono
   marshals it here (1-byte strings). */
#include "coredll_bluetooth.h"
#include <errno.h>
#include <stdio.h>
#include <string.h>
#include <strings.h>

EXPORT int PerformServiceSearch(uint64_t *ba, const WCHAR *service)
{
    char want[256], name[256];
    int channel;
    bt_device d;
    ce_wide_to_utf8(service, want, sizeof want);
    if (ce_bt_device(*ba, &d)) { ce_set_last_error(1167); errno = 1167; return -1; }
    for (int i = 0; want[0] && !ce_bt_service(*ba, i, &channel, name, sizeof name); i++)
        if (!strcmp(name, want)) return channel;
    ce_set_last_error(1168);
    errno = 1168;
    return -1;
}

EXPORT int GetMSRadioMode(void) { return ce_bt_ms_mode(); }

EXPORT BOOL SetMSRadioMode(int mode)
{
    if (mode < 0 || mode > 3) { ce_set_last_error(87); errno = 87; return 0; }
    ce_bt_set_ms_mode(mode);
    return 1;
}

typedef struct { uint32_t allocated, used; char dll[128], field[128], value[256]; } DLL_VERSIONINFO;

static const char *base_name(const char *p)
{
    const char *s = strrchr(p, '\\'), *t = strrchr(p, '/');
    if (t > s) s = t;
    return s ? s + 1 : p;
}

EXPORT BOOL GetDllVersionInfo(DLL_VERSIONINFO *v)
{
    char path[1024], line[512], name[256], version[256];
    int found = 0;
    if (strcasecmp(v->field, "FileVersion")) { ce_set_last_error(87); errno = 87; return 0; }
    FILE *f = fopen(ce_stub_path("dllversions.txt", path, sizeof path), "r");
    while (f && !found && fgets(line, sizeof line, f))
        if (sscanf(line, "%255s %255s", name, version) == 2 && !strcasecmp(base_name(name), base_name(v->dll))) found = 1;
    if (f) fclose(f);
    if (!found) { ce_set_last_error(2); errno = 2; return 0; }
    snprintf(v->value, sizeof v->value, "%s", version);
    v->used = sizeof *v;
    return 1;
}
