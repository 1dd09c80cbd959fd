/*
 * IDispatch-only, disposable product query provider for the webview: ExecuteSimpleRequest takes a
 * JSON request and returns a results adapter of the same type as CurrentResults, and
 * GetCustomError returns an error string.
 */
using WELRINIX.Clients.Office.Excel.Models.ProductQuery.Results;
using System;
using System.Runtime.InteropServices;

namespace WELRINIX.Clients.Office.Common.Models.ProductQuery
{
    [InterfaceType(ComInterfaceType.InterfaceIsIDispatch)]
    [ComVisible(true)]
    public interface IExcelProductQueryProviderWebview : IProductQueryProvider, IDisposable
    {
        ExcelProductQueryResultsWebviewAdapter CurrentResults { get; }

        ExcelProductQueryResultsWebviewAdapter ExecuteSimpleRequest(
          string requestJson);

        string GetCustomError();
    }
}
