/*
 * Hosts a CustomWebBrowser inside a COM-visible WinForms user control and exposes it through the
 * IBrowser, IBrowserInit and IBrowserControl interfaces. The constructor builds the child browser,
 * suppresses script errors and subscribes to its navigation and focus events. Navigation events
 * are logged and then re-raised from this control. Focus changes are passed to page script through
 * InvokeMethod and the scripting host. Initialize must supply the OfficeModel before Navigate is
 * called, and Host must be set before focus events or Zoom calls, because both cast or read it.
 */
using System;
using System.ComponentModel;
using System.Diagnostics.CodeAnalysis;
using System.Drawing;
using System.IO;
using System.Net;
using System.Runtime.InteropServices;
using System.Threading.Tasks;
using System.Windows.Forms;
using Microsoft.Practices.EnterpriseLibrary.Logging;
using WELRINIX.Clients.Office.Common.AppCache;
using WELRINIX.Clients.Office.Common.Async;
using WELRINIX.Clients.Office.Common.Models;

namespace WELRINIX.Clients.Office.Common.Views
{
    /// <summary>
    /// With ClassInterfaceType.None no class interface is generated, so COM clients see IBrowser as
    /// the default interface.
    /// </summary>
    [Guid("B513E9DB-ECD8-48A7-9C70-ED1705033F4D")]
    [ComVisible(true)]
    [ClassInterface(ClassInterfaceType.None)]
    [ComDefaultInterface(typeof(IBrowser))]
    public class CachingWebBrowserControl : UserControl, IBrowser, IBrowserInit, IBrowserControl
    {
        /// <summary>
        /// Set once in the constructor from ViewUtilities.SupportsAppCache for the hosted browser.
        /// </summary>
        private readonly bool supportsAppCache;
        /// <summary>
        /// Assigned only by Initialize; Navigate and ProcessManifest dereference it, so they throw
        /// if called before Initialize.
        /// </summary>
        private OfficeModel officeModel;
        private IContainer components;
        /// <summary>
        /// Created in InitializeComponent and docked to fill the control; the browser members below
        /// delegate to it.
        /// </summary>
        private CustomWebBrowser webBrowser;

        /// <summary>
        /// Re-raised from OnNavigateError with this control as sender, so subscribers never see the
        /// inner browser.
        /// </summary>
        public event EventHandler<WebBrowserNavigateErrorEventArgs> NavigateError;
        public event EventHandler<WebBrowserNavigatedEventArgs> Navigated;

        /// <summary>
        /// Changed only by Navigate when setUri is true; it labels log messages and is the base
        /// address for manifest requests.
        /// </summary>
        public Uri CurrentUri { get; private set; }

        public bool IsChrome { get; }

        /// <summary>
        /// This is the handle of the inner browser, not of this user control.
        /// </summary>
        public IntPtr ControlHandle => webBrowser.Handle;

        /// <summary>
        /// The base UserControl disposal also disposes child controls, including webBrowser.
        /// </summary>
        protected override void Dispose(bool disposing)
        {
            if (disposing && (components != null))
            {
                components.Dispose();
            }
            base.Dispose(disposing);
        }

        /// <summary>
        /// Completed in the constructor, so awaiting it continues immediately.
        /// </summary>
        public Task BrowserInitialized { get; }

        public CachingWebBrowserControl()
        {
            IsChrome = false;

            // Must run first, because every following statement uses webBrowser.
            InitializeComponent();

            webBrowser.ScriptErrorsSuppressed = true;

            supportsAppCache = ViewUtilities.SupportsAppCache(webBrowser);
            BrowserInitialized = Task.CompletedTask;

            webBrowser.Navigating += OnNavigating;
            webBrowser.DocumentCompleted += OnDocumentCompleted;
            webBrowser.NavigateError += OnNavigateError;
            webBrowser.Navigated += OnNavigated;
            webBrowser.GotFocus += WebBrowser_GotFocus;
            webBrowser.LostFocus += WebBrowser_LostFocus;
        }
        /// <summary>
        /// If the sender is a CustomWebBrowser, script is notified only when it reports not
        /// Focused; any other sender always triggers the notification.
        /// </summary>
        private void WebBrowser_LostFocus(object sender, EventArgs e)
        {
            var currentInstance = sender as CustomWebBrowser;

            if (currentInstance == null)
            {
                InvokeMethod("fendalioHostOnLostFocus", new object[] { });
            }
            else 
            {
                if (!currentInstance.Focused)
                {
                    InvokeMethod("fendalioHostOnLostFocus", new object[] { });
                }
            }
           
        }

        /// <summary>
        /// Mirrors the lost-focus handler: a CustomWebBrowser sender notifies script only when it
        /// reports Focused.
        /// </summary>
        private void WebBrowser_GotFocus(object sender, EventArgs e)
        {
            var currentInstance = sender as CustomWebBrowser;

            if (currentInstance == null)
            {
                InvokeMethod("fendalioHostOnGotFocus", new object[] { });
            }
            else
            {
                if (currentInstance.Focused)
                {
                    InvokeMethod("fendalioHostOnGotFocus", new object[] { });
                }
            }
            
        }

        private void OnNavigating(Object sender, WebBrowserNavigatingEventArgs e)
        {
            e.Cancel = e.Url.IsFile;
        }

        private void OnNavigated(Object sender, WebBrowserNavigatedEventArgs e)
        {
            Navigated?.Invoke(this, e);
        }

        private void OnDocumentCompleted(Object sender, WebBrowserDocumentCompletedEventArgs e)
        {
            Logger.Writer.WriteVerboseMessage("CachingWebBrowserControl ({0}): DocumentCompleted", CurrentUri);
        }

        /// <summary>
        /// Logs the status code against CurrentUri before forwarding, so the log entry exists even
        /// when no one subscribes.
        /// </summary>
        private void OnNavigateError(Object sender, WebBrowserNavigateErrorEventArgs e)
        {
            Logger.Writer.WriteErrorMessage("CachingWebBrowserControl ({0}): NavigateError[StatusCode: {1}]", CurrentUri, e.StatusCode);            

            NavigateError?.Invoke(this, e);
        }

        public void RegisterServiceWithBrowser(String serviceName, Object service)
        {
        }

        private void ProcessManifest()
        {
            var browserVersion = webBrowser.Version.ToString();

            var manifestRequest = (HttpWebRequest)WebRequest.Create(CurrentUri);
            manifestRequest.CachePolicy = CachePolicies.Revalidate;
            manifestRequest.AllowAutoRedirect = false;
            CommonUtilities.AddBrowserVersionHeader(manifestRequest, browserVersion, true);
            Task.Factory.FromAsync<WebResponse>(manifestRequest.BeginGetResponse, manifestRequest.EndGetResponse, null)
                .ContinueWith(requestTask =>
                {
                    var manifestResponse = (HttpWebResponse)requestTask.Result;
                    if (manifestResponse.StatusCode == HttpStatusCode.Found)
                    {
                        var manifestValue = manifestResponse.GetResponseHeader("WELRINIX-AppCache-Manifest");

                        if (!String.IsNullOrEmpty(manifestValue))
                        {
                            var manifestUri = new Uri(CurrentUri, manifestValue);
                            var clientVersion = Version.Parse(manifestResponse.GetResponseHeader("WELRINIX-Client-Version"));
                            officeModel.FakeAppCache.Download(manifestUri, browserVersion)
                                       .ContinueWith(appCacheTask => { appCacheTask.Result.Commit(clientVersion); }, TaskContinuationOptions.OnlyOnRanToCompletion);
                        }
                    }
                }).HandleExceptions(false);
        }

        /// <summary>
        /// Stored as the browser's ObjectForScripting, the object page script reaches as
        /// window.external; reading it throws if some other type was assigned.
        /// </summary>
        public IBrowserHost Host
        {
            get { return (IBrowserHost)webBrowser.ObjectForScripting; }
            set { webBrowser.ObjectForScripting = value; }
        }

        /// <summary>
        /// When setUri is false the page still loads, but CurrentUri and the log label keep the
        /// earlier address.
        /// </summary>
        public void Navigate(Uri uri, Boolean setUri)
        {
            var navigateToUri = uri;

            if (setUri)
            {
                CurrentUri = uri;
            }

            Logger.Writer.WriteVerboseMessage("CachingWebBrowserControl ({0}): Initial navigation", CurrentUri);

            CommonUtilities.NavigateWithIEHeaders(webBrowser, navigateToUri, officeModel.ClientVersion);
        }

        public Uri Url
        {
            get { return webBrowser.Url; }
        }

        public String DocumentText
        {
            get
            {
                return webBrowser.DocumentText;
            }
            set
            {
                webBrowser.DocumentText = value;
            }
        }


        /// <summary>
        /// Casts Host to the concrete BrowserHost and treats the InvokeScript result as a Task,
        /// passing its exceptions to HandleExceptions(false). The call returns without waiting for
        /// the script to run.
        /// </summary>
        public void InvokeMethod(String methodName, Object[] arguments)
        {
            var browserHost = (BrowserHost)Host;
            ((Task)browserHost.InvokeScript(methodName, arguments)).HandleExceptions(false);
        }

        /// <summary>
        /// Returns during or after disposal before Handle is read. It moves focus into the browser
        /// only when ViewUtilities.IsChildWindow relates the given window to this control's window.
        /// </summary>
        public void CheckFocus(IntPtr handle)
        {
           
            if (this.IsDisposed || this.Disposing) return;

            if (ViewUtilities.IsChildWindow(Handle, handle))
            {
                SetFocus();
            }
        }

        /// <summary>
        /// Calls Focus only when the browser lacks focus, so a repeated CheckFocus causes no extra
        /// focus change.
        /// </summary>
        public void SetFocus()
        {
            if (!webBrowser.Focused)
            {
                webBrowser.Focus();
            }
        }

        public String BrowserVersion
        {
            get
            {
                return webBrowser.Version.ToString();
            }
        }

        /// <summary>
        /// webBrowser.Document is null until a page has loaded, so this getter throws before then.
        /// </summary>
        public Object Document
        {
            get { return webBrowser.Document.DomDocument; }
        }

        public void Initialize(OfficeModel officeModel)
        {
            this.officeModel = officeModel;
        }

        public Control Control
        {
            get { return webBrowser; }
        }
        /// <summary>
        /// For functionBuilder, zoomFactor is ignored and the percentage comes from the primary
        /// screen height and DpiY. At height 1024 with DpiY 96 it is 98; at 1080 with DpiY 120 it
        /// is 97. DpiY of 144 or more at those heights, and heights between 901 and 1079 other than
        /// 1024, 1050 and 1080, leave the zoom unchanged. For other actions, any factor except 100
        /// is applied. A launchTaskPaneChartingUi action always finishes at 100.
        /// </summary>
        public void Zoom(int zoomFactor)
        {
            if ((Host.ActionName == "functionBuilder"))
            {
                if ((Screen.PrimaryScreen.Bounds.Height == 1024))
                {
                    if ((CreateGraphics().DpiY < 120))
                    {
                        webBrowser.Zoom(98);
                    }
                    else if (((CreateGraphics().DpiY >= 120)
                                    & (CreateGraphics().DpiY < 144)))
                    {
                        webBrowser.Zoom(90);
                    }
                }
                else if ((Screen.PrimaryScreen.Bounds.Height == 1050))
                {
                    if ((CreateGraphics().DpiY < 120))
                    {
                        webBrowser.Zoom(100);
                    }
                    else if (((CreateGraphics().DpiY >= 120)
                                    & (CreateGraphics().DpiY < 144)))
                    {
                        webBrowser.Zoom(93);
                    }
                }
                else if ((Screen.PrimaryScreen.Bounds.Height == 1080))
                {
                    if ((CreateGraphics().DpiY < 120))
                    {
                        webBrowser.Zoom(102);
                    }
                    else if (((CreateGraphics().DpiY >= 120)
                                    & (CreateGraphics().DpiY < 144)))
                    {
                        webBrowser.Zoom(97);
                    }
                }
                else if (((Screen.PrimaryScreen.Bounds.Height <= 900)
                            | (Screen.PrimaryScreen.Bounds.Height > 1080)))
                {
                    webBrowser.Zoom(100);
                }
            }
            else if ((zoomFactor != 100))
            {
                webBrowser.Zoom(zoomFactor);
            }
            if ((Host.ActionName == "launchTaskPaneChartingUi"))
            {
                webBrowser.Zoom(100);
            }
        }

        /// <summary>
        /// Joins the name and data as name=data, e.g. "s" and "1" give "s=1". An invalid url string
        /// throws in the Uri constructor.
        /// </summary>
        public void SetCookie(String url, String cookie, String data)
        {
            SetCookie(new Uri(url), String.Format("{0}={1}", cookie, data));
        }
        /// <summary>
        /// Delegates to WPF's Application.SetCookie, which stores the cookie for the given URI.
        /// </summary>
        private void SetCookie(Uri uri, String value)
        {
            System.Windows.Application.SetCookie(uri, value);
        }

        public void SetApplicationCookie(string url, string cookie, string data)
        {
            SetCookie(url, cookie, data);
        }

        /// <summary>
        /// Designer layout: the browser fills the control, takes no tab stop, and layout resumes
        /// without forcing a pass.
        /// </summary>
        private void InitializeComponent()
        {
            this.webBrowser = new CustomWebBrowser();
            this.SuspendLayout();
            // 
            // webBrowser
            // 
            this.webBrowser.Dock = DockStyle.Fill;
            this.webBrowser.Location = new Point(0, 0);
            this.webBrowser.MinimumSize = new Size(20, 20);
            this.webBrowser.Name = "webBrowser";
            this.webBrowser.ScriptErrorsSuppressed = true;
            this.webBrowser.Size = new Size(150, 150);
            this.webBrowser.TabIndex = 0;
            this.webBrowser.TabStop = false;
            // 
            // CachingWebBrowserControl
            // 
            this.AutoScaleDimensions = new SizeF(6F, 13F);
            this.AutoScaleMode = AutoScaleMode.Font;
            this.Controls.Add(this.webBrowser);
            this.Name = "CachingWebBrowserControl";
            this.ResumeLayout(false);
        }

        /// <summary>
        /// Explicit implementations that forward the control's own disposal state to IBrowser
        /// callers.
        /// </summary>
        bool IBrowser.IsDisposed
        {
            get { return this.IsDisposed; }
        }

        bool IBrowser.Disposing
        {
            get { return this.Disposing; }
        }
    }
}
