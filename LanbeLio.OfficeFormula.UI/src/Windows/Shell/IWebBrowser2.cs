/*
 * Declares the IWebBrowser2 dual COM interface with its DispIds, so a browser COM object can be
 * cast to it and called early-bound. The enums that follow are the command, status and option
 * types its methods exchange. SuppressUnmanagedCodeSecurity drops the runtime's per-call
 * unmanaged-code security demand.
 */
using System;
using System.Runtime.InteropServices;
using System.Security;


namespace LanbeLio.OfficeFormula.UI.Windows.Shell
{
    /// <summary>
    /// IWebBrowser2 COM Interface.
    /// </summary>
    [ComImport]
    [SuppressUnmanagedCodeSecurity]
    [TypeLibType(TypeLibTypeFlags.FHidden | TypeLibTypeFlags.FDual | TypeLibTypeFlags.FOleAutomation)]
    [Guid("D30C1661-CDAF-11d0-8A3E-00C04FC9E26E")]
    public interface IWebBrowser2
    {
        /// <summary>
        /// Members must stay in this order, because a ComImport dual interface is bound by vtable
        /// slot in declaration order. The DispIds matter only for late-bound calls.
        /// </summary>
        [DispId(100)]
        void GoBack();

        [DispId(101)]
        void GoForward();

        [DispId(102)]
        void GoHome();

        [DispId(103)]
        void GoSearch();

        /// <summary>
        /// Optional arguments are passed as ref object VARIANTs, so each must be a variable rather
        /// than a literal.
        /// </summary>
        [DispId(104)]
        void Navigate([In] string Url, [In] ref object flags, [In] ref object targetFrameName, [In] ref object postData, [In] ref object headers);

        /// <summary>
        /// The value -550 is the standard OLE dispatch id for Refresh, not one of this interface's
        /// own numbered ids.
        /// </summary>
        [DispId(-550)]
        void Refresh();

        [DispId(105)]
        void Refresh2([In] ref object level);

        [DispId(106)]
        void Stop();

        [DispId(200)]
        object Application
        {
            // The IDispatch marshaling returns a late-bound COM object that must be used through
            // dynamic or reflection calls.
            [return: MarshalAs(UnmanagedType.IDispatch)]
            get;
        }

        [DispId(201)]
        object Parent
        {
            [return: MarshalAs(UnmanagedType.IDispatch)]
            get;
        }

        [DispId(202)]
        object Container
        {
            [return: MarshalAs(UnmanagedType.IDispatch)]
            get;
        }

        [DispId(203)]
        object Document
        {
            [return: MarshalAs(UnmanagedType.IDispatch)]
            get;
        }

        [DispId(204)]
        bool TopLevelContainer { get; }

        [DispId(205)]
        string Type { get; }

        [DispId(206)]
        int Left { get; set; }

        [DispId(207)]
        int Top { get; set; }

        [DispId(208)]
        int Width { get; set; }

        [DispId(209)]
        int Height { get; set; }

        [DispId(210)]
        string LocationName { get; }

        [DispId(211)]
        string LocationURL { get; }

        [DispId(212)]
        bool Busy { get; }

        [DispId(300)]
        void Quit();

        [DispId(301)]
        void ClientToWindow(out int pcx, out int pcy);

        [DispId(302)]
        void PutProperty([In] string property, [In] object vtValue);

        [DispId(303)]
        object GetProperty([In] string property);

        [DispId(0)]
        string Name { get; }

        /// <summary>
        /// The value -515 is the standard dispatch id for a window handle. The handle comes back as
        /// an int.
        /// </summary>
        [DispId(-515)]
        int HWND { get; }

        [DispId(400)]
        string FullName { get; }

        [DispId(401)]
        string Path { get; }

        [DispId(402)]
        bool Visible { get; set; }

        [DispId(403)]
        bool StatusBar { get; set; }

        [DispId(404)]
        string StatusText { get; set; }

        [DispId(405)]
        int ToolBar { get; set; }

        [DispId(406)]
        bool MenuBar { get; set; }

        [DispId(407)]
        bool FullScreen { get; set; }

        [DispId(500)]
        void Navigate2([In] ref object URL, [In] ref object flags, [In] ref object targetFrameName, [In] ref object postData, [In] ref object headers);

        [DispId(501)]
        OLECMDF QueryStatusWB([In] OLECMDID cmdID);

        /// <summary>
        /// pvaOut is a raw pointer, so any output VARIANT must be allocated and read by the caller.
        /// Passing IntPtr.Zero requests no output.
        /// </summary>
        [DispId(502)]
        void ExecWB([In] OLECMDID cmdID, [In] OLECMDEXECOPT cmdexecopt, ref object pvaIn, IntPtr pvaOut);

        [DispId(503)]
        void ShowBrowserBar([In] ref object pvaClsid, [In] ref object pvarShow, [In] ref object pvarSize);

        /// <summary>
        /// The value -525 is the standard dispatch id for ready state.
        /// </summary>
        [DispId(-525)]
        WebBrowserReadyState ReadyState { get; }

        [DispId(550)]
        bool Offline { get; set; }

        [DispId(551)]
        bool Silent { get; set; }

        [DispId(552)]
        bool RegisterAsBrowser { get; set; }

        [DispId(553)]
        bool RegisterAsDropTarget { get; set; }

        [DispId(554)]
        bool TheaterMode { get; set; }

        [DispId(555)]
        bool AddressBar { get; set; }

        [DispId(556)]
        bool Resizable { get; set; }
    }

    /// <summary>
    /// OLECMDEXECOPT
    /// </summary>
    public enum OLECMDEXECOPT
    {
        /// <summary>
        /// The implicit values 0 to 3 must keep this order to match the native option codes.
        /// </summary>
        OLECMDEXECOPT_DODEFAULT,
        OLECMDEXECOPT_PROMPTUSER,
        OLECMDEXECOPT_DONTPROMPTUSER,
        OLECMDEXECOPT_SHOWHELP
    }

    /// <summary>
    /// OLECMDF
    /// </summary>
    public enum OLECMDF
    {
        /// <summary>
        /// These values are single bits that combine; for example, a QueryStatusWB result of 3
        /// means SUPPORTED (1) plus ENABLED (2).
        /// </summary>
        OLECMDF_DEFHIDEONCTXTMENU = 32, // 0x00000020
        OLECMDF_ENABLED = 2,
        OLECMDF_INVISIBLE = 16, // 0x00000010
        OLECMDF_LATCHED = 4,
        OLECMDF_NINCHED = 8,
        OLECMDF_SUPPORTED = 1
    }

    /// <summary>
    /// OLECMDID: the command ids QueryStatusWB and ExecWB take.
    /// </summary>
    public enum OLECMDID
    {
    }

    /// <summary>
    /// READYSTATE of the browser.
    /// </summary>
    public enum WebBrowserReadyState
    {
    }
}
