/*
 * Exposes a Word browser host to script in a WebView by wrapping it in a COM-visible object, whose
 * AutoDual class interface lets the script call members by name. Every property and method
 * forwards straight to the wrapped host, so sizing, positioning, cookies, process launching, error
 * reporting and logging all take effect there. The adapter holds no state beyond the host
 * reference it is given.
 */
using System;
using System.Runtime.InteropServices;
using WELRINIX.Clients.Office.Common.Utilities;
using WELRINIX.Clients.Office.Common.Views;
using WELRINIX.Services.Common.Client.Health;

namespace WELRINIX.Clients.Office.Word.Views
{
    /// <summary>
    /// Adapts a Word browser host for use by a WebView browser.
    /// </summary>
    /// <remarks>
    /// This class is also exposed as a scripting object to JavaScript, so as to provide
    /// browser callback interoperability with the host application.
    /// </remarks>
    /// <seealso cref="WordBrowserHost" />
    [ComVisible(true)]
    [ClassInterface(ClassInterfaceType.AutoDual)]
    [Guid("0F3F0FA0-0E0C-4E0F-BF40-BDEC092BF7E0")]
    public class WordDialogFormBrowserHostWebviewAdapter
    {
        /// <summary>
        /// The one host that all calls go to; it is set in the constructor and never replaced.
        /// </summary>
        private WordBrowserHost browserHost;

        /// <summary>
        /// Initializes a new instance of the <see cref="WordDialogFormBrowserHostWebviewAdapter" /> class.
        /// </summary>
        public WordDialogFormBrowserHostWebviewAdapter(WordBrowserHost wordBrowserHost)
        {
            // The host is stored as given, so a null host only shows up when a member is first
            // used.
            this.browserHost = wordBrowserHost;
        }

        public bool Disposing => browserHost.Disposing;


        public string Id => browserHost.Id;


        public int ProcessId => browserHost.ProcessId;


        public string ActionName => browserHost.ActionName;

        /// <summary>
        /// Both accessors go to the host, so reads return the host's current value rather than a
        /// copy held here.
        /// </summary>
        public int Width { get => browserHost.Width; set => browserHost.Width = value; }
        public int Height { get => browserHost.Height; set => browserHost.Height = value; }

        public int Top { get => browserHost.Top; set => browserHost.Top = value; }
        public int Left { get => browserHost.Left; set => browserHost.Left = value; }

        public void BringToFront()
        {
            browserHost.BringToFront();
        }

        public void CompactMemory()
        {
            browserHost.CompactMemory();
        }

        /// <summary>
        /// The host's result is returned unchanged, and throwOnError is passed through as is.
        /// </summary>
        public bool InvokeProcess(string fileName, string arguments, bool throwOnError)
        {
            return browserHost.InvokeProcess(fileName, arguments, throwOnError);
        }

        public bool ResetLocalStorage()
        {
            return browserHost.ResetLocalStorage();
        }

        public void InvokeWithAccessToken(string callbackId, string method)
        {
            browserHost.InvokeWithAccessToken(callbackId, method);
        }

        public void ChangeBusyCount(int delta)
        {
            browserHost.ChangeBusyCount(delta);
        }
        /// <summary>
        /// Calls the same host method as BringToFront, so script using either name gets the same
        /// behaviour.
        /// </summary>
        public void BrintToFront()
        {
            browserHost.BringToFront();
        }

        public void SetCookie(string url, string cookie, string _data)
        {
            browserHost.SetCookie(url, cookie, _data);
        }

        public void SetApplicationCookie(string url, string cookie, string _data)
        {
            browserHost.SetApplicationCookie(url, cookie, _data);
        }

        public void Close()
        {
            browserHost.Close();
        }

        public void SetLoadComplete()
        {
            browserHost.SetLoadComplete();
        }

        /// <summary>
        /// The script's arguments reach the host exactly as given, so browser-side failures go
        /// through the host's error handling.
        /// </summary>
        public void HandleError(ExceptionCategories exceptionCategory, string message, int errorCode, string stackTrace)
        {
            browserHost.HandleError(exceptionCategory, message, errorCode, stackTrace);
        }

        public void LogInfo(string message)
        {
            browserHost.LogInfo(message);
        }
    }
}
