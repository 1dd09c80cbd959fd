/*
 * A renderer initialized from a request context, adding only Initialize to the rendering members
 * it inherits from IFunctionResponseRenderer.
 */
using System.Runtime.InteropServices;

namespace WELRINIX.Clients.Office.Excel.Models.ProductQuery.Functions
{
    [ComVisible(true)]
    [InterfaceType(ComInterfaceType.InterfaceIsIUnknown)]
    [Guid("B5E064C5-1A5F-438A-9DB5-DDB04E31BA88")]
    public interface IFunctionResponseRendererInitialize : IFunctionResponseRenderer
    {
        void Initialize(IFunctionRequestContext context);
    }
}
