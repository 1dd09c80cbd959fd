/*
 * Exposes an Excel browser host to COM callers by forwarding every property and method straight to
 * the wrapped host. The adapter adds no logic, caching or checks of its own, so position and size
 * are read from and written to the host on each call.
 */
namespace WELRINIX.Clients.Office.Excel.Adapters
{
    using WELRINIX.Clients.Office.Excel.Views;
    using WELRINIX.Services.Common.Client.Health;
    using System.Runtime.InteropServices;


    /// <summary>
    /// AutoDual has COM build both a dispatch and a vtable interface from the public members, so
    /// adding, removing or reordering public members changes the interface that COM clients bind
    /// to; the fixed Guid keeps the class identity stable.
    /// </summary>
    [ClassInterface(ClassInterfaceType.AutoDual)]
    [ComVisible(true)]
    [Guid("7B70BF8D-7185-4290-AEA1-5ED940101CF3")]
    public class ExcelDialogFormBrowserHostWebviewAdapter
    {
        /// <summary>
        /// Held as the interface although the constructor takes the concrete ExcelBrowserHost;
        /// every member goes through this one reference with no null check, so a null host fails
        /// only when a member is first used.
        /// </summary>
        private IExcelBrowserHost browserHost;

        public ExcelDialogFormBrowserHostWebviewAdapter(ExcelBrowserHost browserHost)
        {
            this.browserHost = browserHost;
        }

        public bool Disposing
        {
            get { return this.browserHost.Disposing; }
        }

        public string Id
        {
            get { return this.browserHost.Id; }
        }

        public int ProcessId
        {
            get
            {
                return this.browserHost.ProcessId;
            }
        }

        public string ActionName
        {
            get { return this.browserHost.ActionName; }
        }

        /// <summary>
        /// Width, Height, Top and Left pass both get and set through to the host, so a set takes
        /// effect on the host at once and a later get reports whatever the host now holds.
        /// </summary>
        public int Width
        {
            get
            {
                return this.browserHost.Width;
            }
            set
            {
                this.browserHost.Width = value;
            }
        }

        public int Height
        {
            get { return this.browserHost.Height; }
            set
            {
                this.browserHost.Height = value;
            }
        }

        public int Top
        {
            get { return this.browserHost.Top; }
            set
            {
                this.browserHost.Top = value;
            }
        }

        public int Left
        {
            get { return this.browserHost.Left; }
            set
            {
                this.browserHost.Left = value;
            }
        }

        public void BringToFront()
        {
            this.browserHost.BringToFront();
        }

        public void CompactMemory()
        {
            this.browserHost.CompactMemory();
        }

        public bool InvokeProcess(string fileName, string arguments, bool throwOnError)
        {
            return this.browserHost.InvokeProcess(fileName, arguments, throwOnError);
        }
        #region web parity
        public bool ResetLocalStorage()
        {
            return this.browserHost.ResetLocalStorage();
        }
        public void InvokeWithAccessToken(string callbackId, string method)
        {
            this.browserHost.InvokeWithAccessToken(callbackId, method);
        }

        public void ChangeBusyCount(int delta)
        {
            this.browserHost.ChangeBusyCount(delta);
        }

        /// <summary>
        /// Calls the host's BringToFront, the same call BringToFront above makes.
        /// </summary>
        public void BrintToFront()
        {
            this.browserHost.BringToFront();
        }

        public void SetCookie(string url, string cookie, string _data)
        {
            this.browserHost.SetCookie(url, cookie, _data);
        }

        public void SetApplicationCookie(string url, string cookie, string _data)
        {
            this.browserHost.SetApplicationCookie(url, cookie, _data);
        }

        public void Close()
        {
            this.browserHost.Close();
        }
      
        public void SetLoadComplete()
        {
            this.browserHost.SetLoadComplete();
        }

        public void HandleError(ExceptionCategories exceptionCategory, string message, int errorCode, string stackTrace)
        {
            this.browserHost.HandleError(exceptionCategory, message, errorCode, stackTrace);
        }

        public void LogInfo(string message)
        {
            this.browserHost.LogInfo(message);
        }
        #endregion
    }

}
