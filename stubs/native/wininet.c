/*
 * Stand-in for the Windows wininet.dll on Linux (Mono finds libwininet.so beside the assemblies
 * for "wininet.dll"). Only the calls that a job's path makes, answered as a desktop whose browser
 * session holds no cookies: InternetGetCookieEx finds none (ERROR_NO_MORE_ITEMS).
 */
#include <stdint.h>
#include <errno.h>

#define ERROR_NO_MORE_ITEMS 259

int InternetGetCookieExW(const uint16_t *lpszUrl, const uint16_t *lpszCookieName, uint16_t *lpszCookieData, uint32_t *lpdwSize, uint32_t dwFlags, void *lpReserved)
{
    (void)lpszUrl;
    (void)lpszCookieName;
    (void)lpszCookieData;
    (void)dwFlags;
    (void)lpReserved;
    if (lpdwSize != 0)
    {
        *lpdwSize = 0;
    }
    errno = ERROR_NO_MORE_ITEMS;
    return 0;
}

int InternetGetCookieEx(const uint16_t *lpszUrl, const uint16_t *lpszCookieName, uint16_t *lpszCookieData, uint32_t *lpdwSize, uint32_t dwFlags, void *lpReserved)
{
    return InternetGetCookieExW(lpszUrl, lpszCookieName, lpszCookieData, lpdwSize, dwFlags, lpReserved);
}
