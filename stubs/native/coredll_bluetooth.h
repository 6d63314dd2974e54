/* What the Bluetooth stand-ins (btdrt, bthutil, btinterface, customerdll, ss1pwmgr, ws2) share through
   libcoredll.so (coredll_bluetooth.c): the remote devices in range, the local radio, the serial ports bound
   to paired devices, the link keys, and the mode of the radio under the MS stack. */
#ifndef COREDLL_BLUETOOTH_H
#define COREDLL_BLUETOOTH_H
#include "coredll.h"

typedef struct {
    uint64_t address;        /* 48-bit Bluetooth address, most significant byte first when written */
    char name[249];
    char pin[17];            /* "" when the device asks for no PIN */
    uint32_t cod;            /* class of device, 0 when not given */
} bt_device;

/* Changes whenever $DEVICE_STUB_DIR names another folder (a new device): the stand-ins then forget their state. */
unsigned ce_bt_generation(void);

/* The devices in range ($DEVICE_STUB_DIR/bt_devices.txt, bt_classes.txt); returns the count (at most max). */
int ce_bt_devices(bt_device *out, int max);
/* One device in range by address; 0 when found. */
int ce_bt_device(uint64_t address, bt_device *out);
/* The i-th SPP service of a device ($DEVICE_STUB_DIR/bt_services.txt); 0 when found. */
int ce_bt_service(uint64_t address, int i, int *channel, char *name, size_t size);
/* The local radio ($DEVICE_STUB_DIR/bt_local.txt): address; version numbers; 0 when given. */
int ce_bt_local_address(uint64_t *address);
int ce_bt_local_version(unsigned v[5]);

/* Link keys: set by a successful authentication, cleared when revoked. */
void ce_bt_set_authenticated(uint64_t address, int on);
int ce_bt_authenticated(uint64_t address);

/* Serial ports bound to paired devices ("COM5:"); bind returns 0, or an error when the port is taken. */
int ce_bt_port_bind(const char *port, uint64_t address, int must_be_free);
void ce_bt_port_unbind(const char *port);

/* The MS stack's radio mode (BTH_RADIO_MODE values: 0 off, 1 connectable, 2 discoverable, 3 both). */
int ce_bt_ms_mode(void);
void ce_bt_set_ms_mode(int mode);

/* The address as 12 upper-case hex digits. */
void ce_bt_address_text(uint64_t address, char out[13]);
#endif
