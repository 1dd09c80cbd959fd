/*
 * A renderer variant initialized from a string id and a mode context instead of a request context,
 * with the same Initialize shape as IFunctionModeConversionRendererInitialize.
 */
using System.Runtime.InteropServices;
using System;
using WELRINIX.Clients.Office.Excel.Models.ProductQuery.Functions.Descriptors;

namespace WELRINIX.Clients.Office.Excel.Models.ProductQuery.Functions
{
    [ComVisible(true)]
    [InterfaceType(ComInterfaceType.InterfaceIsIUnknown)]
    [Guid("74AD97F9-A8D9-408B-8CA3-AF8D0074C59D")]
    public interface IFunctionResponseRendererModeInitialize : IFunctionResponseRenderer
    {
        void Initialize(string id, IFunctionModeContext modeContext);
    }
}
