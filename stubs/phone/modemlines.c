/* Preloaded (LD_PRELOAD) under the phone stand-in: Mono 6.8 sets DTR and RTS when it opens a
   serial port and fails on a pseudo-terminal, which has no modem lines (TIOCMGET and TIOCMSET
   answer ENOTTY). Only for those two requests, and only when the real call fails with ENOTTY,
   this makes the call succeed with no lines set. */
#define _GNU_SOURCE
#include <dlfcn.h>
#include <errno.h>
#include <stdarg.h>
#include <sys/ioctl.h>

int ioctl(int fd, unsigned long request, ...)
{
    static int (*real_ioctl)(int, unsigned long, ...);
    va_list args;
    void *arg;
    int result;

    va_start(args, request);
    arg = va_arg(args, void *);
    va_end(args);
    if (!real_ioctl)
        real_ioctl = (int (*)(int, unsigned long, ...))dlsym(RTLD_NEXT, "ioctl");
    result = real_ioctl(fd, request, arg);
    if (result == -1 && errno == ENOTTY && (request == TIOCMGET || request == TIOCMSET))
    {
        if (request == TIOCMGET)
            *(int *)arg = 0;
        return 0;
    }
    return result;
}
