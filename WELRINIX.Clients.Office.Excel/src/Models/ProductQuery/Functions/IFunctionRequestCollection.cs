/*
 * Gathers request contexts, submits them through an IFunctionChannel, renders the responses, and
 * looks up results by request and site; its strategy, document manager, metadata, error handler
 * and trace writer are properties that the owner sets.
 */
using System;
using System.Runtime.InteropServices;

namespace WELRINIX.Clients.Office.Excel.Models.ProductQuery.Functions
{
    [ComVisible(true)]
    [InterfaceType(ComInterfaceType.InterfaceIsIUnknown)]
    [Guid("0C464CCD-8CCA-4305-AB21-FF5817D4F7A0")]
    public interface IFunctionRequestCollection
    {
        IFunctionStrategy Strategy { get; set; }
        IDocumentManager DocumentManager { get; set; }
        IFunctionMetadata Metadata { get; set; }
        IFunctionErrorHandler ErrorHandler { get; set; }
        IFunctionTraceWriter TraceWriter { get; set; }

        void AddRequest(IFunctionRequestContext context);
        /// <summary>
        /// The second parameter is named proxy but typed IFunctionManager; the channel's
        /// SubmitRequests takes a collection of this type as its callback.
        /// </summary>
        void Submit(IFunctionChannel channel, IFunctionManager proxy, object varContext);
        void Render(object[] responses, object varContext, bool autosizeColumns);
        /// <summary>
        /// Try-style lookup: the bool says whether result holds a value for that request and site.
        /// </summary>
        bool TryGetResult(object[] request, object site, out object result);
        void MergeCache(object cacheSurrogate);
        bool IsSiteInCompletedRequests(object varSite);
    }
}
