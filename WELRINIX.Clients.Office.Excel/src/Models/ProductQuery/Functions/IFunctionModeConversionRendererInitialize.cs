/*
 * Adds an Initialize step that takes a string id and the mode context to
 * IFunctionConversionRenderer, which supplies EstimateCost and ConvertFunction.
 */
using System.Runtime.InteropServices;

namespace WELRINIX.Clients.Office.Excel.Models.ProductQuery.Functions
{
    [ComVisible(true)]
    [InterfaceType(ComInterfaceType.InterfaceIsIUnknown)]
    [Guid("2A1A7722-BBB1-4D9A-9B93-663AFA6345CD")]
    public interface IFunctionModeConversionRendererInitialize : IFunctionConversionRenderer
    {
        void Initialize(string id, IFunctionModeContext modeContext);
    }
}
