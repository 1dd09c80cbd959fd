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
using static WELRINIX.Services.Common.Client.Json.JsonUtilities;

namespace WELRINIX.Clients.Office.Excel.Models.OfficeDocument
{
    /// <summary>
    /// COM-visible adapter over the document's queries. Results go to page scripts through chunked
    /// browser transfers. It owns documentQueries and disposes it.
    /// </summary>
    [ComVisible(true)]
    [Guid("65712047-1A63-4A80-ACCC-9E4534DA73AB")]
    [ClassInterfaceAttribute(ClassInterfaceType.None)]
    [ComDefaultInterfaceAttribute(typeof(IOfficeDocumentQueriesAdapter))]
    public class OfficeDocumentQueriesAdapter : Disposable, IOfficeDocumentQueriesAdapter
    {
        private readonly IBrowser browser;
        private IOfficeDocumentQueries documentQueries;

        /// <summary>
        /// Initializes a new instance of the <see cref="OfficeDocumentQueriesAdapter" /> class.
        /// </summary>
        /// <param name="documentQueries">The document queries.</param>
        /// <param name="browser">The web browser.</param>
        public OfficeDocumentQueriesAdapter(IBrowser browser, IOfficeDocumentQueries documentQueries)
        {
            this.browser = browser;
            this.documentQueries = documentQueries;
        }

        /// <summary>
        /// Gets the count of items.
        /// </summary>
        public int Count
        {
            // Synchronous read. It throws after dispose, because documentQueries is then null.
            get { return documentQueries.Count; }
        }

        /// <summary>
        /// Gets the query scan results.
        /// </summary>
        /// <param name="start">The starting query index.</param>
        /// <param name="count">The amount of queries to retrieve.</param>
        /// <param name="chunkSize">The size of the content chunks transferred.</param>
        /// <param name="callbackId">The Javascript callback object identifier.</param>
        /// <param name="doneMethod">The Javascript callback done method.</param>
        /// <param name="errorMethod">The Javascript callback error method.</param>
        /// <remarks>Results are consumed remotely as JSON.</remarks>
        public void GetQueriesAsync(int start, int count, int chunkSize, string callbackId, string doneMethod, string errorMethod)
        {
            AsyncUtilities.InvokeAsync(
                browser,
                callbackId,
                doneMethod,
                errorMethod,
                () =>
                {
                    // start and count are passed through, so their range checks come from
                    // GetScanResults.
                    var scanResults = documentQueries.GetScanResults(start, count);
                    // A null scan result is sent as null content instead of as JSON text.
                    return browser.TransferContent(chunkSize, callbackId, scanResults == null ? null : scanResults.ToJson());
                });
        }

        /// <summary>
        /// Changes the selections.
        /// </summary>
        /// <param name="namesJson">The names.</param>
        /// <param name="select">if set to <c>true</c> [select].</param>
        public void ChangeSelections(string namesJson, bool select)
        {
            // Runs on the caller's thread. A parse error reaches the script directly.
            var names = namesJson.ParseJson<string[]>();
            documentQueries.ChangeSelections(names, select);
        }

        /// <summary>
        /// Embeds the queries.
        /// </summary>
        public void EmbedQueriesAsync(string callbackId, string doneMethod, string errorMethod)
        {
            AsyncUtilities.InvokeAsync(
                browser,
                callbackId,
                doneMethod,
                errorMethod,
                () =>
                {
                    // The result of EmbedQueries goes to doneMethod as is. Exceptions go to
                    // errorMethod.
                    return documentQueries.EmbedQueries();
                });
        }

        /// <summary>
        /// Cleans up managed objects.
        /// </summary>
        public override void DisposeManaged()
        {
            // Always treat base
            base.DisposeManaged();

            // Dispose document queries object
            if (documentQueries != null)
            {
                // A RemotingException during dispose is swallowed and the field stays set, so a
                // later dispose call tries again.
                try
                {
                    documentQueries.Dispose();
                    documentQueries = null;
                }
                catch (RemotingException)
                {
                }
            }
        }
    }
}
