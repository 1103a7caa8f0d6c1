/* Device stand-in for the serial-port jobs (SERIALPORT1_OPEN ...): a preload library that lets the modem-line
 * ioctls (TIOCMGET, TIOCMSET, TIOCMBIS, TIOCMBIC) succeed on a pseudo-terminal, which has no modem lines, so that
 * Mono's SerialPort.Open (DTR/RTS) works on one end of a socat pty pair in place of a serial device.
 * The build of stubs.csproj makes stubs/bin/Debug/net48/pty_modem.so (gcc); use it as LD_PRELOAD. */
#define _GNU_SOURCE
#include <dlfcn.h>
#include <errno.h>
#include <stdarg.h>
#include <stddef.h>
#include <sys/ioctl.h>

/* The lines as a connected peer shows them; DTR and RTS as the program sets them. */
static int lines_i = TIOCM_DSR | TIOCM_CTS | TIOCM_CD;

int ioctl(int fd, unsigned long request, ...)
{
    static int (*real_ioctl)(int, unsigned long, ...);
    va_list ap;
    void *arg;
    va_start(ap, request);
    arg = va_arg(ap, void *);
    va_end(ap);
    if (!real_ioctl) real_ioctl = (int (*)(int, unsigned long, ...))dlsym(RTLD_NEXT, "ioctl");
    int rc = real_ioctl(fd, request, arg);
    if (-1 == rc && ENOTTY == errno && NULL != arg) {
        switch (request) {
        case TIOCMGET: *(int *)arg = lines_i; return 0;
        case TIOCMSET: lines_i = *(int *)arg; return 0;
        case TIOCMBIS: lines_i |= *(int *)arg; return 0;
        case TIOCMBIC: lines_i &= ~*(int *)arg; return 0;
        }
    }
    return rc;
}
