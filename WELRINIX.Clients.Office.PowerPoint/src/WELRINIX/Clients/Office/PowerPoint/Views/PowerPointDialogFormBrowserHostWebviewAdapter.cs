/*
 * Exposes a PowerPoint browser host to COM callers through a wrapper whose members forward
 * straight to the wrapped host. Property reads and writes, window control, cookies, process
 * launch, and error and log reporting all pass through with no checks of their own.
 */
using WELRINIX.Services.Common.Client.Health;
using System;
using System.Runtime.InteropServices;

namespace WELRINIX.Clients.Office.PowerPoint.Views
{
    /// <summary>
    /// AutoDual generates a class interface usable through both IDispatch late binding and vtable
    /// calls. The fixed GUID keeps the COM class identity stable.
    /// </summary>
    [ComVisible(true)]
    [ClassInterface(ClassInterfaceType.AutoDual)]
    [Guid("AC1732AB-F0CB-4C00-9C3F-2E2AFB7BAF0E")]
    public class PowerPointDialogFormBrowserHostWebviewAdapter
    {
        /// <summary>
        /// Must not be null: every member dereferences it, so a null host makes each call throw
        /// NullReferenceException.
        /// </summary>
        private PowerPointBrowserHost browserHost;
        public PowerPointDialogFormBrowserHostWebviewAdapter(PowerPointBrowserHost powerPointBrowserHost)
        {
            browserHost = powerPointBrowserHost;
        }

        public bool Disposing
        {
            get
            {
                return browserHost.Disposing;
            }
        }

        public string Id
        {
            get
            {
                return browserHost.Id;
            }
        }

        public int ProcessId
        {
            get
            {
                return browserHost.ProcessId;
            }
        }

        public string ActionName
        {
            get
            {
                return browserHost.ActionName;
            }
        }

        /// <summary>
        /// Width, Height, Top and Left read and write the host's values directly, with no caching
        /// or range checks here.
        /// </summary>
        public int Width
        {
            get { return browserHost.Width; }
            set { browserHost.Width = value; }
        }

        public int Height
        {
            get { return browserHost.Height; }
            set { browserHost.Height = value; }
        }

        public int Top
        {
            get { return browserHost.Top; }
            set { browserHost.Top = value; }
        }

        public int Left
        {
            get { return browserHost.Left; }
            set { browserHost.Left = value; }
        }

        public void BringToFront()
        {
            browserHost.BringToFront();
        }

        public void CompactMemory()
        {
            browserHost.CompactMemory();
        }

        /// <summary>
        /// Returns the host's result unchanged; how throwOnError is applied is left to the host.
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

        /// <summary>
        /// The delta is forwarded as given; the host keeps the count.
        /// </summary>
        public void ChangeBusyCount(int delta)
        {
            browserHost.ChangeBusyCount(delta);
        }

        /// <summary>
        /// Calls BringToFront on the host, exactly like the BringToFront method above.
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
        /// Errors and log messages from the COM side are reported through the host's own handling.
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
