/*
 * Receives refresh notices for single sites, with the request context and error queue, plus a
 * notice when the refresh completes; its strategy and document manager are settable.
 */
using System.Runtime.InteropServices;
using System;

namespace WELRINIX.Clients.Office.Excel.Models.ProductQuery.Functions
{
    [ComVisible(true)]
    [InterfaceType(ComInterfaceType.InterfaceIsIUnknown)]
    [Guid("D3E61DDB-47CC-40C9-A445-77074E80DB41")]
    public interface ISiteRefreshManager
    {
        void SiteRefreshed(IFunctionRequestContext requestContext, IFunctionErrorQueue errorQueue);
        void OnRefreshComplete();
        IFunctionStrategy Strategy { get; set; }
        IDocumentManager DocumentManager { get; set; }
    }
}
