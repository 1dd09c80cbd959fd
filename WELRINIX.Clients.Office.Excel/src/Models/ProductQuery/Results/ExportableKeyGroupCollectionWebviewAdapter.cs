/*
 * Gives a webview synchronous access to a wrapped key group collection. Export parses the options
 * JSON, runs the collection's export, and returns the result wrapped in an
 * OfficeDocumentExportResultsWebviewAdapter, which it also keeps. GetKeys returns ranges of group
 * keys as JSON.
 */
using WELRINIX.Clients.Office.Common;
using WELRINIX.Clients.Office.Common.Async;
using WELRINIX.Clients.Office.Common.Models.OfficeDocument;
using WELRINIX.Clients.Office.Common.Models.ProductQuery.Results;
using WELRINIX.Clients.Office.Excel.Models.OfficeDocument;
using WELRINIX.Services.Common.Client.Json;
using System;
using System.Linq;
using System.Runtime.InteropServices;

namespace WELRINIX.Clients.Office.Excel.Models.ProductQuery.Results
{
    /// <summary>
    /// A specialized keygroup collection class, meant to wrap and expose calss to comhost and async javascript
    /// </summary>
    
    [ComVisible(true)]
    [ClassInterface(ClassInterfaceType.None)]
    [ComDefaultInterface(typeof(IExportableKeyGroupCollectionWebviewAdapter))]
    public partial class ExportableKeyGroupCollectionWebviewAdapter : KeyGroupCollectionAdapter, IExportableKeyGroupCollectionWebviewAdapter
    {
        public ExportableKeyGroupCollectionWebviewAdapter(IKeyGroupCollection collection, ExcelModel excelModel, WELRINIX.Clients.Office.Common.Views.IBrowser browser)
            : base(collection, excelModel, browser)
        {
        }

        /// <summary>
        /// Results from an Export operation
        /// </summary>
        public OfficeDocumentExportResultsWebviewAdapter ExportResults { get; private set; }
        
        #region Export
        public OfficeDocumentExportResultsWebviewAdapter Export(string optionsJson)
        {
            try
            {
                // The cast throws unless the wrapped collection is an
                // ExportableKeyGroupCollection.
                var results = ((ExportableKeyGroupCollection)Collection).Export(optionsJson.ParseJson<KeyGroupCollectionExportOptions>());
                // ExportResults holds only the latest successful export; a failed call leaves the
                // previous value in place.
                ExportResults = new OfficeDocumentExportResultsWebviewAdapter(results);
                return ExportResults;
            } catch (Exception)
            {
                throw;
            }

            
        }
        #endregion
        public string GetKeys(int index = 0, int? length = null)
        {
            // With no length, the range runs to the end. For example, Count 8 and index 5 give
            // GetRange(5, 3).
            length = length ?? Collection.Count - index;
            return JsonUtilities.ToJson(Collection.GetRange(index, (int)length).Select(g => g.Keys).ToArray());
        }
    }

}
