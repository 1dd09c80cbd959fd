/*
 * IUnknown-only callback interface for actions the model raises: function refresh, scanning query
 * functions, reading audit arguments, and estimating and running function conversion in a
 * FunctionConversionMode over an untyped scope.
 */
using System.Runtime.InteropServices;

namespace WELRINIX.Clients.Office.Excel.Models
{
    [Guid("866D4AB8-F966-4D04-B4BF-4BFA3988F082")]
    [ComVisible(true)]
    [InterfaceType(ComInterfaceType.InterfaceIsIUnknown)]
    public interface IExcelModelActionEvents
    {
        object TriggerFunctionRefresh(
          bool bRestrictedScope,
          OfficeScope scope,
          bool bIsCommitted);

        object[] TriggerScanQueryFunctions();

        object[] TriggerGetAuditArguments(object site);

        int TriggerEstimateFunctionConversionCost(
          FunctionConversionMode mode,
          object scope);

        bool TriggerFunctionConversion(FunctionConversionMode mode, object scope);
    }
}
