using System;
using WELRINIX.Clients.Office.Common.Async;
using WELRINIX.Clients.Office.Common.Dispose;
using WELRINIX.Clients.Office.Common.Views;
using WELRINIX.Services.Common.Client.Json;

namespace WELRINIX.Clients.Office.Common.Models.Modeling
{
    /// <summary>
    /// Document links adapter for exposure to Javascript.
    /// </summary>
    /// <seealso cref="WELRINIX.Clients.Office.Common.Dispose.Disposable" />
    /// <seealso cref="WELRINIX.Clients.Office.Common.Models.Modeling.IOfficeDocumentLinksAdapter" />
    [System.Runtime.InteropServices.ClassInterface(System.Runtime.InteropServices.ClassInterfaceType.None)]
    [System.Runtime.InteropServices.ComDefaultInterface(typeof(IOfficeDocumentLinksAdapter))]
    [System.Runtime.InteropServices.ComVisible(true)]
    [System.Runtime.InteropServices.Guid("65712047-1A63-4A80-ACCC-9E4534DA73AB")]
    public class OfficeDocumentLinksAdapter : Disposable, IOfficeDocumentLinksAdapter
    {

        /// <summary>
        /// The browser
        /// </summary>
        private readonly IBrowser browser;

        /// <summary>
        /// The document links
        /// </summary>
        private IOfficeDocumentLinks documentLinks;

        /// <summary>
        /// Initializes a new instance of the <see cref="OfficeDocumentLinksAdapter"/> class.
        /// </summary>
        /// <param name="browser">The browser.</param>
        /// <param name="documentLinks">The document links.</param>
        public OfficeDocumentLinksAdapter(IBrowser browser, IOfficeDocumentLinks documentLinks)
        {
            this.browser = browser;
            this.documentLinks = documentLinks;
        }

        /// <summary>
        /// Gets a value indicating the number of links.
        /// </summary>
        /// <value>
        /// The count.
        /// </value>
        public int Count => documentLinks.Count;

        /// <summary>
        /// Gets the links asynchronous.
        /// </summary>
        /// <param name="start">The start index.</param>
        /// <param name="count">The number of items.</param>
        /// <param name="chunkSize">Size of the chunk.</param>
        /// <param name="callbackId">The callback identifier.</param>
        /// <param name="doneMethod">The done method.</param>
        /// <param name="errorMethod">The error method.</param>
        public void GetLinksAsync(int start, int count, int chunkSize, string callbackId, string doneMethod, string errorMethod)
        {
            browser.InvokeAsync(callbackId, doneMethod, errorMethod, () =>
            {
                // Runs inside the InvokeAsync delegate, so a scan failure goes to the page's error
                // callback rather than being thrown back into script.
                var results = documentLinks.GetScanResults(start, count);
                // A null scan result is still sent through TransferContent as null content.
                // Non-null results are serialized and sent in pieces of chunkSize.
                return browser.TransferContent(chunkSize, callbackId, results == null ? null : results.ToJson());
            });
        }

        /// <summary>
        /// Changes the selection state of links.
        /// </summary>
        /// <param name="keysJson">The keys with changes.</param>
        /// <param name="select">if set to <c>true</c> posted keys are to be selected, otherwise they are to be deselected.</param>
        public void ChangeSelections(string keysJson, bool select)
        {
            // Parsing happens on the calling thread, so malformed JSON throws straight back to the
            // script caller.
            string[] keys = JsonUtilities.ParseJson<string[]>(keysJson);
            documentLinks.ChangeSelections(keys, select);
        }

        /// <summary>
        /// Updates the status of the links with an update request.
        /// </summary>
        /// <param name="callbackId">The callback identifier.</param>
        /// <param name="doneMethod">The done method.</param>
        /// <param name="errorMethod">The error method.</param>
        public void UpdateLinksAsync(string callbackId, string doneMethod, string errorMethod)
        {
            browser.InvokeAsync(callbackId, doneMethod, errorMethod, () =>
            {
                // The delegate returns whatever UpdateLinks returns, and InvokeAsync hands that
                // result to the done callback.
                return documentLinks.UpdateLinks();
            });
        }


        /// <summary>
        /// Disposes the managed.
        /// </summary>
        public override void DisposeManaged()
        {
            // The base disposal runs before the links are released.
            base.DisposeManaged();
            if (documentLinks != null)
            {
                try
                {
                    // The field is cleared only if Dispose returns normally. If it throws a
                    // RemotingException the field stays set, and a later disposal will try again.
                    documentLinks.Dispose();
                    documentLinks = null;
                }
                catch (System.Runtime.Remoting.RemotingException)
                {
                    // We tried to dispose twice, someone else must have gotten to it.
                }
            }
        }
    }
}
