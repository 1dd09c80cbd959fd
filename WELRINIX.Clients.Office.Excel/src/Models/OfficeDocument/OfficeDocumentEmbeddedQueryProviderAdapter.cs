using WELRINIX.Clients.Office.Common.Async;
using WELRINIX.Clients.Office.Common.Dispose;
using WELRINIX.Clients.Office.Common.Views;
using WELRINIX.Services.Common.Client.Json;
using System;
using System.Runtime.Remoting;
using System.Runtime.InteropServices;
using ComDefaultInterface = System.Runtime.InteropServices.ComDefaultInterfaceAttribute;
using ClassInterface = System.Runtime.InteropServices.ClassInterfaceAttribute;
using ClassInterfaceType = System.Runtime.InteropServices.ClassInterfaceType;

namespace WELRINIX.Clients.Office.Excel.Models.OfficeDocument
{
    /// <summary>
    /// Exposes embedded queries to page scripts. Results travel through the browser in chunks of
    /// chunkSize, keyed by callbackId. Completion or failure is reported through doneMethod or
    /// errorMethod.
    /// </summary>
    [ComVisible(true)]
    [Guid("948345C8-2900-4E18-AD07-B88F5BF9202B")]
    [ClassInterfaceAttribute(ClassInterfaceType.None)]
    [ComDefaultInterfaceAttribute(typeof(IOfficeDocumentEmbeddedQueryProviderAdapter))]
    public class OfficeDocumentEmbeddedQueryProviderAdapter : Disposable, IOfficeDocumentEmbeddedQueryProviderAdapter
    {
        private readonly IBrowser browser;
        private IOfficeDocumentEmbeddedQueryProvider embeddedQueryProvider;

        /// <summary>
        /// Initializes a new instance of the <see cref="OfficeDocumentEmbeddedQueryProviderAdapter"/> class.
        /// </summary>
        /// <param name="browser">The web browser.</param>
        /// <param name="embeddedQueryProvider">The embedded query provider object.</param>
        public OfficeDocumentEmbeddedQueryProviderAdapter(IBrowser browser, IOfficeDocumentEmbeddedQueryProvider embeddedQueryProvider)
        {
            this.browser = browser;
            this.embeddedQueryProvider = embeddedQueryProvider;
        }

        /// <summary>
        /// Gets the count of defined queries.
        /// </summary>
        public int Count
        {
            // Synchronous read. It throws if called after dispose, because embeddedQueryProvider
            // is then null.
            get { return embeddedQueryProvider.Count; }
        }

        /// <summary>
        /// Gets the names of the defined queries.
        /// </summary>
        /// <param name="start">The starting query index.</param>
        /// <param name="count">The amount of queries to retrieve.</param>
        /// <param name="chunkSize">The size of the content chunks transferred.</param>
        /// <param name="callbackId">The Javascript callback object identifier.</param>
        /// <param name="doneMethod">The Javascript callback done method.</param>
        /// <param name="errorMethod">The Javascript callback error method.</param>
        /// <remarks>Names are consumed remotely as JSON.</remarks>
        public void GetNamesAsync(int start, int count, int chunkSize, string callbackId, string doneMethod, string errorMethod)
        {
            AsyncUtilities.InvokeAsync(
                browser,
                callbackId,
                doneMethod,
                errorMethod,
                () =>
                {
                    // Runs inside the async callback, so any failure here reaches errorMethod
                    // rather than the caller.
                    var names = embeddedQueryProvider.GetQueryNames(start, count);
                    // A null name list is sent as null content instead of as JSON "null".
                    return browser.TransferContent(chunkSize, callbackId, names == null ? null : names.ToJson());
                });
        }

        /// <summary>
        /// Loads an embedded query.
        /// </summary>
        /// <param name="queryName">The query name.</param>
        /// <param name="chunkSize">The size of the content chunks transferred.</param>
        /// <param name="callbackId">The Javascript callback object identifier.</param>
        /// <param name="doneMethod">The Javascript callback done method.</param>
        /// <param name="errorMethod">The Javascript callback error method.</param>
        /// <remarks>Queries are consumed remotely as JSON.</remarks>
        public void LoadQueryAsync(string queryName, int chunkSize, string callbackId, string doneMethod, string errorMethod)
        {
            AsyncUtilities.InvokeAsync(
                browser,
                callbackId,
                doneMethod,
                errorMethod,
                () =>
                {
                    // The query is sent as LoadQuery returns it, without being serialized to JSON
                    // here.
                    return browser.TransferContent(chunkSize, callbackId, embeddedQueryProvider.LoadQuery(queryName));
                });
        }

        /// <summary>
        /// Cleans up managed objects.
        /// </summary>
        public override void DisposeManaged()
        {
            // Always treat base
            base.DisposeManaged();

            // Dispose embedded query provider object
            if (embeddedQueryProvider != null)
            {
                // A RemotingException during dispose is swallowed and the field stays set, so a
                // later dispose call tries again.
                try
                {
                    embeddedQueryProvider.Dispose();
                    embeddedQueryProvider = null;
                }
                catch (RemotingException)
                {
                }
            }
        }
    }
}
