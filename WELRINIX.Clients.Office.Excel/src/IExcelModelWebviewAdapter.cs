/*
 * Extends the common Office webview adapter with Excel-specific calls, exposed as a dual COM
 * interface so callers can bind early or through dispatch.
 */
using WELRINIX.Clients.Office.Common.Models;
using System;
using System.Runtime.InteropServices;

namespace WELRINIX.Clients.Office.Excel
{
    [ComVisible(true)]
    [Guid("8A120722-9627-464D-A48A-26EDF2E7783B")]
    [InterfaceType(ComInterfaceType.InterfaceIsDual)]
    public interface IExcelModelWebviewAdapter : IOfficeModelWebViewAdapter
    {
        string GetFunctionDescriptorsJson();

        void EnableAutoSizeColumns();

        object OfficeApiSettings();

        string GetRefreshPerformanceEntries();
    }
}
