using WELRINIX.Clients.Office.Common;
using WELRINIX.Clients.Office.Common.Async;
using WELRINIX.Clients.Office.Common.Views;
using System;
using System.Runtime.Remoting;

namespace WELRINIX.Clients.Office.Excel.Models.OfficeDocument
{
    /// <summary>
    /// Represents an adapter for the Office Document update context for use with CEF.
    /// </summary>
    /// <seealso cref="WELRINIX.Clients.Office.Excel.Models.OfficeDocument.IOfficeDocumentUpdateContextCefAdapter" />
    public class OfficeDocumentUpdateContextCefAdapter : IOfficeDocumentUpdateContextCefAdapter, IDisposable
    {
        private bool disposed;
        private readonly IBrowser browser;
        private readonly IOfficeDocumentUpdateContext updateContext;

        /// <summary>
        /// Initializes a new instance of the <see cref="OfficeDocumentUpdateContextCefAdapter" /> class.
        /// </summary>
        /// <param name="browser">The browser.</param>
        /// <param name="updateContext">The update context.</param>
        public OfficeDocumentUpdateContextCefAdapter(IBrowser browser, IOfficeDocumentUpdateContext updateContext)
        {
            this.browser = browser;
            this.updateContext = updateContext;

            // A new GUID per instance gives the key OfficeDocumentServiceCefAdapter uses to find
            // this context again.
            this.Id = Guid.NewGuid().ToString();
        }

        /// <summary>
        /// Finalizes an instance of the <see cref="OfficeDocumentUpdateContextCefAdapter"/> class.
        /// </summary>
        ~OfficeDocumentUpdateContextCefAdapter()
        {
            this.Dispose(false);
        }

        /// <summary>
        /// Gets the identifier.
        /// </summary>
        /// <value>The identifier.</value>
        public string Id { get; private set; }

        /// <summary>
        /// Gets a value indicating whether this <see cref="OfficeDocumentUpdateContextCefAdapter"/> is interactive.
        /// </summary>
        /// <value><c>true</c> if interactive; otherwise, <c>false</c>.</value>
        public bool Interactive
        {
            get { return this.updateContext.Interactive; }
        }

        /// <summary>
        /// Gets a value indicating whether [allow data requests].
        /// </summary>
        /// <value><c>true</c> if [allow data requests]; otherwise, <c>false</c>.</value>
        public bool AllowDataRequests { get { return this.updateContext.AllowDataRequests; } }

        /// <summary>
        /// Gets the calculation.
        /// </summary>
        /// <value>The calculation.</value>
        public int Calculation { get { return this.updateContext.Calculation; } }

        /// <summary>
        /// Gets a value indicating whether this <see cref="OfficeDocumentUpdateContextCefAdapter"/> is iteration.
        /// </summary>
        /// <value><c>true</c> if iteration; otherwise, <c>false</c>.</value>
        public bool Iteration { get { return this.updateContext.Iteration; } }

        /// <summary>
        /// Gets a value indicating whether [screen updating].
        /// </summary>
        /// <value><c>true</c> if [screen updating]; otherwise, <c>false</c>.</value>
        public bool ScreenUpdating { get { return this.updateContext.ScreenUpdating; } }

        /// <summary>
        /// Gets a value indicating whether [display alerts].
        /// </summary>
        /// <value><c>true</c> if [display alerts]; otherwise, <c>false</c>.</value>
        public bool DisplayAlerts { get { return this.updateContext.DisplayAlerts; } }

        /// <summary>
        /// Gets a value indicating whether [enable events].
        /// </summary>
        /// <value><c>true</c> if [enable events]; otherwise, <c>false</c>.</value>
        public bool EnableEvents { get { return this.updateContext.EnableEvents; } }

        /// <summary>
        /// Begins the update asynchronous.
        /// </summary>
        /// <param name="callbackId">The callback identifier.</param>
        /// <param name="doneMethod">The done method.</param>
        /// <param name="errorMethod">The error method.</param>
        public void BeginUpdateAsync(string callbackId, string doneMethod, string errorMethod)
        {
            // The lambda returns this adapter, so the done callback receives the context object,
            // Id included.
            AsyncUtilities.InvokeAsync(this.browser, callbackId, doneMethod, errorMethod,
                () =>
                {
                    this.updateContext.BeginUpdate();
                    return this;
                });
        }

        /// <summary>
        /// Ends the update asynchronous.
        /// </summary>
        public void EndUpdateAsync()
        {
            // The interactive flag is read after EndUpdate, so it reflects the context's state
            // once the update has ended.
            this.updateContext.EndUpdate();
            if (this.updateContext.Interactive)
            {
                // Interactive updates hand focus back to the hosting dialog when they finish.
                this.browser.Host.BringToFront();
            }
        }

        /// <summary>
        /// Performs application-defined tasks associated with freeing, releasing, or resetting unmanaged resources.
        /// </summary>
        public void Dispose()
        {
            this.Dispose(true);
            System.GC.SuppressFinalize(this);
        }

        /// <summary>
        /// Releases unmanaged and - optionally - managed resources.
        /// </summary>
        /// <param name="disposing"><c>true</c> to release both managed and unmanaged resources; <c>false</c> to release only unmanaged resources.</param>
        protected virtual void Dispose(bool disposing)
        {
            if (this.disposed)
                return;

            try
            {
                this.updateContext.Dispose();
                // Stays false if the update context throws a RemotingException, so disposal can be
                // tried again.
                this.disposed = true;
            }
            catch (RemotingException) { }
        }
    }
}
