/*
 * Stand-in for the Windows oleaut32.dll on Linux (Mono finds liboleaut32.so beside the assemblies
 * for "oleaut32.dll"). Only the calls that a job's path makes: the active objects of this
 * desktop. A program registers its running application object for its class id
 * (RegisterActiveObject, as a started Excel does) and revokes it when it ends; GetActiveObject
 * hands out the first object still registered for the class, or MK_E_UNAVAILABLE when none is.
 */
#include <stdint.h>
#include <string.h>

typedef int32_t HRESULT;
typedef struct { uint32_t d1; uint16_t d2, d3; uint8_t d4[8]; } GUID;
typedef struct { void **vtbl; } IUnknown;

#define S_OK ((HRESULT)0)
#define E_INVALIDARG ((HRESULT)0x80070057)
#define E_OUTOFMEMORY ((HRESULT)0x8007000E)
#define MK_E_UNAVAILABLE ((HRESULT)0x800401E3)
#define MK_S_MONIKERALREADYREGISTERED ((HRESULT)0x000401E7)
#define ACTIVEOBJECT_WEAK 1
#define MAX_ACTIVE_OBJECTS 64

typedef struct
{
    uint32_t cookie;
    GUID clsid;
    IUnknown *object;
    int strong;
} ActiveObject;

static ActiveObject activeObjects[MAX_ACTIVE_OBJECTS];
static uint32_t nextCookie = 1;

static uint32_t AddRefObject(IUnknown *object)
{
    return ((uint32_t (*)(IUnknown *))object->vtbl[1])(object);
}

static uint32_t ReleaseObject(IUnknown *object)
{
    return ((uint32_t (*)(IUnknown *))object->vtbl[2])(object);
}

static ActiveObject *FindActive(const GUID *clsid)
{
    int i;
    ActiveObject *first = 0;

    for (i = 0; i < MAX_ACTIVE_OBJECTS; i++)
    {
        if (activeObjects[i].cookie != 0 && memcmp(&activeObjects[i].clsid, clsid, sizeof(GUID)) == 0
            && (first == 0 || activeObjects[i].cookie < first->cookie))
        {
            first = &activeObjects[i];
        }
    }
    return first;
}

HRESULT RegisterActiveObject(IUnknown *punk, const GUID *rclsid, uint32_t dwFlags, uint32_t *pdwRegister)
{
    int i;
    HRESULT hr;

    if (punk == 0 || rclsid == 0 || pdwRegister == 0)
    {
        return E_INVALIDARG;
    }
    /* A class already registered keeps its first object as the active one. */
    hr = FindActive(rclsid) != 0 ? MK_S_MONIKERALREADYREGISTERED : S_OK;
    for (i = 0; i < MAX_ACTIVE_OBJECTS; i++)
    {
        if (activeObjects[i].cookie == 0)
        {
            activeObjects[i].cookie = nextCookie++;
            activeObjects[i].clsid = *rclsid;
            activeObjects[i].object = punk;
            activeObjects[i].strong = (dwFlags & ACTIVEOBJECT_WEAK) == 0;
            if (activeObjects[i].strong)
            {
                AddRefObject(punk);
            }
            *pdwRegister = activeObjects[i].cookie;
            return hr;
        }
    }
    return E_OUTOFMEMORY;
}

HRESULT RevokeActiveObject(uint32_t dwRegister, void *pvReserved)
{
    int i;

    (void)pvReserved;
    for (i = 0; i < MAX_ACTIVE_OBJECTS; i++)
    {
        if (dwRegister != 0 && activeObjects[i].cookie == dwRegister)
        {
            IUnknown *object = activeObjects[i].object;
            int strong = activeObjects[i].strong;

            memset(&activeObjects[i], 0, sizeof(ActiveObject));
            if (strong)
            {
                ReleaseObject(object);
            }
            return S_OK;
        }
    }
    return E_INVALIDARG;
}

HRESULT GetActiveObject(const GUID *rclsid, void *pvReserved, IUnknown **ppunk)
{
    ActiveObject *active;

    (void)pvReserved;
    active = rclsid != 0 ? FindActive(rclsid) : 0;
    if (active == 0)
    {
        *ppunk = 0;
        return MK_E_UNAVAILABLE;
    }
    AddRefObject(active->object);
    *ppunk = active->object;
    return S_OK;
}
