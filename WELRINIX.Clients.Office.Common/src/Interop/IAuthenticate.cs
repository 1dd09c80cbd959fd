using System;
using System.Runtime.InteropServices;

namespace WELRINIX.Clients.Office.Common.Interop
{
    /// <summary>
    /// urlmon's IAuthenticate: the browser asks it for the credentials of a proxy or site that
    /// wants them.
    /// </summary>
    [ComImport]
    [Guid("79eac9d0-baf9-11ce-8c82-00aa004ba90b")]
    [InterfaceType(ComInterfaceType.InterfaceIsIUnknown)]
    public interface IAuthenticate
    {
        [PreserveSig]
        int Authenticate(out IntPtr phwnd, [MarshalAs(UnmanagedType.LPWStr)] out string pszUsername, [MarshalAs(UnmanagedType.LPWStr)] out string pszPassword);
    }
}
