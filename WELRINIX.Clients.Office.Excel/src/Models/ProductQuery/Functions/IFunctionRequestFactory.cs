/*
 * Builds a request array directly from a request context, unlike IFunctionModeRequestFactory,
 * which works from a mode context and an id.
 */
using System;
using System.Runtime.InteropServices;
using WELRINIX.Clients.Office.Excel.Models.ProductQuery.Functions.Descriptors;

namespace WELRINIX.Clients.Office.Excel.Models.ProductQuery.Functions
{
    [ComVisible(true)]
    [InterfaceType(ComInterfaceType.InterfaceIsIUnknown)]
    [Guid("F4B54F35-C536-4BB8-82D5-9E642383DFB7")]
    public interface IFunctionRequestFactory
    {
        object[] CreateRequest(IFunctionRequestContext requestContext);
    }
}
