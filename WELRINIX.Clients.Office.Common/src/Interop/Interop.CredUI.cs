using System;
using System.Runtime.InteropServices;

namespace WELRINIX.Clients.Office.Common.Interop
{
    /// <summary>
    /// Win32 reason codes returned from Win32 CredUI functions
    /// </summary>
    internal enum CredUIReturnCodes
    {
        /// <summary>
        /// Each value is an explicit Win32 error code. The list is not in numeric order, so never
        /// rely on member order or on casting a position.
        /// </summary>
        NO_ERROR = 0,
        ERROR_CANCELLED = 1223,
        ERROR_NO_SUCH_LOGON_SESSION = 1312,
        ERROR_NOT_FOUND = 1168,
        ERROR_INVALID_ACCOUNT_NAME = 1315,
        ERROR_INSUFFICIENT_BUFFER = 122,
        ERROR_INVALID_PARAMETER = 87,
        ERROR_INVALID_FLAGS = 1004,
    }

    /// <summary>
    /// flags used by PromptForWindowsCredentials
    /// This enum is based upon CREDUI_FLAGS
    /// </summary>
    [Flags]
    internal enum PromptForWindowsCredentialsFlags
    {
        /// <summary>
        /// Default is 0x1 | 0x2, which is 0x3. C# allows it to be declared before its parts, and
        /// changing either part changes Default too.
        /// </summary>
        Default = CREDUIWIN_GENERIC | CREDUIWIN_CHECKBOX,
        None = 0,
        CREDUIWIN_GENERIC = 0x00000001,
        CREDUIWIN_CHECKBOX = 0x00000002,
        CREDUIWIN_AUTHPACKAGE_ONLY = 0x00000010,
        CREDUIWIN_IN_CRED_ONLY = 0x00000020,
        CREDUIWIN_ENUMERATE_ADMINS = 0x00000100,
        CREDUIWIN_ENUMERATE_CURRENT_USER = 0x00000200,
        CREDUIWIN_SECURE_PROMPT = 0x00001000,
        CREDUIWIN_PACK_32_WOW = 0x10000000
    }

    #region CredUI Structures And Constants

    public enum CRED_TYPE : uint
    {
        GENERIC = 0x00000001,
        DOMAIN_PASSWORD = 0x00000002,
        DOMAIN_CERTIFICATE = 0x00000003,
        DOMAIN_VISIBLE_PASSWORD = 0x00000004,
        GENERIC_CERTIFICATE = 0x00000005,
        DOMAIN_EXTENDED = 0x00000006,
        MAXIMUM = 0x00000007,
        /// <summary>
        /// MAXIMUM_EX is 7 + 1000, which is 1007, and it follows MAXIMUM automatically if MAXIMUM
        /// changes.
        /// </summary>
        MAXIMUM_EX = (MAXIMUM + 1000),
    }
    /// <summary>
    /// Numbering starts at 1 and there is no zero member, so default(CRED_PERSIST) is 0 and has no
    /// name.
    /// </summary>
    public enum CRED_PERSIST : uint
    {
        SESSION = 0x00000001,
        LOCAL_MACHINE = 0x00000002,
        ENTERPRISE = 0x00000003,
    }
    /// <summary>
    /// Sequential layout keeps the fields in declared order, so keep them in this order.
    /// CharSet.Auto marshals Keyword as a wide string on current Windows.
    /// </summary>
    [StructLayout(LayoutKind.Sequential, CharSet = CharSet.Auto)]
    public struct CREDENTIAL_ATTRIBUTE
    {
        private string Keyword;
        private UInt32 Flags;
        private UInt32 ValueSize;
        private IntPtr Value;
    }
    #endregion

    #region CredUI Interfaces
    //
    //The IMessageFilter interface provides access to the
    //functionality of OLE message filters.
    //
    [ComImport]
    [Guid("00000016-0000-0000-C000-000000000046")]
    [InterfaceType(ComInterfaceType.InterfaceIsIUnknown)]
    [ComConversionLoss]
    public interface IMessageFilter
    {
        //
        //Handle incoming thread requests.
        //
        // Return value: Indicates whether the
        //call was handled or rejected.
        [PreserveSig]
        uint HandleInComingCall(
            //Specifies either CALLTYPE_TOPLEVEL or
            //CALLTYPE_NESTED.
            [In] uint dwCallType,

            //Handle of the thread making the call.
            [In] IntPtr htaskCaller,

            //Length of time, in milliseconds, since
            //the call was sent.
            [In] uint dwTickCount,

            //Pointer to an INTERFACEINFO structure that
            //contains information about the call.
            [In] [MarshalAs(UnmanagedType.LPArray)]
                INTERFACEINFO[] lpInterfaceInfo);

        //
        //Retry a call that has been rejected.
        // Return value: Specifies whether the
        //current call will be retried.
        [PreserveSig]
        uint RetryRejectedCall(
            //Handle of the thread that rejected
            //the call.
            [In] IntPtr htaskCallee,

            //Length of time, in milliseconds.
            [In] uint dwTickCount,

            //Specifies whether the call was rejected
            //due to causes related to msg queueing
            //or due to busying.
            [In] uint dwRejectType);

        //
        //Handle a message that arrives while the application
        //is waiting for a reply.
        // Return value: Specifies whether the
        //calling application should be interrupted
        //or continue waiting.
        [PreserveSig]
        uint MessagePending(
            //Handle of the thread that called the
            //application.
            // Note: htaskCallee is typed as a parameter
            // of DWORD type in the original
            // unmanaged code IMessageFilter interface.
            // However, it is defined as an IntPtr because
            // it represents an HTASK value.
            [In] IntPtr htaskCallee,

            //Length of time, in milliseconds, since
            //the call was dispatched to the thread
            //handling the call.
            [In] uint dwTickCount,

            //Specifies the type of message passed.
            [In] uint dwPendingType);
    }
    #endregion

    #region IAggregator Support And Interfaces
    #region Aggregator Interfaces
    /// <summary>
    /// The inner object is passed as an IntPtr rather than an interface, so the marshaller performs
    /// no AddRef or Release on it. Reference counting is left to the implementer.
    /// </summary>
    [ComImport]
    [InterfaceType(ComInterfaceType.InterfaceIsIUnknown)]
    [Guid("7B70C487-B741-4973-B915-B812A91BDF63")]
    public interface IComAggregator
    {
        void SetInnerPointer(IntPtr innerObject);
    }

    [ComVisible(true)]
    [InterfaceType(ComInterfaceType.InterfaceIsIUnknown)]
    [Guid("C0619055-A1E6-48A5-AAB2-006A54D05815")]
    public interface IComClassFactory
    {
        /// <summary>
        /// The class ID arrives as a BSTR string, and the result is returned as IUnknown, so the
        /// created object need not support IDispatch.
        /// </summary>
        [return: MarshalAs(UnmanagedType.IUnknown)]
        object CreateInstance([MarshalAs(UnmanagedType.BStr)] string clsid);
    }

    [ComVisible(true)]
    [InterfaceType(ComInterfaceType.InterfaceIsIUnknown)]
    [Guid("142A261B-1550-4849-B109-715AA4629A14")]
    public interface IManagedActivator
    {
        /// <summary>
        /// These strings are LPWStr, which is null-terminated UTF-16, not BSTR as in
        /// IComClassFactory. Callers must pass the matching string type.
        /// </summary>
        [return: MarshalAs(UnmanagedType.IUnknown)]
        object CreateInstance(
            [MarshalAs(UnmanagedType.LPWStr)] string assemblyName,
            [MarshalAs(UnmanagedType.LPWStr)] string typeName,
            [MarshalAs(UnmanagedType.IUnknown)] object outerObject);
    }
    #endregion
    #endregion

    #region Structures
    #region INTERFACEINFO structure.
    //
    //The INTERFACEINFO structure contains information
    //about an incoming call that has been blocked by the COM code.
    //Member: punk - Points to the interface being called.
    //        iid - Identifies the interface on punk through which this call will be made.
    //        wMethod - Identifies the method being called through pUnk and iid. 
    [StructLayout(LayoutKind.Sequential, Pack = 4)]
    public struct INTERFACEINFO
    {
        /// <summary>
        /// With Pack = 4, the 64-bit layout puts punk at 0 (8 bytes), iid at 8 and wMethod at 24,
        /// for a size of 28. The 32-bit layout puts iid at 4 and wMethod at 20, for a size of 24.
        /// </summary>
        [MarshalAs(UnmanagedType.IUnknown)]
        public Object punk;
        public Guid iid;
        public UInt16 wMethod;
    }
    #endregion
    #endregion
}
