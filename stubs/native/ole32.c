/*
 * Stand-in for the Windows ole32.dll on Linux (Mono finds libole32.so beside the assemblies for
 * "ole32.dll"). Only the calls that a job's path makes, answered as a desktop on which no program
 * has registered a running object: GetRunningObjectTable hands out a table whose enumeration
 * is empty. CLSIDFromProgID gives each program id its own class id, derived from the name (the
 * classes of the Office stand-in are registered with no fixed ids).
 */
#include <stdint.h>
#include <string.h>

typedef int32_t HRESULT;
typedef struct { uint32_t d1; uint16_t d2, d3; uint8_t d4[8]; } GUID;

#define S_OK ((HRESULT)0)
#define S_FALSE ((HRESULT)1)
#define E_NOTIMPL ((HRESULT)0x80004001)
#define E_NOINTERFACE ((HRESULT)0x80004002)

static const GUID IID_IUnknown = { 0x00000000, 0, 0, { 0xC0, 0, 0, 0, 0, 0, 0, 0x46 } };
static const GUID IID_IRunningObjectTable = { 0x00000010, 0, 0, { 0xC0, 0, 0, 0, 0, 0, 0, 0x46 } };
static const GUID IID_IEnumMoniker = { 0x00000102, 0, 0, { 0xC0, 0, 0, 0, 0, 0, 0, 0x46 } };

/* One static COM object per interface: a vtable pointer and the interface it answers for. */
typedef struct ComObject
{
    void **vtbl;
    const GUID *iid;
} ComObject;

static HRESULT QueryInterface(ComObject *self, const GUID *riid, void **ppv)
{
    if (memcmp(riid, &IID_IUnknown, sizeof(GUID)) == 0 || memcmp(riid, self->iid, sizeof(GUID)) == 0)
    {
        *ppv = self;
        return S_OK;
    }
    *ppv = 0;
    return E_NOINTERFACE;
}

/* The objects are static, so the reference count never ends them. */
static uint32_t AddRef(ComObject *self)
{
    (void)self;
    return 1;
}

static uint32_t Release(ComObject *self)
{
    (void)self;
    return 1;
}

static HRESULT NotImplemented(void)
{
    return E_NOTIMPL;
}

/* IEnumMoniker over no entries. */
static HRESULT EnumNext(ComObject *self, uint32_t celt, void **rgelt, uint32_t *pceltFetched)
{
    (void)self;
    (void)celt;
    (void)rgelt;
    if (pceltFetched != 0)
    {
        *pceltFetched = 0;
    }
    return S_FALSE;
}

static HRESULT EnumReset(ComObject *self)
{
    (void)self;
    return S_OK;
}

/* QueryInterface, AddRef, Release, Next, Skip, Reset, Clone */
static void *enumMonikerVtbl[] = { QueryInterface, AddRef, Release, EnumNext, NotImplemented, EnumReset, NotImplemented };
static ComObject enumMoniker = { enumMonikerVtbl, &IID_IEnumMoniker };

static HRESULT EnumRunning(ComObject *self, ComObject **ppenumMoniker)
{
    (void)self;
    *ppenumMoniker = &enumMoniker;
    return S_OK;
}

/* QueryInterface, AddRef, Release, Register, Revoke, IsRunning, GetObject, NoteChangeTime,
   GetTimeOfLastChange, EnumRunning */
static void *runningObjectTableVtbl[] = { QueryInterface, AddRef, Release, NotImplemented, NotImplemented, NotImplemented,
    NotImplemented, NotImplemented, NotImplemented, EnumRunning };
static ComObject runningObjectTable = { runningObjectTableVtbl, &IID_IRunningObjectTable };

HRESULT GetRunningObjectTable(uint32_t reserved, ComObject **pprot)
{
    (void)reserved;
    *pprot = &runningObjectTable;
    return S_OK;
}

/* FNV-1a over the UTF-16 name, case-insensitive for ASCII as program ids are. */
static uint64_t HashProgId(const uint16_t *progId, uint64_t hash)
{
    for (; *progId != 0; progId++)
    {
        uint16_t c = *progId;
        if (c >= 'A' && c <= 'Z')
        {
            c = (uint16_t)(c - 'A' + 'a');
        }
        hash = (hash ^ c) * 1099511628211ULL;
    }
    return hash;
}

#define CO_E_CLASSSTRING ((HRESULT)0x800401F3)

HRESULT CLSIDFromProgID(const uint16_t *lpszProgID, GUID *lpclsid)
{
    uint64_t high;
    uint64_t low;
    int i;

    if (lpszProgID == 0 || lpszProgID[0] == 0)
    {
        return CO_E_CLASSSTRING;
    }

    high = HashProgId(lpszProgID, 14695981039346656037ULL);
    low = HashProgId(lpszProgID, high);
    lpclsid->d1 = (uint32_t)(high >> 32);
    lpclsid->d2 = (uint16_t)(high >> 16);
    lpclsid->d3 = (uint16_t)high;
    for (i = 0; i < 8; i++)
    {
        lpclsid->d4[i] = (uint8_t)(low >> (8 * i));
    }
    return S_OK;
}
