/* Stand-in for the device's Rcm2API32.dll: the newer resource coordinator library, the same functions as RcmAPI32.dll
   plus RCM_Open/RCM_Close (counted opens). Built from rcmapi32.c (see there for the input files it reads:
   terminal.txt, trigger.txt); this library keeps its own state. */
#define RCM2 1
#include "rcmapi32.c"
