/*
 * Stand-in for the Windows kernel32.dll on Linux (Mono maps "kernel32.dll" here through
 * FENDALIO.PlatformInvoke.dll.config). Only the calls that a job's path makes:
 * GetVersionEx answers as a plain Windows 10 desktop (a workstation, no service pack);
 * GetCurrentProcess gives the pseudo handle of the calling process, whose working set limits
 * SetProcessWorkingSetSize accepts (Linux keeps none to trim); GetCurrentThreadId is the
 * calling thread's id; LoadLibrary loads no Windows library (ERROR_MOD_NOT_FOUND).
 */
#define _GNU_SOURCE
#include <stdint.h>
#include <string.h>
#include <unistd.h>
#include <sys/syscall.h>
#include <errno.h>

typedef struct
{
    uint32_t dwOSVersionInfoSize;
    uint32_t dwMajorVersion;
    uint32_t dwMinorVersion;
    uint32_t dwBuildNumber;
    uint32_t dwPlatformId;
    uint16_t szCSDVersion[128];
    uint16_t wServicePackMajor;
    uint16_t wServicePackMinor;
    uint16_t wSuiteMask;
    uint8_t wProductType;
    uint8_t wReserved;
} OSVERSIONINFOEXW;

#define VER_PLATFORM_WIN32_NT 2
#define VER_NT_WORKSTATION 1
#define VER_SUITE_SINGLEUSERTS 0x0100

int GetVersionExW(OSVERSIONINFOEXW *info)
{
    uint32_t size;

    if (info == 0 || info->dwOSVersionInfoSize < sizeof(OSVERSIONINFOEXW))
    {
        return 0;
    }

    size = info->dwOSVersionInfoSize;
    memset(info, 0, sizeof(OSVERSIONINFOEXW));
    info->dwOSVersionInfoSize = size;
    info->dwMajorVersion = 10;
    info->dwMinorVersion = 0;
    info->dwBuildNumber = 19045;
    info->dwPlatformId = VER_PLATFORM_WIN32_NT;
    info->wSuiteMask = VER_SUITE_SINGLEUSERTS;
    info->wProductType = VER_NT_WORKSTATION;
    return 1;
}

intptr_t GetCurrentProcess(void)
{
    return (intptr_t)-1;
}

int SetProcessWorkingSetSize(intptr_t hProcess, uintptr_t dwMinimumWorkingSetSize, uintptr_t dwMaximumWorkingSetSize)
{
    (void)dwMinimumWorkingSetSize;
    (void)dwMaximumWorkingSetSize;
    return hProcess == (intptr_t)-1;
}

uint32_t GetCurrentThreadId(void)
{
    return (uint32_t)syscall(SYS_gettid);
}

#define ERROR_MOD_NOT_FOUND 126

intptr_t LoadLibraryW(const uint16_t *lpLibFileName)
{
    (void)lpLibFileName;
    errno = ERROR_MOD_NOT_FOUND;
    return 0;
}

intptr_t LoadLibraryA(const char *lpLibFileName)
{
    (void)lpLibFileName;
    errno = ERROR_MOD_NOT_FOUND;
    return 0;
}
