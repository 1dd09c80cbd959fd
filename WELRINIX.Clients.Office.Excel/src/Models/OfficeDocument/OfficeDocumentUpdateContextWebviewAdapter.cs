using System;
using System.Runtime.Remoting;
using System.Runtime.InteropServices;
using WELRINIX.Clients.Office.Common.Views;

namespace WELRINIX.Clients.Office.Excel.Models.OfficeDocument
{
    /// <summary>
    /// Adapts an Update Context for use by a javascript based web browser. The javascript based web browser
    /// will not allow for proper disposal of objects; this allows for proper disposal.
    /// </summary>
    [ComVisible(true), ClassInterface(ClassInterfaceType.AutoDual), Guid("1E36BE77-C98D-403C-B0A9-E91D6392582B")]
    [ComDefaultInterface(typeof(IOfficeDocumentUpdateContextWebviewAdapter))]
    public class OfficeDocumentUpdateContextWebviewAdapter : IOfficeDocumentUpdateContextWebviewAdapter, IDisposable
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
        /// Initializes a new instance of the <see cref="OfficeDocumentUpdateContextWebviewAdapter"/> class.
        /// </summary>
        /// <param name="browser">The browser.</param>
        /// <param name="updateContext">The underlying update context.</param>
        public OfficeDocumentUpdateContextWebviewAdapter(IBrowser browser, IOfficeDocumentUpdateContext updateContext)
        {
            this.browser = browser;
            this.updateContext = updateContext;
        }

        /// <summary>
        /// Releases unmanaged resources and performs other cleanup operations before the
        /// <see cref="OfficeDocumentUpdateContextWebviewAdapter"/> object is reclaimed by garbage collection.
        /// </summary>
        ~OfficeDocumentUpdateContextWebviewAdapter()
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
        /// Begins an update inside of which recalculations and screen updating are turned off
        /// resulting in significantly improved performance.
        /// </summary>
        /// <returns>
        /// Indicates that the receiver is being updated. The caller MUST call EndUpdate on the
        /// returned object.
        /// </returns>
        public IOfficeDocumentUpdateContextWebviewAdapter BeginUpdate()
        {
            // The update is started on the wrapped context; returning this lets the page chain
            // EndUpdate on the same object.
            this.updateContext.BeginUpdate();
            return this;
        }

        /// <summary>
        /// Ends an update thereby restoring recalculations and screen updating to their previous values.
        /// </summary>
        public void EndUpdate()
        {
            // Settings are restored before the window check, so the host is brought forward only
            // after the workbook state is back.
            this.updateContext.EndUpdate();

            if (this.updateContext.Interactive)
            {
                // There are many times that we will disable interaction while updating.
                // This ensures that Excel comes back to the front when finished.
                this.browser.Host.BringToFront();
            }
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
        /// <see cref="OfficeDocumentUpdateContextWebviewAdapter"/> is reclaimed by garbage collection.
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
                // The context is disposed even when the GC calls this (disposing is false); the
                // flag is set only if Dispose succeeds.
                this.updateContext.Dispose();
                // If Dispose throws a RemotingException, disposed stays false, so a later Dispose
                // or the finalizer will try again.
                this.disposed = true;
            }
            catch (RemotingException)
            {
                //ignore Excel errors (e.g. RPC server is unavailable)
            }
        }
    }
}
