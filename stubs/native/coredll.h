/* Stand-in for the device's coredll.dll: what the other native stand-ins share with it.
   Handles, events, last error, the registry, message posting and the input folder live in libcoredll.so. */
#ifndef COREDLL_H
#define COREDLL_H
#include <stdint.h>
#include <stddef.h>

typedef void *HANDLE;
typedef uint16_t WCHAR;           /* Windows wide characters are UTF-16 (wchar_t is 4 bytes here) */
typedef int32_t BOOL;
typedef uint32_t DWORD;
#define EXPORT __attribute__((visibility("default")))

#define WAIT_OBJECT_0 0
#define WAIT_TIMEOUT 258
#define WAIT_FAILED 0xFFFFFFFF
#define INFINITE 0xFFFFFFFF

/* Generic handles: a kind tag, the stand-in's object, and how to free it on CloseHandle. */
HANDLE ce_handle_new(int kind, void *obj, void (*close)(void *obj));
void *ce_handle_get(HANDLE h, int kind);
BOOL CloseHandle(HANDLE h);
#define CE_HANDLE_EVENT 1

/* Events (as CreateEvent/EventModify): set from any thread of any stand-in. */
HANDLE ce_event_create(int manual_reset, int initial_state);
int ce_event_set(HANDLE h);

void ce_set_last_error(DWORD err);
DWORD ce_get_last_error(void);

/* Posts a window message to a MessageWindow (asynchronous), as PostMessage. */
int ce_post_message(intptr_t hwnd, int msg, intptr_t wparam, intptr_t lparam);

/* Full path of an input file in $DEVICE_STUB_DIR (default: the current folder). */
const char *ce_stub_path(const char *name, char *buf, size_t size);

/* Registry reads for stand-ins (path as "HKLM\\Software\\..."); return 0 when found. */
int ce_reg_get_dword(const char *path, const char *value, DWORD *out);
int ce_reg_get_string(const char *path, const char *value, char *out, size_t size);

/* UTF-16 helpers. */
size_t ce_wcslen(const WCHAR *s);
void ce_utf8_to_wide(const char *s, WCHAR *out, size_t max_chars);
void ce_wide_to_utf8(const WCHAR *s, char *out, size_t size);
#endif
