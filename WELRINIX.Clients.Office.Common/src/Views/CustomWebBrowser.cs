using System;
using System.Runtime.InteropServices;
using System.Windows.Forms;

namespace WELRINIX.Clients.Office.Common.Views
{
    /// <summary>
    /// The WinForms WebBrowser with what it lacks: the NavigateError event of the underlying
    /// browser, and page zoom.
    /// </summary>
    public class CustomWebBrowser : WebBrowser
    {
        private AxHost.ConnectionPointCookie cookie;

        private WebBrowserEventSink eventSink;

        public event EventHandler<WebBrowserNavigateErrorEventArgs> NavigateError;

        /// <summary>
        /// Sets the optical zoom of the page, in percent.
        /// </summary>
        public void Zoom(int factor)
        {
            const int OLECMDID_OPTICAL_ZOOM = 63;
            const int OLECMDEXECOPT_DONTPROMPTUSER = 2;

            // ActiveXInstance is null before the native control exists; Zoom then does nothing.
            dynamic browser = this.ActiveXInstance;
            if (browser != null)
            {
                // ExecWB takes its input by reference as a variant, so the factor is boxed first.
                object zoom = factor;
                browser.ExecWB(OLECMDID_OPTICAL_ZOOM, OLECMDEXECOPT_DONTPROMPTUSER, ref zoom, IntPtr.Zero);
            }
        }

        protected override void CreateSink()
        {
            // The base sink is kept so the standard WebBrowser events still fire. This adds a
            // second connection for NavigateError only.
            base.CreateSink();

            this.eventSink = new WebBrowserEventSink(this);
            this.cookie = new AxHost.ConnectionPointCookie(this.ActiveXInstance, this.eventSink, typeof(DWebBrowserEvents2));
        }

        protected override void DetachSink()
        {
            // The null check covers a detach without a connected cookie. The extra connection is
            // dropped before the base detaches its own.
            if (this.cookie != null)
            {
                this.cookie.Disconnect();
                this.cookie = null;
            }

            base.DetachSink();
        }

        protected virtual void OnNavigateError(WebBrowserNavigateErrorEventArgs e)
        {
            this.NavigateError?.Invoke(this, e);
        }

        [ComImport]
        [Guid("34A715A0-6587-11D0-924A-0020AFC7AC4D")]
        [InterfaceType(ComInterfaceType.InterfaceIsIDispatch)]
        [TypeLibType(TypeLibTypeFlags.FHidden)]
        public interface DWebBrowserEvents2
        {
            /// <summary>
            /// The dispatch id must match the event id of the browser. Only this event is declared,
            /// so this sink receives no others.
            /// </summary>
            [DispId(271)]
            void NavigateError(
                [In, MarshalAs(UnmanagedType.IDispatch)] object pDisp,
                [In] ref object url,
                [In] ref object frame,
                [In] ref object statusCode,
                [In, Out] ref bool cancel);
        }

        [ClassInterface(ClassInterfaceType.None)]
        private class WebBrowserEventSink : StandardOleMarshalObject, DWebBrowserEvents2
        {
            private readonly CustomWebBrowser browser;

            public WebBrowserEventSink(CustomWebBrowser browser)
            {
                this.browser = browser;
            }

            public void NavigateError(object pDisp, ref object url, ref object frame, ref object statusCode, ref bool cancel)
            {
                Uri uri;
                // The arguments arrive as variants. A url that is not a string or does not parse
                // leaves uri null, and a frame or status of another type arrives as null.
                Uri.TryCreate(url as string, UriKind.RelativeOrAbsolute, out uri);
                this.browser.OnNavigateError(new WebBrowserNavigateErrorEventArgs(uri, frame as string, statusCode as int?));
            }
        }
    }
}
