/*
 * Stand-in for the Windows user32.dll on Linux (Mono finds libuser32.so beside the assemblies
 * for "user32.dll"). Only the calls that a job's path makes, answered as a desktop with no
 * other windows: there is no top-level window to enumerate and none in the foreground.
 */
#include <stdint.h>

typedef int (*WNDENUMPROC)(intptr_t hwnd, intptr_t lParam);

int EnumWindows(WNDENUMPROC lpEnumFunc, intptr_t lParam)
{
    (void)lpEnumFunc;
    (void)lParam;
    return 1;
}

intptr_t GetForegroundWindow(void)
{
    return 0;
}

int SetForegroundWindow(intptr_t hWnd)
{
    (void)hWnd;
    return 0;
}
