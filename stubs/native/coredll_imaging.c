/* Stand-in for coredll.dll's GetCapture, as the imaging libraries use it: they set Control.Capture and then ask
   for the window holding the mouse capture, to give the imager a window for its viewfinder. This host has no
   CE window manager that the stand-in could ask, so it answers with one fixed stand-in window id (small
   enough for the int capability value the window is passed in). Reads no input files. */
#include "coredll.h"

EXPORT intptr_t GetCapture(void) { return 0x10001; }
