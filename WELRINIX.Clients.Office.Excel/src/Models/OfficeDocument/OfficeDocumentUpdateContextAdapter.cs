using System;
using System.Runtime.Remoting;
using System.Runtime.InteropServices;
using WELRINIX.Clients.Office.Common.Async;
using WELRINIX.Clients.Office.Common.Views;

namespace WELRINIX.Clients.Office.Excel.Models.OfficeDocument
{
    /// <summary>
    /// Adapts an Update Context for use by a javascript based web browser. The javascript based web browser
    /// will not allow for proper disposal of objects; this allows for proper disposal.
    /// </summary>
    [ComVisible(true), Guid("F17F46A5-F03B-4F69-98ED-C1EEDFB340F0")]
    [ClassInterface(ClassInterfaceType.None)]
    [ComDefaultInterface(typeof(IOfficeDocumentUpdateContextAdapter))]
    public class OfficeDocumentUpdateContextAdapter : IOfficeDocumentUpdateContextAdapter, IDisposable
    {
        /// <summary>
        /// Indicates whether the object has already been disposed or not.
        /// </summary>
        private bool disposed;

        /// <summary>
        /// The browser
        /// </summary>
        private readonly IBrowser browser;

        /// <summary>
        /// The underlying update context.
        /// </summary>
        private readonly IOfficeDocumentUpdateContext updateContext;

        /// <summary>
        /// Initializes a new instance of the <see cref="OfficeDocumentUpdateContextAdapter"/> class.
        /// </summary>
        /// <param name="browser">The browser.</param>
        /// <param name="updateContext">The underlying update context.</param>
        public OfficeDocumentUpdateContextAdapter(IBrowser browser, IOfficeDocumentUpdateContext updateContext)
        {
            this.browser = browser;
            this.updateContext = updateContext;
        }

        /// <summary>
        /// Releases unmanaged resources and performs other cleanup operations before the
        /// <see cref="OfficeDocumentUpdateContextAdapter"/> object is reclaimed by garbage collection.
        /// </summary>
        ~OfficeDocumentUpdateContextAdapter()
        {
            // The finalizer is there because script callers may never call Dispose; it still
            // releases the update context.
            this.Dispose(false);
        }

        /// <summary>
        /// Determines whether [is interactive].
        /// </summary>
        /// <returns><c>true</c> if [is interactive]; otherwise, <c>false</c>.</returns>
        public bool Interactive
        {
            get
            {
                return this.updateContext.Interactive;
            }
        }

        /// <summary>
        /// Determines whether [allows data requests].
        /// </summary>
        /// <returns><c>true</c> if [allows data requests]; otherwise, <c>false</c>.</returns>
        public bool AllowDataRequests
        {
            get
            {
                return this.updateContext.AllowDataRequests;
            }
        }

        /// <summary>
        /// Gets the calculation.
        /// </summary>
        /// <returns><see cref="Excel.XlCalculation"/></returns>
        public int Calculation
        {
            get
            {
                return this.updateContext.Calculation;
            }
        }

        /// <summary>
        /// Gets a value indicating whether [iteration].
        /// </summary>
        /// <returns><c>true</c> if [iteration]; otherwise, <c>false</c>.</returns>
        public bool Iteration
        {
            get
            {
                return this.updateContext.Iteration;
            }
        }

        /// <summary>
        /// Gets a value indicating whether [screen updating].
        /// </summary>
        /// <returns><c>true</c> if [screen updating]; otherwise, <c>false</c>.</returns>
        public bool ScreenUpdating
        {
            get
            {
                return this.updateContext.ScreenUpdating;
            }
        }

        /// <summary>
        /// Gets a value indicating whether [display alerts].
        /// </summary>
        /// <returns><c>true</c> if [display alerts]; otherwise, <c>false</c>.</returns>
        public bool DisplayAlerts
        {
            get
            {
                return this.updateContext.DisplayAlerts;
            }
        }

        /// <summary>
        /// Gets a value indicating whether [enable events].
        /// </summary>
        /// <returns><c>true</c> if [enable events]; otherwise, <c>false</c>.</returns>
        public bool EnableEvents
        {
            get
            {
                return this.updateContext.EnableEvents;
            }
        }

        /// <summary>
        /// Begins an update asynchronously inside of which recalculations and screen updating
        /// are turned off resulting in significantly improved performance.
        /// </summary>
        /// <param name="callbackId">The callback id.</param>
        /// <param name="doneMethod">The done method.</param>
        /// <param name="errorMethod">The error method.</param>
        public void BeginUpdateAsync(String callbackId, String doneMethod, String errorMethod)
        {
            // The work runs through AsyncUtilities, and the page is told the result by the named
            // done or error method along with callbackId.
            AsyncUtilities.InvokeAsync(this.browser, callbackId, doneMethod, errorMethod, () =>
            {
                // The adapter itself is handed back as the result, so the page can call
                // EndUpdateAsync on it.
                this.updateContext.BeginUpdate();
                return this;
            });
        }

        /// <summary>
        /// Ends an update thereby restoring recalculations and screen updating to their previous values.
        /// </summary>
        /// <param name="callbackId">The callback id.</param>
        /// <param name="doneMethod">The done method.</param>
        /// <param name="errorMethod">The error method.</param>
        public void EndUpdateAsync(String callbackId, String doneMethod, String errorMethod)
        {
            AsyncUtilities.InvokeAsync(this.browser, callbackId, doneMethod, errorMethod, () =>
            {
                // Settings are restored before the window check, so the host is brought forward
                // only after the workbook state is back.
                this.updateContext.EndUpdate();

                if (this.updateContext.Interactive)
                {
                    // There are many times that we will disable interaction while updating.
                    // This ensures that Excel comes back to the front when finished.
                    this.browser.Host.BringToFront();
                }

                // The constant true is only a completion signal for the done callback.
                return true;
            });
        }

        /// <summary>
        /// Performs application-defined tasks associated with freeing, releasing, or resetting unmanaged resources.
        /// </summary>
        public void Dispose()
        {
            this.Dispose(true);
            GC.SuppressFinalize(this);
        }

        /// <summary>
        /// Releases unmanaged resources and performs other cleanup operations before the
        /// <see cref="OfficeDocumentUpdateContextAdapter"/> is reclaimed by garbage collection.
        /// </summary>
        /// <param name="disposing">
        /// Indicates whether the object is being disposed by the developer or by the GC.
        /// </param>
        protected virtual void Dispose(bool disposing)
        {
            if (this.disposed == true)
            {
                return;
            }

            try
            {
                // The context is disposed even on the finalizer path; the flag is set only if
                // Dispose succeeds.
                this.updateContext.Dispose();
                // If Dispose throws a RemotingException, disposed stays false, so a later call can
                // try again.
                this.disposed = true;
            }
            catch (RemotingException)
            {
                //ignore Excel errors (e.g. RPC server is unavailable)
            }
        }
    }
}
