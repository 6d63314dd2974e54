/* Stand-in for the keyboard part of the device's coredll.dll: GetKeyState, and the keypad's state word that the
   keyboard driver stand-in (keybddr.c) keeps here so both see the same keys.
   State: the KeyStates bits (0x01 unshift, 0x02 shift, 0x04 ctrl, 0x08 alt, 0x20 num lock, 0x40 caps lock,
   0x80 func); starts with shift up (unshift). Reads no input file. */
#include "coredll.h"

static volatile DWORD key_state = 0x0001;

EXPORT DWORD ce_keyboard_state(void) { return key_state; }
EXPORT void ce_keyboard_set_state(DWORD s) { key_state = s; }

/* Toggle keys (num lock, caps lock) report bit 0 when on; held modifiers report the high bit (negative). */
EXPORT int16_t GetKeyState(int vk)
{
    DWORD s = key_state;
    switch (vk) {
    case 0x90: return (s & 0x20) ? 1 : 0;                        /* VK_NUMLOCK */
    case 0x14: return (s & 0x40) ? 1 : 0;                        /* VK_CAPITAL */
    case 0x10: return (s & 0x02) ? (int16_t)0x8000 : 0;          /* VK_SHIFT */
    case 0x11: return (s & 0x04) ? (int16_t)0x8000 : 0;          /* VK_CONTROL */
    case 0x12: return (s & 0x08) ? (int16_t)0x8000 : 0;          /* VK_MENU */
    default: return 0;
    }
}
