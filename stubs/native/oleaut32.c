/*
 * Stand-in for the Windows oleaut32.dll on Linux (Mono finds liboleaut32.so beside the assemblies
 * for "oleaut32.dll"). Only the calls that a job's path makes: GetActiveObject answers as a
 * desktop on which no program has registered a running object (the running object table of
 * the ole32 stand-in is empty), so no class has an active object.
 */
#include <stdint.h>

typedef int32_t HRESULT;

#define MK_E_UNAVAILABLE ((HRESULT)0x800401E3)

HRESULT GetActiveObject(const void *rclsid, void *pvReserved, void **ppunk)
{
    (void)rclsid;
    (void)pvReserved;
    *ppunk = 0;
    return MK_E_UNAVAILABLE;
}
