/*
 * Two notifications for model settings, each carrying a bool: one for data-request permission and
 * one for the overwrite prompt.
 */
using System;
using System.Runtime.InteropServices;

namespace WELRINIX.Clients.Office.Excel.Models.ProductQuery.Functions
{
    [ComVisible(true)]
    [InterfaceType(ComInterfaceType.InterfaceIsIUnknown)]
    [Guid("3FC006A7-ABC8-4135-B9E4-2E186D30EC55")]
    public interface IFunctionModelEvents
    {
        void AllowDataRequestsChanged(bool bAllowDataRequests);
        void EnableOverwritePromptChanged(bool bEnableOverwritePrompt);
    }
}
