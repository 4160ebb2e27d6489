/* Stand-in for a real serial cable's modem lines, for the start and the tests only. Mono's
   SerialPort sets DTR and RTS through the TIOCMGET/TIOCMSET/TIOCMBIS/TIOCMBIC ioctls, which a
   pseudo-terminal refuses with ENOTTY. Loaded with LD_PRELOAD, this lets those four calls succeed
   there; every other call goes through unchanged. */
#define _GNU_SOURCE
#include <dlfcn.h>
#include <errno.h>
#include <stdarg.h>
#include <sys/ioctl.h>

int ioctl(int fd, unsigned long request, ...)
{
    static int (*real_ioctl)(int, unsigned long, void *);
    va_list args;
    void *arg;
    int result;

    va_start(args, request);
    arg = va_arg(args, void *);
    va_end(args);
    if (!real_ioctl)
        real_ioctl = (int (*)(int, unsigned long, void *))dlsym(RTLD_NEXT, "ioctl");
    result = real_ioctl(fd, request, arg);
    if (result == -1 && errno == ENOTTY
        && (request == TIOCMGET || request == TIOCMSET || request == TIOCMBIS || request == TIOCMBIC))
        return 0;
    return result;
}
