/*
 * Stand-in for the Windows user32.dll on Linux (Mono finds libuser32.so beside the assemblies
 * for "user32.dll"). Only the calls that a job's path makes, answered as a desktop with no
 * other windows: there is no top-level or child window to enumerate or find, and none is
 * active, focused or in the foreground; a hook is installed but no message ever reaches it.
 * Keys type what they type on a US keyboard layout. No other program holds the clipboard, which
 * has no formats on it; the caller may open it and close it again.
 */
#include <stdint.h>
#include <errno.h>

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

/* No top-level window of any class or title (CharSet.Auto: the ANSI entry under Mono). */
intptr_t FindWindowA(const char *lpClassName, const char *lpWindowName)
{
    (void)lpClassName;
    (void)lpWindowName;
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

/* The US layout: the characters a virtual key types, without and with Shift. */
#define VK_SHIFT 0x10
#define VK_CONTROL 0x11
#define VK_MENU 0x12

static const struct { uint8_t vk; char plain; char shifted; } usKeys[] =
{
    { 0x20, ' ', ' ' },
    { 0x30, '0', ')' }, { 0x31, '1', '!' }, { 0x32, '2', '@' }, { 0x33, '3', '#' }, { 0x34, '4', '$' },
    { 0x35, '5', '%' }, { 0x36, '6', '^' }, { 0x37, '7', '&' }, { 0x38, '8', '*' }, { 0x39, '9', '(' },
    { 0xBA, ';', ':' }, { 0xBB, '=', '+' }, { 0xBC, ',', '<' }, { 0xBD, '-', '_' }, { 0xBE, '.', '>' },
    { 0xBF, '/', '?' }, { 0xC0, '`', '~' }, { 0xDB, '[', '{' }, { 0xDC, '\\', '|' }, { 0xDD, ']', '}' },
    { 0xDE, '\'', '"' },
};

static char TypedBy(uint32_t vk, int shift)
{
    unsigned int i;

    if (vk >= 0x41 && vk <= 0x5A)
    {
        return (char)((shift ? 'A' : 'a') + (vk - 0x41));
    }
    for (i = 0; i < sizeof(usKeys) / sizeof(usKeys[0]); i++)
    {
        if (usKeys[i].vk == vk)
        {
            return shift ? usKeys[i].shifted : usKeys[i].plain;
        }
    }
    return 0;
}

/* The character a key types with the given key state; 0 when it types none (or Ctrl+Alt is held). */
int ToUnicode(uint32_t wVirtKey, uint32_t wScanCode, const uint8_t *lpKeyState, uint16_t *pwszBuff, int cchBuff, uint32_t wFlags)
{
    char typed;

    (void)wScanCode;
    (void)wFlags;
    if (lpKeyState != 0 && (lpKeyState[VK_CONTROL] & 0x80) && (lpKeyState[VK_MENU] & 0x80))
    {
        return 0;
    }
    typed = TypedBy(wVirtKey, lpKeyState != 0 && (lpKeyState[VK_SHIFT] & 0x80));
    if (typed == 0 || pwszBuff == 0 || cchBuff < 1)
    {
        return 0;
    }
    pwszBuff[0] = (uint16_t)typed;
    if (cchBuff > 1)
    {
        pwszBuff[1] = 0;
    }
    return 1;
}

/* The key that types a character: low byte the virtual key, high byte 1 with Shift; -1 if none. */
short VkKeyScanW(uint16_t ch)
{
    uint32_t vk;

    for (vk = 0x20; vk <= 0xDE; vk++)
    {
        if (TypedBy(vk, 0) == ch && ch != 0)
        {
            return (short)vk;
        }
        if (TypedBy(vk, 1) == ch && ch != 0)
        {
            return (short)(0x100 | vk);
        }
    }
    return -1;
}

short VkKeyScan(uint16_t ch)
{
    return VkKeyScanW(ch);
}

/* The clipboard: nobody else has it open or owns it, and it holds no formats. */
static int clipboardOpen = 0;

intptr_t GetOpenClipboardWindow(void)
{
    return 0;
}

intptr_t GetClipboardOwner(void)
{
    return 0;
}

int OpenClipboard(intptr_t hWndNewOwner)
{
    (void)hWndNewOwner;
    clipboardOpen = 1;
    return 1;
}

int CloseClipboard(void)
{
    if (!clipboardOpen)
    {
        return 0;
    }
    clipboardOpen = 0;
    return 1;
}

uint32_t EnumClipboardFormats(uint32_t format)
{
    (void)format;
    errno = 0;
    return 0;
}
