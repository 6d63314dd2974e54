/* Stand-in for the serial port calls of the device's coredll.dll (CreateFileW on "COMn:", ReadFile, WriteFile,
   Get/SetCommState, SetCommTimeouts, PurgeComm; CloseHandle closes the port), used by the TelbeLix device API
   to reach its MPR reader module. A COM port is a host terminal device: the port's name maps to a path.
   CreateFile (1-byte name, used by the Bluetooth API) opens the same ports; a port bound to a paired Bluetooth
   device (coredll_bluetooth.c) reads and writes that device's data files instead.
   Reads: $DEVICE_STUB_DIR/comports.txt, lines "COM7=/dev/pts/3" (read when a port is opened). */
#include "coredll.h"
#include <errno.h>
#include <fcntl.h>
#include <poll.h>
#include <stdio.h>
#include <stdlib.h>
#include <string.h>
#include <strings.h>
#include <termios.h>
#include <time.h>
#include <unistd.h>

#define CE_HANDLE_COMM 0x434F
#define INVALID_HANDLE_VALUE ((HANDLE)(intptr_t)-1)

typedef struct { DWORD ReadIntervalTimeout, ReadTotalTimeoutMultiplier, ReadTotalTimeoutConstant,
                 WriteTotalTimeoutMultiplier, WriteTotalTimeoutConstant; } COMMTIMEOUTS;
typedef struct { DWORD DCBlength, BaudRate, Flags; uint16_t wReserved, XonLim, XoffLim;
                 uint8_t ByteSize, Parity, StopBits; char XonChar, XoffChar, ErrorChar, EofChar, EvtChar;
                 uint16_t wReserved1; } DCB;
typedef struct { int fd; DCB dcb; COMMTIMEOUTS timeouts; int wfd; } comm_port;

static void comm_close(void *o)
{
    comm_port *c = o;
    if (c->wfd != c->fd) close(c->wfd);
    close(c->fd);
    free(c);
}

/* The host path of a port named like "COM7:" from comports.txt; 0 when found. */
static int port_path(const char *name, char *out, size_t size)
{
    char path[1024], line[1024], key[64];
    snprintf(key, sizeof key, "%.*s=", (int)strcspn(name, ":"), name);
    FILE *f = fopen(ce_stub_path("comports.txt", path, sizeof path), "r");
    if (!f) return -1;
    int found = -1;
    while (found && fgets(line, sizeof line, f)) {
        line[strcspn(line, "\r\n")] = 0;
        if (!strncasecmp(line, key, strlen(key))) { snprintf(out, size, "%s", line + strlen(key)); found = 0; }
    }
    fclose(f);
    return found;
}

int ce_bt_port_files(const char *port, char *in, char *out, size_t size);

static HANDLE open_port(const char *n)
{
    char path[1024], out[1024];
    int fd, wfd, bt = strncasecmp(n, "COM", 3) ? -1 : ce_bt_port_files(n, path, out, sizeof path);
    if (bt > 0) { ce_set_last_error(bt); return INVALID_HANDLE_VALUE; }
    if (!bt) {
        fd = open(path, O_RDONLY | O_CREAT, 0644);
        wfd = open(out, O_WRONLY | O_CREAT | O_APPEND, 0644);
        if (fd < 0 || wfd < 0) { if (fd >= 0) close(fd); if (wfd >= 0) close(wfd); ce_set_last_error(2); return INVALID_HANDLE_VALUE; }
    } else {
        if (strncasecmp(n, "COM", 3) || port_path(n, path, sizeof path)) { ce_set_last_error(2); return INVALID_HANDLE_VALUE; }
        wfd = fd = open(path, O_RDWR | O_NOCTTY);
        if (fd < 0) { ce_set_last_error(errno == EBUSY ? 5 : 2); return INVALID_HANDLE_VALUE; }
        struct termios t;
        if (!tcgetattr(fd, &t)) { cfmakeraw(&t); tcsetattr(fd, TCSANOW, &t); }
    }
    comm_port *c = calloc(1, sizeof *c);
    c->fd = fd;
    c->wfd = wfd;
    c->dcb.DCBlength = sizeof(DCB); c->dcb.BaudRate = 9600; c->dcb.ByteSize = 8;
    ce_set_last_error(0);
    return ce_handle_new(CE_HANDLE_COMM, c, comm_close);
}

EXPORT HANDLE CreateFileW(const WCHAR *name, DWORD access, DWORD share, void *sec, DWORD disposition, DWORD flags, HANDLE tmpl)
{
    char n[256];
    ce_wide_to_utf8(name, n, sizeof n);
    return open_port(n);
}

EXPORT HANDLE CreateFile(const char *name, DWORD access, DWORD share, void *sec, DWORD disposition, DWORD flags, HANDLE tmpl)
{
    HANDLE h = open_port(name);
    errno = (int)ce_get_last_error();
    return h;
}

static comm_port *port(HANDLE h)
{
    comm_port *c = ce_handle_get(h, CE_HANDLE_COMM);
    if (!c) ce_set_last_error(6); /* ERROR_INVALID_HANDLE */
    return c;
}

static long long now_ms(void)
{
    struct timespec ts;
    clock_gettime(CLOCK_MONOTONIC, &ts);
    return ts.tv_sec * 1000LL + ts.tv_nsec / 1000000;
}

/* Returns when n bytes came or the total timeout (constant + multiplier * n) ran out; all zero waits for all n. */
EXPORT BOOL ReadFile(HANDLE h, uint8_t *buf, DWORD n, DWORD *got, void *overlapped)
{
    comm_port *c = port(h);
    if (!c) return 0;
    COMMTIMEOUTS t = c->timeouts;
    long long total = (long long)t.ReadTotalTimeoutConstant + (long long)t.ReadTotalTimeoutMultiplier * n;
    long long end = now_ms() + total;
    DWORD have = 0;
    while (have < n) {
        int wait = -1;
        if (total) { long long left = end - now_ms(); if (left <= 0) break; wait = (int)left; }
        struct pollfd p = { c->fd, POLLIN, 0 };
        int r = poll(&p, 1, wait);
        if (r < 0 && errno == EINTR) continue;
        if (r < 0) { ce_set_last_error(31); *got = have; return 0; }
        if (r == 0) break;
        ssize_t k = read(c->fd, buf + have, n - have);
        if (k > 0) have += (DWORD)k;
        else if (k < 0 && errno != EAGAIN && errno != EINTR) { ce_set_last_error(31); *got = have; return 0; }
        else usleep(1000);
    }
    if (got) *got = have;
    return 1;
}

EXPORT BOOL WriteFile(HANDLE h, const uint8_t *buf, DWORD n, DWORD *done, void *overlapped)
{
    comm_port *c = port(h);
    if (!c) return 0;
    DWORD sent = 0;
    while (sent < n) {
        ssize_t k = write(c->wfd, buf + sent, n - sent);
        if (k < 0 && errno == EINTR) continue;
        if (k < 0) { ce_set_last_error(29); break; }
        sent += (DWORD)k;
    }
    if (done) *done = sent;
    return sent == n;
}

EXPORT BOOL GetCommState(HANDLE h, DCB *dcb)
{
    comm_port *c = port(h);
    if (!c) return 0;
    *dcb = c->dcb;
    return 1;
}

EXPORT BOOL SetCommState(HANDLE h, const DCB *dcb)
{
    comm_port *c = port(h);
    if (!c) return 0;
    c->dcb = *dcb;
    return 1;
}

EXPORT BOOL SetCommTimeouts(HANDLE h, const COMMTIMEOUTS *t)
{
    comm_port *c = port(h);
    if (!c) return 0;
    c->timeouts = *t;
    return 1;
}

EXPORT BOOL PurgeComm(HANDLE h, DWORD flags)
{
    comm_port *c = port(h);
    if (!c) return 0;
    if (flags & 0x0008) tcflush(c->fd, TCIFLUSH);   /* PURGE_RXCLEAR */
    if (flags & 0x0004) tcflush(c->fd, TCOFLUSH);   /* PURGE_TXCLEAR */
    return 1;
}
