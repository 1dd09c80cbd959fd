namespace WELRINIX.Clients.Office.Common.Views
{
    using System;
    using System.Runtime.InteropServices;
    using System.Threading.Tasks;
    using System.Windows.Forms;

    using WELRINIX.Clients.Office.Common.Interop;

    /// <summary>
    /// A browser interface that is used to manage interactions between a window and a browser.
    /// </summary>
    [ComVisible(true)]
    [ComConvertible(ignoreOverload: true)]
    [Guid("B21E9652-86A8-4F10-A2C3-17450FC3F247")]
    [ InterfaceType(ComInterfaceType.InterfaceIsDual)]
    public interface IBrowser : IWin32Window, IDisposable
    {
        /// <summary>
        /// Occurs when browser navigate error event.
        /// </summary>
        event EventHandler<WebBrowserNavigateErrorEventArgs> NavigateError;

        /// <summary>
        /// Occurs when browser navigate event.
        /// </summary>
        event EventHandler<WebBrowserNavigatedEventArgs> Navigated;

        /// <summary>
        /// Gets the control handle.
        /// </summary>
        /// <value>The control handle.</value>
        IntPtr ControlHandle { get; }

        /// <summary>Gets or sets the <see cref="IBrowserHost"/> property.</summary>
        /// <value>The IBrowserHost property.</value>
        IBrowserHost Host { get; set; }

        /// <summary>Gets a task that indicates the browser initialization status.</summary>
        /// <value>The initialized task.</value>
        Task BrowserInitialized { get; }

        /// <summary>Navigates to the specified URI.</summary>
        /// <param name="uri">The URI.</param>
        /// <param name="setUrl">If true set the Url property based on the URI and redirect to it.</param>
        void Navigate(Uri uri, bool setUrl);

        /// <summary>Gets the URL.</summary>
        /// <value>The URL.</value>
        Uri Url { get; }

        /// <summary>Gets or sets the document text.</summary>
        /// <value>The document text.</value>
        string DocumentText { get; set; }

        /// <summary>Gets the current URI.</summary>
        /// <value>The current URI.</value>
        Uri CurrentUri { get; }

        /// <summary>Invokes the method with the given name on the current document and with the given parameters given by arguments.</summary>
        /// <param name="methodName">Name of the method.</param>
        /// <param name="arguments">The arguments.</param>
        void InvokeMethod(string methodName, params object[] arguments);

        /// <summary>Registers the service with browser.</summary>
        /// <param name="serviceName">Name of the service.</param>
        /// <param name="serviceInstance">The service instance.</param>
        void RegisterServiceWithBrowser(string serviceName, object serviceInstance);

        /// <summary>Checks the focus for the provided handle.</summary>
        /// <param name="handle">The handle.</param>
        void CheckFocus(IntPtr handle);

        /// <summary>Sets the focus to inner control.</summary>
        void SetFocus();

        /// <summary>Gets a boolean value that indicates if the hosted browser is of type Chrome or not.</summary>
        /// <value>True if this WELRINIX.Clients.Office.Common.Views.IBrowser is chrome, false if not.</value>
        bool IsChrome { get; }

        /// <summary>Gets the browser version.</summary>
        /// <value>The browser version.</value>
        string BrowserVersion { get; }

        /// <summary>Gets the document.</summary>
        /// <value>The document.</value>
        object Document { get; }

        /// <summary>Gets a value that indicates if the object has been disposed.</summary>
        /// <value>The disposed status.</value>
        bool IsDisposed { get; }

        /// <summary>Gets a value that indicates if the object is currently disposing.</summary>
        /// <value>The disposing.</value>
        bool Disposing { get; }

        /// <summary>Zooms the given zoom factor.</summary>
        /// <param name="zoomFactor">The zoom factor.</param>
        void Zoom(int zoomFactor);

        /// <summary>Sets the cookie.</summary>
        /// <param name="url">URL.</param>
        /// <param name="cookie">The cookie.</param>
        /// <param name="data">The data.</param>
        void SetCookie(string url, string cookie, string data);

        /// <summary>
        /// Sets a cookie like SetCookie, but at application scope, so the browser is not the only
        /// target. Parameters follow the same order: url, cookie name, data. Both members are
        /// declared on IBrowser and on IBrowserHost.
        /// </summary>
        void SetApplicationCookie(string url, string cookie, string data);
    }
}
