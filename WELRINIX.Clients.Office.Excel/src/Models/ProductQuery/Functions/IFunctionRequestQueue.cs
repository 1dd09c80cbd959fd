/*
 * Holds pending request contexts and works on them in batches: requests are added, the sites of
 * the current batch are refreshed with a context passed by ref, the batch is removed, or the whole
 * queue is cleared.
 */
using System.Runtime.InteropServices;
using System;

namespace WELRINIX.Clients.Office.Excel.Models.ProductQuery.Functions
{
    [ComVisible(true)]
    [InterfaceType(ComInterfaceType.InterfaceIsIUnknown)]
    [Guid("CEDA421F-8463-4F5F-9B56-AE5D3B5EE088")]
    public interface IFunctionRequestQueue
    {
        IFunctionStrategy Strategy { get; set; }
        IDocumentManager DocumentManager { get; set; }
        IFunctionTraceWriter TraceWriter { get; set; }

        bool HasPendingRequests { get; }

        void AddRequest(IFunctionRequestContext requestContext);
        /// <summary>
        /// With ref the callee may replace context, and the caller then sees the new object.
        /// </summary>
        bool RefreshCurrentBatchSites(ref object context);
        void RemoveCurrentBatch();
        void Clear();
    }
}
