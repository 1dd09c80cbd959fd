/*
 * Holds the startup and teardown state for a module that mixes native and managed code, together
 * with small pointer-level helpers that the rest of the module calls. Loading goes through
 * InitializeLanguageSupport. It counts the load in nt inside a constrained region and keeps a
 * stage message in a GC handle. On failure it unwinds through Cleanup and rethrows as
 * ModuleLoadException. DomainUnload and UninitializeDefaultDomain reverse the startup work. A
 * reference-counted lock is created through InitializeLock before _initatexit_m and
 * _initatexit_app_domain allocate their 256-byte encoded exit lists. The remaining Init and Get
 * methods zero or fill the first pointer-sized slot of wrapper structs and forward to helpers with
 * fixed numeric arguments, returning the helpers' int results.
 */
using System;
using System.Runtime.CompilerServices;
using System.Runtime.ConstrainedExecution;
using System.Runtime.InteropServices;
using System.Security;
using System.Threading;
using ATL;
using b;
using msclr.interop.details;
using std;
using Word;

internal partial class Module1
{
    /// <summary>
    /// FixedAddressValueType keeps each of these statics at one address for the life of the domain,
    /// so native code can hold a pointer to them; the Progress.State fields are put back to
    /// NotStarted by the Reset methods below.
    /// </summary>
    [FixedAddressValueType]
    internal static Progress.State DomainInitializedVtables;
    [FixedAddressValueType]
    internal static bool DomainIsDefault;
    [FixedAddressValueType]
    internal static Progress.State DomainInitializedPerAppDomain;
    [FixedAddressValueType]
    internal static Progress.State DomainInitializedNative;
    /// <summary>
    /// DomainUnload sets this to 1 through Interlocked.Exchange and uses the old value to tell
    /// whether it is the first unload. The teardown therefore runs at most once until
    /// ResetDomainUninitialized clears it.
    /// </summary>
    [FixedAddressValueType]
    internal static int DomainUninitialized;
    /// <summary>
    /// DomainUnload does nothing while this is 0.
    /// </summary>
    [FixedAddressValueType]
    internal static int DomainInitialized;
    [FixedAddressValueType]
    internal static Progress.State DomainInitializedPerProcess;
    /// <summary>
    /// Capacity of the domain exit list in entries, set to 32 by _initatexit_app_domain for its
    /// 256-byte buffer.
    /// </summary>
    [FixedAddressValueType]
    internal static ulong __exit_list_size_app_domain;
    /// <summary>
    /// Start of the domain exit list, stored as an EncodePointer result rather than a raw address.
    /// </summary>
    [FixedAddressValueType]
    internal static unsafe delegate*<void>* __onexitbegin_app_domain;
    /// <summary>
    /// End of the domain exit list; _initatexit_app_domain sets it equal to the start, which leaves
    /// the list empty.
    /// </summary>
    [FixedAddressValueType]
    internal static unsafe delegate*<void>* __onexitend_app_domain;
    /// <summary>
    /// Number of outstanding AddLockRef calls; RemoveLockRef calls we() when this falls to 0.
    /// </summary>
    [FixedAddressValueType]
    internal static int LockRefCount;
    /// <summary>
    /// Raw GCHandle value read by GetLockHandle; null means no handle, and AddLockRef clears it
    /// whenever it creates the lock afresh.
    /// </summary>
    [FixedAddressValueType]
    internal static unsafe void* LockHandle;

    [DllImport("KERNEL32.dll", EntryPoint="DecodePointer", CallingConvention=CallingConvention.StdCall)]
    [ReliabilityContract(Consistency.WillNotCorruptState, Cer.Success)]
    [SecurityCritical]
    [SuppressUnmanagedCodeSecurity]
    public static unsafe extern void* DecodePointer(void* Ptr);
    [DllImport("MSVCR100.dll", EntryPoint="_encoded_null", CallingConvention=CallingConvention.Cdecl)]
    [ReliabilityContract(Consistency.WillNotCorruptState, Cer.Success)]
    [SecurityCritical]
    [SuppressUnmanagedCodeSecurity]
    public static unsafe extern void* _encoded_null();
    /// <summary>
    /// Both exit-list initialisers store their buffer start through this call, so those values must
    /// pass through DecodePointer before they are dereferenced.
    /// </summary>
    [DllImport("KERNEL32.dll", EntryPoint="EncodePointer", CallingConvention=CallingConvention.StdCall)]
    [ReliabilityContract(Consistency.WillNotCorruptState, Cer.Success)]
    [SecurityCritical]
    [SuppressUnmanagedCodeSecurity]
    public static unsafe extern void* EncodePointer(void* Ptr);
    [DllImport("", CallingConvention=CallingConvention.Cdecl, EntryPoint="", SetLastError=true)]
    [MethodImpl(MethodImplOptions.Unmanaged)]
    [SuppressUnmanagedCodeSecurity]
    internal static unsafe extern int memcpy_s(void* p0, ulong p1, void* p2, ulong p3);
    [DllImport("", CallingConvention=CallingConvention.Cdecl, EntryPoint="", SetLastError=true)]
    [MethodImpl(MethodImplOptions.Unmanaged)]
    [SuppressUnmanagedCodeSecurity]
    internal static unsafe extern int VariantChangeType(tagVARIANT* p0, tagVARIANT* p1, ushort p2, ushort p3);
    [DllImport("", CallingConvention=CallingConvention.Cdecl, EntryPoint="", SetLastError=true)]
    [MethodImpl(MethodImplOptions.Unmanaged)]
    [SuppressUnmanagedCodeSecurity]
    internal static unsafe extern void VariantInit(tagVARIANT* p0);
    [DllImport("", CallingConvention=CallingConvention.Cdecl, EntryPoint="", SetLastError=true)]
    [MethodImpl(MethodImplOptions.Unmanaged)]
    [SuppressUnmanagedCodeSecurity]
    internal static unsafe extern int VariantClear(tagVARIANT* p0);
    [DllImport("", CallingConvention=CallingConvention.Cdecl, EntryPoint="", SetLastError=true)]
    [MethodImpl(MethodImplOptions.Unmanaged)]
    [SuppressUnmanagedCodeSecurity]
    internal static unsafe extern uint SysStringByteLen(char* p0);
    [DllImport("", CallingConvention=CallingConvention.Cdecl, EntryPoint="", SetLastError=true)]
    [MethodImpl(MethodImplOptions.Unmanaged)]
    [SuppressUnmanagedCodeSecurity]
    internal static unsafe extern char* SysAllocStringByteLen(sbyte* p0, uint p1);
    [DllImport("", CallingConvention=CallingConvention.Cdecl, EntryPoint="", SetLastError=true)]
    [MethodImpl(MethodImplOptions.Unmanaged)]
    [SuppressUnmanagedCodeSecurity]
    internal static unsafe extern void _CxxThrowException(void* p0, _s__ThrowInfo* p1);
    [DllImport("", CallingConvention=CallingConvention.Cdecl, EntryPoint="", SetLastError=true)]
    [MethodImpl(MethodImplOptions.Unmanaged)]
    [SuppressUnmanagedCodeSecurity]
    internal static unsafe extern void delete(void* p0);
    [DllImport("", CallingConvention=CallingConvention.Cdecl, EntryPoint="", SetLastError=true)]
    [MethodImpl(MethodImplOptions.Unmanaged)]
    [SuppressUnmanagedCodeSecurity]
    internal static unsafe extern void wn(void* p0);
    [DllImport("", CallingConvention=CallingConvention.Cdecl, EntryPoint="", SetLastError=true)]
    [MethodImpl(MethodImplOptions.Unmanaged)]
    [SuppressUnmanagedCodeSecurity]
    internal static unsafe extern int VariantCopy(tagVARIANT* p0, tagVARIANT* p1);
    [MethodImpl(MethodImplOptions.Unmanaged | MethodImplOptions.PreserveSig)]
    [SuppressUnmanagedCodeSecurity]
    internal static unsafe extern void* wo(ulong p0);
    [DllImport("", CallingConvention=CallingConvention.Cdecl, EntryPoint="", SetLastError=true)]
    [MethodImpl(MethodImplOptions.Unmanaged)]
    [SuppressUnmanagedCodeSecurity]
    internal static unsafe extern std.av* wp(std.av* p0);
    [DllImport("", CallingConvention=CallingConvention.Cdecl, EntryPoint="", SetLastError=true)]
    [MethodImpl(MethodImplOptions.Unmanaged)]
    [SuppressUnmanagedCodeSecurity]
    internal static unsafe extern std.aw* wq(std.aw* p0, std.ax* p1, int p2);
    [DllImport("", CallingConvention=CallingConvention.Cdecl, EntryPoint="", SetLastError=true)]
    [MethodImpl(MethodImplOptions.Unmanaged)]
    [SuppressUnmanagedCodeSecurity]
    internal static unsafe extern std.ax* wr(std.ax* p0);
    [DllImport("", CallingConvention=CallingConvention.Cdecl, EntryPoint="", SetLastError=true)]
    [MethodImpl(MethodImplOptions.Unmanaged)]
    [SuppressUnmanagedCodeSecurity]
    internal static unsafe extern long ws(std.ax* p0, char* p1, long p2);
    [DllImport("", CallingConvention=CallingConvention.Cdecl, EntryPoint="", SetLastError=true)]
    [MethodImpl(MethodImplOptions.Unmanaged)]
    [SuppressUnmanagedCodeSecurity]
    [return: MarshalAs(UnmanagedType.U2)]
    internal static unsafe extern char wt(std.av* p0);
    [DllImport("", CallingConvention=CallingConvention.Cdecl, EntryPoint="", SetLastError=true)]
    [MethodImpl(MethodImplOptions.Unmanaged)]
    [SuppressUnmanagedCodeSecurity]
    internal static unsafe extern long wu(std.ios_base* p0, long p1);
    [DllImport("", CallingConvention=CallingConvention.Cdecl, EntryPoint="", SetLastError=true)]
    [MethodImpl(MethodImplOptions.Unmanaged)]
    [SuppressUnmanagedCodeSecurity]
    internal static unsafe extern ushort wv(std.ax* p0, [MarshalAs(UnmanagedType.U2)] char p1);
    [DllImport("", CallingConvention=CallingConvention.Cdecl, EntryPoint="", SetLastError=true)]
    [MethodImpl(MethodImplOptions.Unmanaged)]
    [SuppressUnmanagedCodeSecurity]
    [return: MarshalAs(UnmanagedType.U1)]
    internal static unsafe extern bool ww();
    [DllImport("", CallingConvention=CallingConvention.Cdecl, EntryPoint="", SetLastError=true)]
    [MethodImpl(MethodImplOptions.Unmanaged)]
    [SuppressUnmanagedCodeSecurity]
    internal static unsafe extern int wx(std.ios_base* p0);
    [DllImport("", CallingConvention=CallingConvention.Cdecl, EntryPoint="", SetLastError=true)]
    [MethodImpl(MethodImplOptions.Unmanaged)]
    [SuppressUnmanagedCodeSecurity]
    internal static unsafe extern void wy(std.az* p0);
    [DllImport("", CallingConvention=CallingConvention.Cdecl, EntryPoint="", SetLastError=true)]
    [MethodImpl(MethodImplOptions.Unmanaged)]
    [SuppressUnmanagedCodeSecurity]
    internal static unsafe extern std.ax* wz(std.av* p0);
    [DllImport("", CallingConvention=CallingConvention.Cdecl, EntryPoint="", SetLastError=true)]
    [MethodImpl(MethodImplOptions.Unmanaged)]
    [SuppressUnmanagedCodeSecurity]
    internal static unsafe extern std.az* xa(std.az* p0);
    [DllImport("", CallingConvention=CallingConvention.Cdecl, EntryPoint="", SetLastError=true)]
    [MethodImpl(MethodImplOptions.Unmanaged)]
    [SuppressUnmanagedCodeSecurity]
    internal static unsafe extern std.az* xb(std.av* p0);
    [DllImport("", CallingConvention=CallingConvention.Cdecl, EntryPoint="", SetLastError=true)]
    [MethodImpl(MethodImplOptions.Unmanaged)]
    [SuppressUnmanagedCodeSecurity]
    [return: MarshalAs(UnmanagedType.U1)]
    internal static unsafe extern bool xc(std.ios_base* p0);
    [DllImport("", CallingConvention=CallingConvention.Cdecl, EntryPoint="", SetLastError=true)]
    [MethodImpl(MethodImplOptions.Unmanaged)]
    [SuppressUnmanagedCodeSecurity]
    internal static unsafe extern long wu(std.ios_base* p0);
    [DllImport("", CallingConvention=CallingConvention.Cdecl, EntryPoint="", SetLastError=true)]
    [MethodImpl(MethodImplOptions.Unmanaged)]
    [SuppressUnmanagedCodeSecurity]
    internal static unsafe extern void xd(std.av* p0, int p1, [MarshalAs(UnmanagedType.U1)] bool p2);
    [DllImport("", CallingConvention=CallingConvention.Cdecl, EntryPoint="", SetLastError=true)]
    [MethodImpl(MethodImplOptions.Unmanaged)]
    [SuppressUnmanagedCodeSecurity]
    internal static unsafe extern void xe(sbyte* p0);
    [DllImport("", CallingConvention=CallingConvention.Cdecl, EntryPoint="", SetLastError=true)]
    [MethodImpl(MethodImplOptions.Unmanaged)]
    [SuppressUnmanagedCodeSecurity]
    internal static unsafe extern void xf(sbyte* p0);
    [DllImport("", CallingConvention=CallingConvention.Cdecl, EntryPoint="", SetLastError=true)]
    [MethodImpl(MethodImplOptions.Unmanaged)]
    [SuppressUnmanagedCodeSecurity]
    internal static unsafe extern void __CxxUnregisterExceptionObject(void* p0, int p1);
    [DllImport("", CallingConvention=CallingConvention.Cdecl, EntryPoint="", SetLastError=true)]
    [MethodImpl(MethodImplOptions.Unmanaged)]
    [SuppressUnmanagedCodeSecurity]
    internal static extern int __CxxQueryExceptionSize();
    [DllImport("", CallingConvention=CallingConvention.Cdecl, EntryPoint="", SetLastError=true)]
    [MethodImpl(MethodImplOptions.Unmanaged)]
    [SuppressUnmanagedCodeSecurity]
    internal static unsafe extern int __CxxDetectRethrow(void* p0);
    [DllImport("", CallingConvention=CallingConvention.Cdecl, EntryPoint="", SetLastError=true)]
    [MethodImpl(MethodImplOptions.Unmanaged)]
    [SuppressUnmanagedCodeSecurity]
    internal static unsafe extern int __CxxRegisterExceptionObject(void* p0, void* p1);
    [DllImport("", CallingConvention=CallingConvention.Cdecl, EntryPoint="", SetLastError=true)]
    [MethodImpl(MethodImplOptions.Unmanaged)]
    [SuppressUnmanagedCodeSecurity]
    internal static unsafe extern int __CxxExceptionFilter(void* p0, void* p1, int p2, void* p3);
    [DllImport("", CallingConvention=CallingConvention.Cdecl, EntryPoint="", SetLastError=true)]
    [MethodImpl(MethodImplOptions.Unmanaged)]
    [SuppressUnmanagedCodeSecurity]
    internal static unsafe extern void* memmove(void* p0, void* p1, ulong p2);
    [DllImport("", CallingConvention=CallingConvention.Cdecl, EntryPoint="", SetLastError=true)]
    [MethodImpl(MethodImplOptions.Unmanaged)]
    [SuppressUnmanagedCodeSecurity]
    internal static unsafe extern void xg(std.aw* p0);
    [DllImport("", CallingConvention=CallingConvention.Cdecl, EntryPoint="", SetLastError=true)]
    [MethodImpl(MethodImplOptions.Unmanaged)]
    [SuppressUnmanagedCodeSecurity]
    internal static unsafe extern void* @new(ulong p0);
    [DllImport("", CallingConvention=CallingConvention.Cdecl, EntryPoint="", SetLastError=true)]
    [MethodImpl(MethodImplOptions.Unmanaged)]
    [SuppressUnmanagedCodeSecurity]
    internal static unsafe extern std.exception* xh(std.exception* p0, sbyte** p1);
    [DllImport("", CallingConvention=CallingConvention.Cdecl, EntryPoint="", SetLastError=true)]
    [MethodImpl(MethodImplOptions.Unmanaged)]
    [SuppressUnmanagedCodeSecurity]
    internal static unsafe extern void xi(std.exception* p0);
    [DllImport("", CallingConvention=CallingConvention.Cdecl, EntryPoint="", SetLastError=true)]
    [MethodImpl(MethodImplOptions.Unmanaged)]
    [SuppressUnmanagedCodeSecurity]
    internal static unsafe extern std.exception* xh(std.exception* p0, std.exception* p1);
    [DllImport("", CallingConvention=CallingConvention.Cdecl, EntryPoint="", SetLastError=true)]
    [MethodImpl(MethodImplOptions.Unmanaged)]
    [SuppressUnmanagedCodeSecurity]
    internal static unsafe extern char* xj(std.ax* p0);
    [DllImport("", CallingConvention=CallingConvention.Cdecl, EntryPoint="", SetLastError=true)]
    [MethodImpl(MethodImplOptions.Unmanaged)]
    [SuppressUnmanagedCodeSecurity]
    internal static unsafe extern void xk(std.ax* p0, int p1);
    [DllImport("", CallingConvention=CallingConvention.Cdecl, EntryPoint="", SetLastError=true)]
    [MethodImpl(MethodImplOptions.Unmanaged)]
    [SuppressUnmanagedCodeSecurity]
    internal static unsafe extern void xl(std.ax* p0, char* p1, char* p2, char* p3);
    [DllImport("", CallingConvention=CallingConvention.Cdecl, EntryPoint="", SetLastError=true)]
    [MethodImpl(MethodImplOptions.Unmanaged)]
    [SuppressUnmanagedCodeSecurity]
    internal static unsafe extern char* xm(std.ax* p0);
    [DllImport("", CallingConvention=CallingConvention.Cdecl, EntryPoint="", SetLastError=true)]
    [MethodImpl(MethodImplOptions.Unmanaged)]
    [SuppressUnmanagedCodeSecurity]
    internal static unsafe extern char* xn(std.ax* p0);
    [DllImport("", CallingConvention=CallingConvention.Cdecl, EntryPoint="", SetLastError=true)]
    [MethodImpl(MethodImplOptions.Unmanaged)]
    [SuppressUnmanagedCodeSecurity]
    internal static unsafe extern void xo(std.ax* p0, int p1);
    [DllImport("", CallingConvention=CallingConvention.Cdecl, EntryPoint="", SetLastError=true)]
    [MethodImpl(MethodImplOptions.Unmanaged)]
    [SuppressUnmanagedCodeSecurity]
    internal static unsafe extern void xp(std.ax* p0);
    [DllImport("", CallingConvention=CallingConvention.Cdecl, EntryPoint="", SetLastError=true)]
    [MethodImpl(MethodImplOptions.Unmanaged)]
    [SuppressUnmanagedCodeSecurity]
    internal static unsafe extern char* xq(std.ax* p0);
    [DllImport("", CallingConvention=CallingConvention.Cdecl, EntryPoint="", SetLastError=true)]
    [MethodImpl(MethodImplOptions.Unmanaged)]
    [SuppressUnmanagedCodeSecurity]
    internal static unsafe extern char* xr(std.ax* p0);
    [DllImport("", CallingConvention=CallingConvention.Cdecl, EntryPoint="", SetLastError=true)]
    [MethodImpl(MethodImplOptions.Unmanaged)]
    [SuppressUnmanagedCodeSecurity]
    internal static unsafe extern char* xs(std.ax* p0);
    [DllImport("", CallingConvention=CallingConvention.Cdecl, EntryPoint="", SetLastError=true)]
    [MethodImpl(MethodImplOptions.Unmanaged)]
    [SuppressUnmanagedCodeSecurity]
    internal static unsafe extern char* xt(std.ax* p0);
    [DllImport("", CallingConvention=CallingConvention.Cdecl, EntryPoint="", SetLastError=true)]
    [MethodImpl(MethodImplOptions.Unmanaged)]
    [SuppressUnmanagedCodeSecurity]
    internal static unsafe extern void xu(std.ax* p0, char* p1, char* p2, char* p3);
    [DllImport("", CallingConvention=CallingConvention.Cdecl, EntryPoint="", SetLastError=true)]
    [MethodImpl(MethodImplOptions.Unmanaged)]
    [SuppressUnmanagedCodeSecurity]
    internal static unsafe extern void xl(std.ax* p0, char* p1, char* p2);
    [DllImport("", CallingConvention=CallingConvention.Cdecl, EntryPoint="", SetLastError=true)]
    [MethodImpl(MethodImplOptions.Unmanaged)]
    [SuppressUnmanagedCodeSecurity]
    internal static unsafe extern void xv(std.av* p0);
    [DllImport("", CallingConvention=CallingConvention.Cdecl, EntryPoint="", SetLastError=true)]
    [MethodImpl(MethodImplOptions.Unmanaged)]
    [SuppressUnmanagedCodeSecurity]
    internal static unsafe extern void free(void* p0);
    [DllImport("", CallingConvention=CallingConvention.Cdecl, EntryPoint="", SetLastError=true)]
    [MethodImpl(MethodImplOptions.Unmanaged)]
    [SuppressUnmanagedCodeSecurity]
    internal static unsafe extern char* SysAllocStringLen(char* p0, uint p1);
    [DllImport("", CallingConvention=CallingConvention.Cdecl, EntryPoint="", SetLastError=true)]
    [MethodImpl(MethodImplOptions.Unmanaged)]
    [SuppressUnmanagedCodeSecurity]
    internal static unsafe extern int MultiByteToWideChar(uint p0, uint p1, sbyte* p2, int p3, char* p4, int p5);
    [DllImport("", CallingConvention=CallingConvention.Cdecl, EntryPoint="", SetLastError=true)]
    [MethodImpl(MethodImplOptions.Unmanaged)]
    [SuppressUnmanagedCodeSecurity]
    internal static unsafe extern void SysFreeString(char* p0);
    [DllImport("", CallingConvention=CallingConvention.Cdecl, EntryPoint="", SetLastError=true)]
    [MethodImpl(MethodImplOptions.Unmanaged)]
    [SuppressUnmanagedCodeSecurity]
    internal static unsafe extern int xw(std.ios_base* p0, int p1, int p2);
    [DllImport("", CallingConvention=CallingConvention.Cdecl, EntryPoint="", SetLastError=true)]
    [MethodImpl(MethodImplOptions.Unmanaged)]
    [SuppressUnmanagedCodeSecurity]
    internal static unsafe extern std.az* xx(std.az* p0, int p1);
    [DllImport("", CallingConvention=CallingConvention.Cdecl, EntryPoint="", SetLastError=true)]
    [MethodImpl(MethodImplOptions.Unmanaged)]
    [SuppressUnmanagedCodeSecurity]
    internal static unsafe extern std.az* abz(std.az* p0, int p1);
    [DllImport("", CallingConvention=CallingConvention.Cdecl, EntryPoint="", SetLastError=true)]
    [MethodImpl(MethodImplOptions.Unmanaged)]
    [SuppressUnmanagedCodeSecurity]
    internal static unsafe extern std.az* xx(std.az* p0, uint p1);
    [DllImport("", CallingConvention=CallingConvention.Cdecl, EntryPoint="", SetLastError=true)]
    [MethodImpl(MethodImplOptions.Unmanaged)]
    [SuppressUnmanagedCodeSecurity]
    internal static unsafe extern void* LocalFree(void* p0);
    [DllImport("", CallingConvention=CallingConvention.Cdecl, EntryPoint="", SetLastError=true)]
    [MethodImpl(MethodImplOptions.Unmanaged)]
    [SuppressUnmanagedCodeSecurity]
    internal static unsafe extern void DeleteCriticalSection(_RTL_CRITICAL_SECTION* p0);
    [DllImport("", CallingConvention=CallingConvention.Cdecl, EntryPoint="", SetLastError=true)]
    [MethodImpl(MethodImplOptions.Unmanaged)]
    [SuppressUnmanagedCodeSecurity]
    internal static unsafe extern void* LocalAlloc(uint p0, ulong p1);
    [DllImport("", CallingConvention=CallingConvention.Cdecl, EntryPoint="", SetLastError=true)]
    [MethodImpl(MethodImplOptions.Unmanaged)]
    [SuppressUnmanagedCodeSecurity]
    internal static extern uint GetLastError();
    [DllImport("", CallingConvention=CallingConvention.Cdecl, EntryPoint="", SetLastError=true)]
    [MethodImpl(MethodImplOptions.Unmanaged)]
    [SuppressUnmanagedCodeSecurity]
    internal static unsafe extern int lstrlenW(char* p0);
    [DllImport("", CallingConvention=CallingConvention.Cdecl, EntryPoint="", SetLastError=true)]
    [MethodImpl(MethodImplOptions.Unmanaged)]
    [SuppressUnmanagedCodeSecurity]
    internal static unsafe extern int GetTimeFormatW(uint p0, uint p1, _SYSTEMTIME* p2, char* p3, char* p4, int p5);
    [DllImport("", CallingConvention=CallingConvention.Cdecl, EntryPoint="", SetLastError=true)]
    [MethodImpl(MethodImplOptions.Unmanaged)]
    [SuppressUnmanagedCodeSecurity]
    internal static unsafe extern uint FormatMessageW(uint p0, void* p1, uint p2, uint p3, char* p4, uint p5, sbyte** p6);
    [DllImport("", CallingConvention=CallingConvention.Cdecl, EntryPoint="", SetLastError=true)]
    [MethodImpl(MethodImplOptions.Unmanaged)]
    [SuppressUnmanagedCodeSecurity]
    internal static unsafe extern int WideCharToMultiByte(uint p0, uint p1, char* p2, int p3, sbyte* p4, int p5, sbyte* p6, int* p7);
    [DllImport("", CallingConvention=CallingConvention.Cdecl, EntryPoint="", SetLastError=true)]
    [MethodImpl(MethodImplOptions.Unmanaged)]
    [SuppressUnmanagedCodeSecurity]
    internal static unsafe extern int GetDateFormatW(uint p0, uint p1, _SYSTEMTIME* p2, char* p3, char* p4, int p5);
    [DllImport("", CallingConvention=CallingConvention.Cdecl, EntryPoint="", SetLastError=true)]
    [MethodImpl(MethodImplOptions.Unmanaged)]
    [SuppressUnmanagedCodeSecurity]
    internal static unsafe extern int memmove_s(void* p0, ulong p1, void* p2, ulong p3);
    [MethodImpl(MethodImplOptions.Unmanaged | MethodImplOptions.PreserveSig)]
    [SuppressUnmanagedCodeSecurity]
    internal static unsafe extern void* _getFiberPtrId();
    [DllImport("", CallingConvention=CallingConvention.Cdecl, EntryPoint="", SetLastError=true)]
    [MethodImpl(MethodImplOptions.Unmanaged)]
    [SuppressUnmanagedCodeSecurity]
    internal static extern void _amsg_exit(int p0);
    [MethodImpl(MethodImplOptions.Unmanaged | MethodImplOptions.PreserveSig)]
    [SuppressUnmanagedCodeSecurity]
    internal static extern void __security_init_cookie();
    [DllImport("", CallingConvention=CallingConvention.Cdecl, EntryPoint="", SetLastError=true)]
    [MethodImpl(MethodImplOptions.Unmanaged)]
    [SuppressUnmanagedCodeSecurity]
    internal static extern void Sleep(uint p0);
    [DllImport("", CallingConvention=CallingConvention.Cdecl, EntryPoint="", SetLastError=true)]
    [MethodImpl(MethodImplOptions.Unmanaged)]
    [SuppressUnmanagedCodeSecurity]
    internal static extern void _cexit();
    [DllImport("", CallingConvention=CallingConvention.Cdecl, EntryPoint="", SetLastError=true)]
    [MethodImpl(MethodImplOptions.Unmanaged)]
    [SuppressUnmanagedCodeSecurity]
    internal static unsafe extern int __FrameUnwindFilter(_EXCEPTION_POINTERS* p0);
    [DllImport("", CallingConvention=CallingConvention.Cdecl, EntryPoint="", SetLastError=true)]
    [MethodImpl(MethodImplOptions.Unmanaged)]
    [SuppressUnmanagedCodeSecurity]
    internal static extern void terminate();
    /// <summary>
    /// Writes 0 into the first 8 bytes of f, its pointer-sized slot, so a getter such as
    /// GetDocumentBookmarks can fill it later; f is returned for chaining.
    /// </summary>
    internal static unsafe BookmarksWrapper* InitBookmarks(BookmarksWrapper* f)
    {
        *(long*)f = 0L;
        return f;
    }

    /// <summary>
    /// Copies _N bytes from _S2 into _S1, whose capacity is _S1max, and turns the nonzero return
    /// codes of memcpy_s into a call to ov with a negative value chosen per code.
    /// </summary>
    internal static unsafe void CheckedMemcpy(void* _S1, ulong _S1max, void* _S2, ulong _N)
    {
        // memcpy_s checks the sizes before it copies, so a destination smaller than _N produces a
        // nonzero code here instead of a write past _S1max bytes.
        int num = Module1.memcpy_s(_S1, _S1max, _S2, _N);
        switch (num)
        {
            case 0:
            {
                break;
            }
            // This passes ov the same value that ThrowOutOfMemory uses, so both paths report the
            // same way.
            case 12:
            {
                Module1.ov(-2147024882);
                break;
            }
            // Codes 22 and 34 share one value.
            case 22:
            case 34:
            {
                Module1.ov(-2147024809);
                break;
            }
            // Code 80 is handled like success: the method returns without calling ov.
            case 80:
            {
                break;
            }
            // Any unlisted code gets a catch-all value.
            default:
            {
                Module1.ov(-2147467259);
                break;
            }
        }
    }

    /// <summary>
    /// VariantInit marks the variant at f as empty without freeing anything it held, so it belongs
    /// on fresh memory before first use; f is returned for chaining.
    /// </summary>
    internal static unsafe CComVariant* InitVariant(CComVariant* f)
    {
        Module1.VariantInit((tagVARIANT*)f);
        return f;
    }

    /// <summary>
    /// Releases whatever the variant at f owns; the return value of VariantClear is not checked.
    /// </summary>
    internal static unsafe void ClearVariant(CComVariant* f)
    {
        Module1.VariantClear((tagVARIANT*)f);
    }

    /// <summary>
    /// Same zeroing as InitBookmarks, here for a single bookmark wrapper.
    /// </summary>
    internal static unsafe BookmarkWrapper* InitBookmark(BookmarkWrapper* f)
    {
        *(long*)f = 0L;
        return f;
    }

    /// <summary>
    /// Reinterprets both wrappers and calls oz with the constant 1. The int from oz comes back
    /// unchanged, so callers should check it before reading returnedRange.
    /// </summary>
    internal static unsafe int GetBookmarkRange(BookmarkWrapper* f, RangeWrapper* returnedRange)
    {
        return Module1.oz((u*)f, 1, (y*)returnedRange);
    }

    internal static unsafe ContentControlsWrapper* InitContentControls(ContentControlsWrapper* f)
    {
        *(long*)f = 0L;
        return f;
    }

    /// <summary>
    /// Calls pe with the constant 103 and writes the count through returnedCount; pe's result is
    /// returned untouched.
    /// </summary>
    internal static unsafe int GetContentControlsCount(ContentControlsWrapper* f, int* returnedCount)
    {
        return Module1.pe((z*)f, 103, returnedCount);
    }

    /// <summary>
    /// Starts the content control wrapper with an empty slot, as the other Init methods do.
    /// </summary>
    internal static unsafe ContentControlWrapper* InitContentControl(ContentControlWrapper* f)
    {
        *(long*)f = 0L;
        return f;
    }

    /// <summary>
    /// Calls pj with the constant 1 and fills returnedRange; pj's result is returned as is.
    /// </summary>
    internal static unsafe int GetContentControlRange(ContentControlWrapper* f, RangeWrapper* returnedRange)
    {
        return Module1.pj((aa*)f, 1, (y*)returnedRange);
    }

    /// <summary>
    /// Stores dispatchPtr itself in the first 8 bytes of f, so unlike the Init methods that zero
    /// the slot, this helper starts out pointing at an existing object. This method makes no AddRef
    /// or Release call on that object.
    /// </summary>
    internal static unsafe DispatchHelper* InitDispatchHelper(DispatchHelper* f, IDispatch* dispatchPtr)
    {
        *(long*)f = (long)dispatchPtr;
        return f;
    }

    /// <summary>
    /// Zeroes the document wrapper's slot so GetSelectionDocument can fill it.
    /// </summary>
    internal static unsafe DocumentWrapper* InitDocument(DocumentWrapper* f)
    {
        *(long*)f = 0L;
        return f;
    }

    /// <summary>
    /// Calls pq with the constant 4 and fills returnedBookmarks; the result of pq is returned
    /// unchanged.
    /// </summary>
    internal static unsafe int GetDocumentBookmarks(DocumentWrapper* f, BookmarksWrapper* returnedBookmarks)
    {
        return Module1.pq((ab*)f, 4, (s*)returnedBookmarks);
    }

    internal static unsafe FieldsWrapper* InitFields(FieldsWrapper* f)
    {
        *(long*)f = 0L;
        return f;
    }

    /// <summary>
    /// Calls px with the constant 1 and writes the count through returnedCount.
    /// </summary>
    internal static unsafe int GetFieldsCount(FieldsWrapper* f, int* returnedCount)
    {
        return Module1.px((ac*)f, 1, returnedCount);
    }

    internal static unsafe FieldWrapper* InitField(FieldWrapper* f)
    {
        *(long*)f = 0L;
        return f;
    }

    /// <summary>
    /// Calls qc with the constant 4 and fills returnedRange.
    /// </summary>
    internal static unsafe int GetFieldRange(FieldWrapper* f, RangeWrapper* returnedRange)
    {
        return Module1.qc((ad*)f, 4, (y*)returnedRange);
    }

    /// <summary>
    /// Zeroes the range wrapper's slot before a getter such as GetSelectionRange fills it.
    /// </summary>
    internal static unsafe RangeWrapper* InitRange(RangeWrapper* f)
    {
        *(long*)f = 0L;
        return f;
    }

    /// <summary>
    /// Calls qm with the constant 64 and fills returnedFields.
    /// </summary>
    internal static unsafe int GetRangeFields(RangeWrapper* f, FieldsWrapper* returnedFields)
    {
        return Module1.qm((y*)f, 64, (ac*)returnedFields);
    }

    /// <summary>
    /// GetRangeStart and GetRangeEnd both call qk and differ only in the constant: 3 here and 4 in
    /// GetRangeEnd.
    /// </summary>
    internal static unsafe int GetRangeStart(RangeWrapper* f, int* returnedValue)
    {
        return Module1.qk((y*)f, 3, returnedValue);
    }

    internal static unsafe int GetRangeEnd(RangeWrapper* f, int* returnedValue)
    {
        return Module1.qk((y*)f, 4, returnedValue);
    }

    /// <summary>
    /// Calls qn with the constant 424 and fills returnedContentControls.
    /// </summary>
    internal static unsafe int GetRangeContentControls(RangeWrapper* f, ContentControlsWrapper* returnedContentControls)
    {
        return Module1.qn((y*)f, 424, (z*)returnedContentControls);
    }

    /// <summary>
    /// There is nothing to release, so the body is empty.
    /// </summary>
    internal static unsafe void DestroyBoolStruct(_Bool_struct* f)
    {
    }

    /// <summary>
    /// Frees the string whose pointer sits in the first slot of f. The slot keeps the freed
    /// pointer, so f must not be passed here again or read afterwards.
    /// </summary>
    internal static unsafe void FreeBstr(CComBSTR* f)
    {
        Module1.SysFreeString(*(char**)f);
    }

    /// <summary>
    /// Calls sg with the constant 1003 and fills returnedDocument.
    /// </summary>
    internal static unsafe int GetSelectionDocument(SelectionWrapper* f, DocumentWrapper* returnedDocument)
    {
        return Module1.sg((at*)f, 1003, (ab*)returnedDocument);
    }

    /// <summary>
    /// Calls sh with the constant 400 and fills returnedRange.
    /// </summary>
    internal static unsafe int GetSelectionRange(SelectionWrapper* f, RangeWrapper* returnedRange)
    {
        return Module1.sh((at*)f, 400, (y*)returnedRange);
    }

    /// <summary>
    /// Passes the address of the static method tr to _atexit_m.
    /// </summary>
    internal static unsafe void RegisterExitHandler()
    {
        Module1._atexit_m(&tr);
    }

    /// <summary>
    /// Calls xw on the stream with 512 and the mask 3584, then returns the same stream so it can be
    /// used in a chain.
    /// </summary>
    internal static unsafe ios_base* SetDecimal(ios_base* _Iosbase)
    {
        Module1.xw(_Iosbase, 512, 3584);
        return _Iosbase;
    }

    /// <summary>
    /// Uses the same mask 3584 as SetDecimal; only the first value differs, 2048 instead of 512.
    /// </summary>
    internal static unsafe ios_base* SetHex(ios_base* _Iosbase)
    {
        Module1.xw(_Iosbase, 2048, 3584);
        return _Iosbase;
    }

    /// <summary>
    /// Passes the pointer stored in the first slot of f to wn, not f itself.
    /// </summary>
    internal static unsafe void ReleaseMarshalBuffer(cf* f)
    {
        Module1.wn(*(void**)f);
    }

    /// <summary>
    /// Uses the same value as the code-12 branch of CheckedMemcpy.
    /// </summary>
    internal static void ThrowOutOfMemory()
    {
        Module1.ov(-2147024882);
    }

    /// <summary>
    /// Decides from two recorded reason values whether managed code may run. If
    /// __native_dllmain_reason is uint.MaxValue the answer is true at once. Otherwise any
    /// __native_vcclrit_reason other than uint.MaxValue also gives true. Only when the vcclrit
    /// reason is uint.MaxValue does the dllmain reason decide: 0 or 1 gives false, anything else
    /// gives true. For example, dllmain reason 1 with vcclrit reason uint.MaxValue returns false,
    /// while dllmain reason 3 returns true.
    /// </summary>
    [return: MarshalAs(UnmanagedType.U1)]
    internal static bool IsSafeForManagedCode()
    {
        int num;
        int num1;
        int num2;
        if (Module1.__native_dllmain_reason == uint.MaxValue)
        {
            num = 0;
        }
        else
        {
            num = 1;
        }
        if ((byte)num == 0)
        {
            return true;
        }
        if (Module1.__native_vcclrit_reason == uint.MaxValue)
        {
            num1 = 0;
        }
        else
        {
            num1 = 1;
        }
        if ((byte)num1 != 0)
        {
            return true;
        }
        // Reasons 0 and 1 are the only values that make this method return false.
        if (Module1.__native_dllmain_reason != 1u && Module1.__native_dllmain_reason != 0u)
        {
            num2 = 1;
        }
        else
        {
            num2 = 0;
        }
        return (byte)num2 != 0;
    }

    /// <summary>
    /// Always throws. Both exceptions are kept, so the first failure is not lost when the cleanup
    /// after it fails too.
    /// </summary>
    internal static void ThrowNestedModuleLoadException(Exception innerException, Exception nestedException)
    {
        throw new ModuleLoadExceptionHandlerException("A nested exception occurred after the primary exception that caused the C++ module to fail to load.\n", innerException, nestedException);
    }

    /// <summary>
    /// InitializeUninitializer uses this to hook DomainUnload into ModuleUninitializer.
    /// </summary>
    internal static void RegisterModuleUninitializer(EventHandler handler)
    {
        ModuleUninitializer._ModuleUninitializer.AddHandler(handler);
    }

    /// <summary>
    /// Ignores cookie and returns 0; the KeepAlive call on a boxed constant changes no module
    /// state. Its int(void*) shape matches UninitializeDefaultDomain.
    /// </summary>
    [SecuritySafeCritical]
    internal static unsafe int DoNothing(void* cookie)
    {
        GC.KeepAlive(2147483647);
        return 0;
    }

    /// <summary>
    /// Because &amp;&amp; binds tighter than ||, the test reads (uw() &amp;&amp; !np) || (ux()
    /// &amp;&amp; !ns &amp;&amp; startup state is __uninitialized). When uw() is true and np is
    /// false, the method returns true whatever the startup state. Otherwise all three conditions of
    /// the second group must hold. UninitializeDefaultDomain clears np and ns, which lets this
    /// return true again after teardown.
    /// </summary>
    [SecuritySafeCritical]
    [return: MarshalAs(UnmanagedType.U1)]
    internal static bool NeedsInitialization()
    {
        int num;
        if (Module1.uw() && !Module1.np || Module1.ux() && !Module1.ns && Module1.__native_startup_state == __enative_startup_state.__uninitialized)
        {
            num = 1;
        }
        else
        {
            num = 0;
        }
        return (byte)num != 0;
    }

    /// <summary>
    /// Each Reset method returns one domain field to its starting value: 0, false or NotStarted.
    /// </summary>
    internal static void ResetDomainInitialized()
    {
        Module1.DomainInitialized = 0;
    }

    internal static void ResetDomainUninitialized()
    {
        Module1.DomainUninitialized = 0;
    }

    internal static void ResetDomainIsDefault()
    {
        Module1.DomainIsDefault = false;
    }

    internal static void ResetDomainInitializedVtables()
    {
        Module1.DomainInitializedVtables = Progress.State.NotStarted;
    }

    internal static void ResetDomainInitializedNative()
    {
        Module1.DomainInitializedNative = Progress.State.NotStarted;
    }

    internal static void ResetDomainInitializedPerProcess()
    {
        Module1.DomainInitializedPerProcess = Progress.State.NotStarted;
    }

    internal static void ResetDomainInitializedPerAppDomain()
    {
        Module1.DomainInitializedPerAppDomain = Progress.State.NotStarted;
    }

    /// <summary>
    /// Replaces the GC root's message with one for this stage before calling uz, so any
    /// ModuleLoadException built afterwards from this root through GetGcRootTarget names this
    /// stage.
    /// </summary>
    [SecurityCritical]
    internal static unsafe void InitializeDefaultAppDomain(LanguageSupport* f)
    {
        Module1.SetGcRootTarget((dq*)f, "The C++ module failed to load while attempting to initialize the default appdomain.\n");
        Module1.uz();
    }

    /// <summary>
    /// Sets this stage's message, then registers DomainUnload through RegisterModuleUninitializer.
    /// </summary>
    [System.Diagnostics.DebuggerStepThrough]
    [SecurityCritical]
    internal static unsafe void InitializeUninitializer(LanguageSupport* f)
    {
        Module1.SetGcRootTarget((dq*)f, "The C++ module failed to load during registration for the unload events.\n");
        Module1.RegisterModuleUninitializer(new EventHandler(Module1.DomainUnload));
    }

    /// <summary>
    /// Cleanup calls this between lowering nt and the optional vq call.
    /// </summary>
    [SecurityCritical]
    internal static void UninitializeAppDomain()
    {
        Module1._app_exit_callback();
    }

    /// <summary>
    /// Order matters. _exit_callback runs first and np is cleared next. _cexit and the reset of
    /// __native_startup_state to __uninitialized run only when nw is set, and nw is cleared with
    /// them, so a second call skips _cexit. ns is cleared last in every case. cookie is ignored and
    /// the result is always 0.
    /// </summary>
    [SecurityCritical]
    internal static unsafe int UninitializeDefaultDomain(void* cookie)
    {
        Module1._exit_callback();
        Module1.np = false;
        if (Module1.nw)
        {
            Module1._cexit();
            Module1.__native_startup_state = __enative_startup_state.__uninitialized;
            Module1.nw = false;
        }
        Module1.ns = false;
        return 0;
    }

    [ReliabilityContract(Consistency.WillNotCorruptState, Cer.Success)]
    [PrePrepareMethod]
    [SecurityCritical]
    internal static void DomainUnload(object source, EventArgs arguments)
    {
        // Teardown runs only when DomainInitialized is nonzero and this call is the one that
        // changes DomainUninitialized from 0 to 1, so repeated unload events do nothing.
        if (Module1.DomainInitialized != 0 && Interlocked.Exchange(ref Module1.DomainUninitialized, 1) == 0)
        {
            // nt is lowered before _app_exit_callback, but vq runs after it and only for the call
            // that brought nt to 0. For example, with nt at 2 the first unload leaves 1 and skips
            // vq, and a later one reaches 0 and calls vq.
            bool num = Interlocked.Decrement(ref Module1.nt) == 0;
            Module1._app_exit_callback();
            if (num)
            {
                Module1.vq();
            }
        }
    }

    /// <summary>
    /// Undoes the nt increment that InitializeLanguageSupport made during a failed load, with the
    /// same decrement-then-vq order as DomainUnload. If this teardown throws, the new exception and
    /// innerException are wrapped through ThrowNestedModuleLoadException, and the caller sees that
    /// exception instead of its own ModuleLoadException.
    /// </summary>
    [System.Diagnostics.DebuggerStepThrough]
    [ReliabilityContract(Consistency.WillNotCorruptState, Cer.Success)]
    [SecurityCritical]
    internal static unsafe void Cleanup(LanguageSupport* f, Exception innerException)
    {
        try
        {
            bool num = Interlocked.Decrement(ref Module1.nt) == 0;
            Module1.UninitializeAppDomain();
            if (num)
            {
                Module1.vq();
            }
        }
        catch (Exception exception)
        {
            Exception exception1 = exception;
            Module1.ThrowNestedModuleLoadException(innerException, exception1);
        }
        catch
        {
            Module1.ThrowNestedModuleLoadException(innerException, null);
        }
    }

    /// <summary>
    /// Allocates the GC handle that carries the stage message; this must happen before any
    /// SetGcRootTarget or GetGcRootTarget on f.
    /// </summary>
    [SecurityCritical]
    internal static unsafe LanguageSupport* ConstructLanguageSupport(LanguageSupport* f)
    {
        Module1.AllocGcRoot((dq*)f);
        return f;
    }

    /// <summary>
    /// Frees that handle and zeroes the slot, so f must not be read through GetGcRootTarget
    /// afterwards.
    /// </summary>
    [SecurityCritical]
    internal static unsafe void DestructLanguageSupport(LanguageSupport* f)
    {
        Module1.FreeGcRoot((dq*)f);
    }

    /// <summary>
    /// Sets the general failure message, counts this load in nt, then calls vn. Any failure is
    /// rethrown as ModuleLoadException, carrying whatever message the GC root holds at that moment,
    /// with the original exception as inner.
    /// </summary>
    [System.Diagnostics.DebuggerStepThrough]
    [ReliabilityContract(Consistency.WillNotCorruptState, Cer.Success)]
    [SecurityCritical]
    internal static unsafe void InitializeLanguageSupport(LanguageSupport* f)
    {
        bool flag = false;
        RuntimeHelpers.PrepareConstrainedRegions();
        try
        {
            Module1.SetGcRootTarget((dq*)f, "The C++ module failed to load.\n");
            // The increment sits in the finally of an empty try after PrepareConstrainedRegions,
            // so an asynchronous interruption cannot separate it from setting flag. flag then
            // tells the handlers whether nt was raised and whether Cleanup must lower it.
            RuntimeHelpers.PrepareConstrainedRegions();
            try
            {
            }
            finally
            {
                Interlocked.Increment(ref Module1.nt);
                flag = true;
            }
            Module1.vn(f);
        }
        catch (Exception innerException)
        {
            if (flag)
            {
                Module1.Cleanup(f, innerException);
            }
            // The message comes from GetGcRootTarget, so a stage that changed the target after the
            // first message changes the reported text.
            throw new ModuleLoadException(Module1.GetGcRootTarget((dq*)f), innerException);
        }
        catch
        {
            if (flag)
            {
                Module1.Cleanup(f, null);
            }
            throw new ModuleLoadException(Module1.GetGcRootTarget((dq*)f), null);
        }
    }

    /// <summary>
    /// Allocates a normal GCHandle with no target and stores its IntPtr value in the first 8 bytes
    /// of f. The handle stays alive until FreeGcRoot, so every allocation needs one matching free.
    /// </summary>
    [System.Diagnostics.DebuggerStepThrough]
    [SecuritySafeCritical]
    internal static unsafe dq* AllocGcRoot(dq* f)
    {
        IntPtr num = (IntPtr)GCHandle.Alloc(null);
        *(long*)f = (long)num.ToPointer();
        return f;
    }

    [System.Diagnostics.DebuggerStepThrough]
    [SecurityCritical]
    internal static unsafe void FreeGcRoot(dq* f)
    {
        // Rebuilds the GCHandle from the stored integer; the slot must hold a value written by
        // AllocGcRoot.
        GCHandle gCHandle = (GCHandle)(new IntPtr(*(long*)f));
        gCHandle.Free();
        *(long*)f = 0L;
    }

    /// <summary>
    /// Swaps the handle's target to t and returns f, letting each load stage overwrite the message
    /// that a failure will report.
    /// </summary>
    [System.Diagnostics.DebuggerStepThrough]
    [SecurityCritical]
    internal static unsafe dq* SetGcRootTarget(dq* f, string t)
    {
        GCHandle gCHandle = (GCHandle)(new IntPtr(*(long*)f));
        gCHandle.Target = t;
        return f;
    }

    /// <summary>
    /// Casts the target back to string; if SetGcRootTarget has not run since AllocGcRoot, the
    /// target and the result are null.
    /// </summary>
    [SecuritySafeCritical]
    internal static unsafe string GetGcRootTarget(dq* f)
    {
        GCHandle gCHandle = (GCHandle)(new IntPtr(*(long*)f));
        return (string)gCHandle.Target;
    }

    /// <summary>
    /// Boxes a GCHandle rebuilt from LockHandle, or returns null when LockHandle is null; the box
    /// is a separate value, so changing it does not touch LockHandle.
    /// </summary>
    [System.Diagnostics.DebuggerStepThrough]
    [SecurityCritical]
    internal static unsafe ValueType GetLockHandle()
    {
        if (Module1.LockHandle != null)
        {
            return (ValueType)GCHandle.FromIntPtr(new IntPtr(Module1.LockHandle));
        }
        return null;
    }

    /// <summary>
    /// Reports whether wd() returns non-null; EnterLock, ExitLock and AddLockRef all branch on this
    /// answer.
    /// </summary>
    [System.Diagnostics.DebuggerStepThrough]
    [SecuritySafeCritical]
    [return: MarshalAs(UnmanagedType.U1)]
    internal static bool IsLockInitialized()
    {
        int num;
        if (Module1.wd() == null)
        {
            num = 0;
        }
        else
        {
            num = 1;
        }
        return (byte)num != 0;
    }

    /// <summary>
    /// When no lock exists yet, this clears LockHandle, passes a new object to wc and restarts the
    /// count at 0, then increments. For example, a first call goes from no lock to a count of 1,
    /// and a second call while the lock exists only raises the count to 2.
    /// </summary>
    [System.Diagnostics.DebuggerStepThrough]
    [SecurityCritical]
    internal static unsafe void AddLockRef()
    {
        if (!Module1.IsLockInitialized())
        {
            Module1.LockHandle = null;
            Module1.wc(new object());
            Module1.LockRefCount = 0;
        }
        Module1.LockRefCount = Module1.LockRefCount + 1;
    }

    /// <summary>
    /// Takes the monitor on wd()'s object only when the lock exists and returns whether it did.
    /// ExitLock should follow only a true result, because Monitor.Exit on an object the thread does
    /// not hold throws SynchronizationLockException.
    /// </summary>
    [System.Diagnostics.DebuggerStepThrough]
    [SecurityCritical]
    [return: MarshalAs(UnmanagedType.U1)]
    internal static bool EnterLock()
    {
        bool flag = false;
        if (Module1.IsLockInitialized())
        {
            Monitor.Enter(Module1.wd());
            flag = true;
        }
        return flag;
    }

    /// <summary>
    /// Mirror of EnterLock: returns false without touching the monitor when no lock exists.
    /// </summary>
    [System.Diagnostics.DebuggerStepThrough]
    [SecurityCritical]
    [return: MarshalAs(UnmanagedType.U1)]
    internal static bool ExitLock()
    {
        bool flag = false;
        if (Module1.IsLockInitialized())
        {
            Monitor.Exit(Module1.wd());
            flag = true;
        }
        return flag;
    }

    /// <summary>
    /// Adds a reference, creating the lock if needed, and returns whether the lock now exists; both
    /// exit-list initialisers call this first.
    /// </summary>
    [System.Diagnostics.DebuggerStepThrough]
    [SecurityCritical]
    [return: MarshalAs(UnmanagedType.U1)]
    internal static bool InitializeLock()
    {
        Module1.AddLockRef();
        return Module1.IsLockInitialized();
    }

    /// <summary>
    /// Each call must match an earlier AddLockRef. The count is lowered without a floor, and we()
    /// runs only when it lands exactly on 0. With a count of 2, the first call leaves 1 and the
    /// second reaches 0 and calls we().
    /// </summary>
    [System.Diagnostics.DebuggerStepThrough]
    [SecurityCritical]
    internal static void RemoveLockRef()
    {
        Module1.LockRefCount = Module1.LockRefCount + -1;
        if (Module1.LockRefCount == 0)
        {
            Module1.we();
        }
    }

    /// <summary>
    /// Sets up an empty exit list. With the 8-byte pointers that the long casts in this class
    /// assume, the 256 bytes from AllocHGlobal hold 32 entries. The encoded start goes to oe, of is
    /// set equal to it, and od holds the capacity 32. Returns 1 when InitializeLock succeeded and 0
    /// otherwise, in which case nothing is allocated.
    /// </summary>
    [System.Diagnostics.DebuggerStepThrough]
    [SecurityCritical]
    internal static unsafe int _initatexit_m()
    {
        bool flag = true;
        int num = 0;
        // Compares against flag, which is true, so the allocation happens only when the lock
        // exists.
        if (Module1.InitializeLock() == flag)
        {
            IntPtr intPtr = Marshal.AllocHGlobal(256);
            Module1.oe = (delegate*<void>*)Module1.EncodePointer(intPtr.ToPointer());
            Module1.of = (delegate*<void>*)Module1.oe;
            Module1.od = 32;
            num = 1;
        }
        return num;
    }

    /// <summary>
    /// Same set-up as _initatexit_m, but into this class's domain fields. It returns 1 even when
    /// InitializeLock fails and the fields are left as they were.
    /// </summary>
    [System.Diagnostics.DebuggerStepThrough]
    [SecurityCritical]
    internal static unsafe int _initatexit_app_domain()
    {
        if (Module1.InitializeLock())
        {
            // AllocHGlobal throws OutOfMemoryException instead of returning zero, so a failed
            // allocation leaves the three fields unchanged.
            IntPtr intPtr = Marshal.AllocHGlobal(256);
            Module1.__onexitbegin_app_domain = (delegate*<void>*)Module1.EncodePointer(intPtr.ToPointer());
            Module1.__onexitend_app_domain = (delegate*<void>*)Module1.__onexitbegin_app_domain;
            Module1.__exit_list_size_app_domain = 32;
        }
        return 1;
    }

    /// <summary>
    /// Returns the handle of the module that contains ThisModule; ResolveFunctionPointer resolves
    /// tokens against it.
    /// </summary>
    [System.Diagnostics.DebuggerStepThrough]
    internal static ModuleHandle GetThisModuleHandle()
    {
        return typeof(ThisModule).Module.ModuleHandle;
    }

    /// <summary>
    /// Treats the pointer value as a method metadata token: it is cast to int, resolved to a method
    /// handle in this module, and the handle's native entry point is returned as a function
    /// pointer. Only the low 32 bits of the value take part, so it must hold a token, not a real
    /// address.
    /// </summary>
    [System.Diagnostics.DebuggerStepThrough]
    [SecurityCritical]
    internal static unsafe delegate*<void*> ResolveFunctionPointer(delegate*<void*> methodToken)
    {
        return (delegate*<void*>)Module1.GetThisModuleHandle().ResolveMethodHandle((int)methodToken).GetFunctionPointer().ToPointer();
    }
}
