/*
 * Builds a request as an untyped object array from a string id and a mode context, matching the
 * return type of IFunctionMode.CreateRequest.
 */
using System.Runtime.InteropServices;
using System;
using WELRINIX.Clients.Office.Excel.Models.ProductQuery.Functions.Descriptors;

namespace WELRINIX.Clients.Office.Excel.Models.ProductQuery.Functions
{
    [ComVisible(true)]
    [InterfaceType(ComInterfaceType.InterfaceIsIUnknown)]
    [Guid("9380D95C-3F41-49AF-AC2B-7DB3FBBC4527")]
    public interface IFunctionModeRequestFactory
    {
        object[] CreateRequest(string id, IFunctionModeContext modeContext);
    }
}
