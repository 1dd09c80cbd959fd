/*
 * Exposes an export of a wrapped key group collection to COM and browser callers. The options JSON
 * is parsed as KeyGroupCollectionExportOptions, the export runs in a lambda passed to
 * AsyncUtilities.InvokeAsync with the browser, callback id and done and error method names, and
 * the result is wrapped in an OfficeDocumentExportResultsAdapter.
 */
using Microsoft.Practices.Unity.InterceptionExtension;
using WELRINIX.Clients.Office.Common;
using WELRINIX.Clients.Office.Common.Async;
using WELRINIX.Clients.Office.Common.Models.OfficeDocument;
using WELRINIX.Clients.Office.Common.Models.ProductQuery.Results;
using WELRINIX.Clients.Office.Excel.Models.OfficeDocument;
using WELRINIX.Services.Common.Client.Json;
using System;
using System.Runtime.InteropServices;

namespace WELRINIX.Clients.Office.Excel.Models.ProductQuery.Results
{
    /// <summary>
    /// A specialized keygroup collection class, meant to wrap and expose calss to comhost and async javascript
    /// </summary>
    [ComVisible(true)]
    [Guid("6E2C723E-DFDA-48E0-A8B7-ED004602FFD8")]
    [ClassInterface(ClassInterfaceType.None)]
    [ComDefaultInterface(typeof(IExportableKeyGroupCollectionAdapter))]
    public partial class ExportableKeyGroupCollectionAdapter : KeyGroupCollectionAdapter, IExportableKeyGroupCollectionAdapter
    {
        public ExportableKeyGroupCollectionAdapter(IKeyGroupCollection collection, ExcelModel excelModel, WELRINIX.Clients.Office.Common.Views.IBrowser browser)
            : base(collection, excelModel, browser)
        {
        }

        #region Async
        public void ExportAsync(string optionsJson, string callbackId, string doneMethod, string errorMethod)
        {
            AsyncUtilities.InvokeAsync(Browser, callbackId, doneMethod, errorMethod,
                () =>
                {
                    try
                    {
                        // The cast throws when the wrapped collection is not an
                        // ExportableKeyGroupCollection; like a JSON parse failure, it is raised
                        // inside the work given to InvokeAsync.
                        return new OfficeDocumentExportResultsAdapter(((ExportableKeyGroupCollection)Collection).Export(optionsJson.ParseJson<KeyGroupCollectionExportOptions>()));
                    }
                    catch (Exception)
                    {
                        throw;
                    }
                });
        }

        #endregion
    }
}
