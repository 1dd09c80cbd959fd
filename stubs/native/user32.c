/*
 * Stand-in for the Windows user32.dll on Linux (Mono finds libuser32.so beside the assemblies
 * for "user32.dll"). Only the calls that a job's path makes, answered as a desktop with no
 * other windows: there is no top-level or child window to enumerate or find, and none is
 * active, focused or in the foreground; a hook is installed but no message ever reaches it.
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

intptr_t FindWindowExW(intptr_t hwndParent, intptr_t hwndChildAfter, const void *lpszClass, const void *lpszWindow)
{
    (void)hwndParent;
    (void)hwndChildAfter;
    (void)lpszClass;
    (void)lpszWindow;
    return 0;
}

/* CharSet.Auto binds to the ANSI entry under Mono off Windows. */
intptr_t FindWindowExA(intptr_t hwndParent, intptr_t hwndChildAfter, const char *lpszClass, const char *lpszWindow)
{
    return FindWindowExW(hwndParent, hwndChildAfter, lpszClass, lpszWindow);
}

intptr_t GetActiveWindow(void)
{
    return 0;
}

intptr_t SetActiveWindow(intptr_t hWnd)
{
    (void)hWnd;
    return 0;
}

/* Each hook gets its own non-zero handle. */
static intptr_t lastHookHandle = 0;

intptr_t SetWindowsHookEx(int idHook, void *lpfn, intptr_t hmod, uint32_t dwThreadId)
{
    (void)idHook;
    (void)hmod;
    (void)dwThreadId;
    if (lpfn == 0)
    {
        return 0;
    }
    return __sync_add_and_fetch(&lastHookHandle, 1);
}

intptr_t SetWindowsHookExW(int idHook, void *lpfn, intptr_t hmod, uint32_t dwThreadId)
{
    return SetWindowsHookEx(idHook, lpfn, hmod, dwThreadId);
}

intptr_t SetWindowsHookExA(int idHook, void *lpfn, intptr_t hmod, uint32_t dwThreadId)
{
    return SetWindowsHookEx(idHook, lpfn, hmod, dwThreadId);
}

int UnhookWindowsHookEx(intptr_t hhk)
{
    return hhk != 0;
}

intptr_t CallNextHookEx(intptr_t hhk, int nCode, intptr_t wParam, intptr_t lParam)
{
    (void)hhk;
    (void)nCode;
    (void)wParam;
    (void)lParam;
    return 0;
}

/* No window, so no thread or process owns it. */
uint32_t GetWindowThreadProcessId(intptr_t hWnd, uint32_t *lpdwProcessId)
{
    (void)hWnd;
    if (lpdwProcessId != 0)
    {
        *lpdwProcessId = 0;
    }
    return 0;
}

intptr_t GetFocus(void)
{
    return 0;
}

intptr_t GetAncestor(intptr_t hwnd, uint32_t gaFlags)
{
    (void)hwnd;
    (void)gaFlags;
    return 0;
}

/* No window has a class name: the buffer gets an empty string. */
int GetClassNameW(intptr_t hWnd, uint16_t *lpClassName, int nMaxCount)
{
    (void)hWnd;
    if (lpClassName != 0 && nMaxCount > 0)
    {
        lpClassName[0] = 0;
    }
    return 0;
}

int GetClassNameA(intptr_t hWnd, char *lpClassName, int nMaxCount)
{
    (void)hWnd;
    if (lpClassName != 0 && nMaxCount > 0)
    {
        lpClassName[0] = 0;
    }
    return 0;
}
