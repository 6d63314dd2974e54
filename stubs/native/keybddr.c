/* Stand-in for the device's keyboard driver keybddr.Dll: alpha mode, the key state, and notifications of alpha mode
   and key state changes posted to registered windows. The key state word lives in coredll_keyboard.c (GetKeyState).
   Alpha mode is the keypad without num lock: SetAlphaMode(1) clears num lock, SetAlphaMode(0) sets it.
   Reads, at the time of each call and every 20 ms while a window is registered, from $DEVICE_STUB_DIR:
     keys.txt  key presses, one a line as they happen: alpha (the alpha key: toggles num lock), numlock, capslock,
               shift, ctrl, alt, func (each toggles its KeyStates bit). Each press posts the key state message
               (wParam = new key state, lParam = the pressed key's bit as the active modifier) to the windows
               registered with RegisterKeyStateNotification; a press that changes alpha mode also posts the
               keyboard message to those of RegisterKeyboardNotification.
   Returns nonzero on success, 0 on failure. */
#include "coredll.h"
#include <pthread.h>
#include <stdio.h>
#include <string.h>
#include <strings.h>
#include <unistd.h>

DWORD ce_keyboard_state(void);                      /* coredll_keyboard.c */
void ce_keyboard_set_state(DWORD s);

#define KS_UNSHIFT 0x01
#define KS_SHIFT 0x02
#define KS_NUMLOCK 0x20

#define MAX_WINDOWS 16
typedef struct { intptr_t hwnd; DWORD msg; } kb_window;
static kb_window alpha_windows[MAX_WINDOWS], state_windows[MAX_WINDOWS];
static int nalpha, nstate, watching;
static pthread_t watcher;
static pthread_mutex_t kb_lock = PTHREAD_MUTEX_INITIALIZER;
static char seen_path[1024];
static long seen_offset;

static const struct { const char *name; DWORD bit; } keys[] = {
    { "alpha", KS_NUMLOCK }, { "numlock", KS_NUMLOCK }, { "capslock", 0x40 }, { "shift", KS_SHIFT },
    { "ctrl", 0x04 }, { "alt", 0x08 }, { "func", 0x80 } };

static void post_all(kb_window *w, int n, DWORD state, DWORD modifier)
{
    for (int i = 0; i < n; i++) ce_post_message(w[i].hwnd, (int)w[i].msg, (intptr_t)state, (intptr_t)modifier);
}

/* Takes the lines of keys.txt not yet seen. */
static void kb_poll(void)
{
    char path[1024], line[64];
    ce_stub_path("keys.txt", path, sizeof path);
    if (strcmp(path, seen_path)) { snprintf(seen_path, sizeof seen_path, "%s", path); seen_offset = 0; }
    FILE *f = fopen(path, "r");
    if (!f) return;
    if (fseek(f, seen_offset, SEEK_SET)) { fclose(f); return; }
    while (fgets(line, sizeof line, f)) {
        size_t len = strlen(line);
        if (!len || line[len - 1] != '\n') break;           /* a line still being written */
        seen_offset += (long)len;
        line[strcspn(line, " \r\n")] = 0;
        for (size_t k = 0; k < sizeof keys / sizeof *keys; k++) {
            if (strcasecmp(line, keys[k].name)) continue;
            DWORD s = ce_keyboard_state() ^ keys[k].bit;
            if (keys[k].bit == KS_SHIFT) s = (s & ~KS_UNSHIFT) | ((s & KS_SHIFT) ? 0 : KS_UNSHIFT);
            ce_keyboard_set_state(s);
            post_all(state_windows, nstate, s, keys[k].bit);
            if (keys[k].bit == KS_NUMLOCK) post_all(alpha_windows, nalpha, s, keys[k].bit);
        }
    }
    fclose(f);
}

/* Runs until the last window is unregistered or a newer watcher takes over; that unregistration joins it. */
static void *kb_watch(void *unused)
{
    for (;;) {
        pthread_mutex_lock(&kb_lock);
        if (!watching || !pthread_equal(watcher, pthread_self())) { pthread_mutex_unlock(&kb_lock); return NULL; }
        kb_poll();
        pthread_mutex_unlock(&kb_lock);
        usleep(20000);
    }
}

static DWORD kb_register(kb_window *w, int *n, intptr_t hwnd, DWORD msg)
{
    if (!hwnd) return 0;
    pthread_mutex_lock(&kb_lock);
    kb_poll();                                              /* presses before now are not news */
    int i;
    for (i = 0; i < *n && w[i].hwnd != hwnd; i++) ;
    DWORD ok = i < MAX_WINDOWS;
    if (ok) { w[i].hwnd = hwnd; w[i].msg = msg; if (i == *n) (*n)++; }
    if (ok && !watching) watching = !pthread_create(&watcher, NULL, kb_watch, NULL);
    pthread_mutex_unlock(&kb_lock);
    return ok;
}

static DWORD kb_unregister(kb_window *w, int *n, intptr_t hwnd)
{
    DWORD ok = 0, last = 0;
    pthread_t t;
    pthread_mutex_lock(&kb_lock);
    for (int i = 0; i < *n; i++)
        if (w[i].hwnd == hwnd) { w[i] = w[--*n]; ok = 1; break; }
    if (ok && !nalpha && !nstate && watching) { watching = 0; last = 1; t = watcher; }
    pthread_mutex_unlock(&kb_lock);
    if (last) pthread_join(t, NULL);                        /* outside the lock: a new registration starts its own watcher */
    return ok;
}

EXPORT DWORD RegisterKeyboardNotification(intptr_t hwnd, DWORD msg) { return kb_register(alpha_windows, &nalpha, hwnd, msg); }
EXPORT DWORD UnregisterKeyboardNotification(intptr_t hwnd) { return kb_unregister(alpha_windows, &nalpha, hwnd); }
EXPORT DWORD RegisterKeyStateNotification(intptr_t hwnd, DWORD msg) { return kb_register(state_windows, &nstate, hwnd, msg); }
EXPORT DWORD UnregisterKeyStateNotification(intptr_t hwnd) { return kb_unregister(state_windows, &nstate, hwnd); }

/* Nonzero in alpha mode. */
EXPORT DWORD GetAlphaMode(void)
{
    pthread_mutex_lock(&kb_lock);
    kb_poll();
    DWORD alpha = !(ce_keyboard_state() & KS_NUMLOCK);
    pthread_mutex_unlock(&kb_lock);
    return alpha;
}

EXPORT DWORD SetAlphaMode(DWORD on)
{
    pthread_mutex_lock(&kb_lock);
    kb_poll();
    DWORD s = ce_keyboard_state();
    ce_keyboard_set_state(on ? (s & ~KS_NUMLOCK) : (s | KS_NUMLOCK));
    pthread_mutex_unlock(&kb_lock);
    return 1;
}

/* Replaces the key state word; the modifier and the registry flag are accepted as given. */
EXPORT DWORD SetKeyState(DWORD state, DWORD modifier, DWORD update_registry)
{
    pthread_mutex_lock(&kb_lock);
    kb_poll();
    ce_keyboard_set_state(state);
    pthread_mutex_unlock(&kb_lock);
    return 1;
}
