/*
 * Stands in for an export result when only a text message is returned, as when no keys are
 * selected, by reporting a single non-range entry.
 */
using WELRINIX.Clients.Office.Common.Models;
using WELRINIX.Clients.Office.Common.Models.OfficeDocument;
using WELRINIX.Clients.Office.Excel.Models.OfficeDocument;
using System;
using System.Runtime.InteropServices;

namespace WELRINIX.Clients.Office.Excel.Models.ProductQuery.Results
{
    [ComVisible(true)]
    [Guid("45ACE06E-9E7D-4177-818C-91540435E541")]
    [ClassInterface(ClassInterfaceType.None)]
    [Serializable]
    [ComDefaultInterface(typeof(IOfficeDocumentExportResults))]
    public class MessageExportResults : IOfficeDocumentExportResults
    {
        private readonly string message;

        public MessageExportResults(string message)
        {
            this.message = message;
        }

        /// <summary>
        /// Count is 1 and IsRange is false, but GetResult returns the message for any index,
        /// MergeRangeResults returns null, and Dispose has nothing to release.
        /// </summary>
        public int Count => 1;

        public bool IsRange(int index)
        {
            return false;
        }

        public object GetResult(int index)
        {
            return message;
        }

        public IOfficeDocumentCell MergeRangeResults()
        {
            return null;
        }

        public void Dispose()
        {
            
        }
    }
}
