/*
 * Stand-in for the Windows ole32.dll on Linux (Mono finds libole32.so beside the assemblies for
 * "ole32.dll"). Only the calls that a job's path makes, answered as a desktop on which no program
 * has registered a running object: GetRunningObjectTable hands out a table whose enumeration
 * is empty and in which no moniker is running (IsRunning). CreateFileMoniker gives a moniker
 * for a path, to ask the table about. CLSIDFromProgID gives each program id its own class id, derived from the name (the
 * classes of the Office stand-in are registered with no fixed ids).
 */
#include <stdint.h>
#include <stdlib.h>
#include <string.h>

typedef int32_t HRESULT;
typedef struct { uint32_t d1; uint16_t d2, d3; uint8_t d4[8]; } GUID;

#define S_OK ((HRESULT)0)
#define S_FALSE ((HRESULT)1)
#define E_NOTIMPL ((HRESULT)0x80004001)
#define E_NOINTERFACE ((HRESULT)0x80004002)
#define E_OUTOFMEMORY ((HRESULT)0x8007000E)
#define E_INVALIDARG ((HRESULT)0x80070057)

static const GUID IID_IUnknown = { 0x00000000, 0, 0, { 0xC0, 0, 0, 0, 0, 0, 0, 0x46 } };
static const GUID IID_IRunningObjectTable = { 0x00000010, 0, 0, { 0xC0, 0, 0, 0, 0, 0, 0, 0x46 } };
static const GUID IID_IEnumMoniker = { 0x00000102, 0, 0, { 0xC0, 0, 0, 0, 0, 0, 0, 0x46 } };
static const GUID IID_IMoniker = { 0x0000000F, 0, 0, { 0xC0, 0, 0, 0, 0, 0, 0, 0x46 } };
static const GUID IID_IPersistStream = { 0x00000109, 0, 0, { 0xC0, 0, 0, 0, 0, 0, 0, 0x46 } };
static const GUID IID_IPersist = { 0x0000010C, 0, 0, { 0xC0, 0, 0, 0, 0, 0, 0, 0x46 } };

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

/* No moniker is registered as running on this desktop. */
static HRESULT IsRunning(ComObject *self, void *pmkObjectName)
{
    (void)self;
    (void)pmkObjectName;
    return S_FALSE;
}

/* QueryInterface, AddRef, Release, Register, Revoke, IsRunning, GetObject, NoteChangeTime,
   GetTimeOfLastChange, EnumRunning */
static void *runningObjectTableVtbl[] = { QueryInterface, AddRef, Release, NotImplemented, NotImplemented, IsRunning,
    NotImplemented, NotImplemented, NotImplemented, EnumRunning };
static ComObject runningObjectTable = { runningObjectTableVtbl, &IID_IRunningObjectTable };

HRESULT GetRunningObjectTable(uint32_t reserved, ComObject **pprot)
{
    (void)reserved;
    *pprot = &runningObjectTable;
    return S_OK;
}

/* A file moniker: the path it names, counted references (each moniker is its own allocation). */
typedef struct FileMoniker
{
    void **vtbl;
    uint32_t references;
    uint16_t *path;
} FileMoniker;

static HRESULT MonikerQueryInterface(FileMoniker *self, const GUID *riid, void **ppv)
{
    if (memcmp(riid, &IID_IUnknown, sizeof(GUID)) == 0 || memcmp(riid, &IID_IMoniker, sizeof(GUID)) == 0
        || memcmp(riid, &IID_IPersistStream, sizeof(GUID)) == 0 || memcmp(riid, &IID_IPersist, sizeof(GUID)) == 0)
    {
        self->references++;
        *ppv = self;
        return S_OK;
    }
    *ppv = 0;
    return E_NOINTERFACE;
}

static uint32_t MonikerAddRef(FileMoniker *self)
{
    return ++self->references;
}

static uint32_t MonikerRelease(FileMoniker *self)
{
    uint32_t references = --self->references;
    if (references == 0)
    {
        free(self->path);
        free(self);
    }
    return references;
}

/* QueryInterface, AddRef, Release; IPersist: GetClassID; IPersistStream: IsDirty, Load, Save,
   GetSizeMax; IMoniker: BindToObject, BindToStorage, Reduce, ComposeWith, Enum, IsEqual, Hash,
   IsRunning, GetTimeOfLastChange, Inverse, CommonPrefixWith, RelativePathTo, GetDisplayName,
   ParseDisplayName, IsSystemMoniker */
static void *fileMonikerVtbl[] = { MonikerQueryInterface, MonikerAddRef, MonikerRelease, NotImplemented,
    NotImplemented, NotImplemented, NotImplemented, NotImplemented,
    NotImplemented, NotImplemented, NotImplemented, NotImplemented, NotImplemented, NotImplemented, NotImplemented,
    NotImplemented, NotImplemented, NotImplemented, NotImplemented, NotImplemented, NotImplemented,
    NotImplemented, NotImplemented };

HRESULT CreateFileMoniker(const uint16_t *lpszPathName, FileMoniker **ppmk)
{
    size_t length = 0;
    FileMoniker *moniker;

    if (ppmk == 0)
    {
        return E_INVALIDARG;
    }
    *ppmk = 0;
    if (lpszPathName == 0)
    {
        return E_INVALIDARG;
    }
    while (lpszPathName[length] != 0)
    {
        length++;
    }
    moniker = (FileMoniker *)malloc(sizeof(FileMoniker));
    if (moniker == 0)
    {
        return E_OUTOFMEMORY;
    }
    moniker->path = (uint16_t *)malloc((length + 1) * sizeof(uint16_t));
    if (moniker->path == 0)
    {
        free(moniker);
        return E_OUTOFMEMORY;
    }
    memcpy(moniker->path, lpszPathName, (length + 1) * sizeof(uint16_t));
    moniker->vtbl = fileMonikerVtbl;
    moniker->references = 1;
    *ppmk = moniker;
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
