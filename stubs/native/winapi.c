/*
 * Stand-in for two Windows DLL functions the program calls, so that it runs under Mono on
 * Linux. Built as libwininet.so and libuser32.so beside Jalrorix.exe, where Mono looks for
 * "wininet.dll" and "user32".
 *
 * InternetGetConnectedState (wininet.dll): reports whether a network interface other than
 *   loopback is up, as the Windows call reports whether the machine has a connection.
 * AnimateWindow (user32): the window animation itself is not rebuilt; it reports success.
 */
#include <ifaddrs.h>
#include <net/if.h>
#include <stddef.h>

int InternetGetConnectedState(int *flags, int reserved)
{
    struct ifaddrs *list, *it;
    int connected = 0;
    (void)reserved;
    if (flags != NULL)
        *flags = 0;
    if (getifaddrs(&list) != 0)
        return 0;
    for (it = list; it != NULL; it = it->ifa_next)
    {
        if ((it->ifa_flags & IFF_UP) && !(it->ifa_flags & IFF_LOOPBACK))
            connected = 1;
    }
    freeifaddrs(list);
    if (connected && flags != NULL)
        *flags = 0x02; /* INTERNET_CONNECTION_LAN */
    return connected;
}

int AnimateWindow(void *hwnd, int time, int flags)
{
    (void)hwnd;
    (void)time;
    (void)flags;
    return 1;
}
