/*
 * A single callback for a completed function refresh; the context has no MarshalAs, so it crosses
 * COM as a VARIANT.
 */
using System;
using System.Runtime.InteropServices;

namespace WELRINIX.Clients.Office.Excel.Models.ProductQuery.Functions
{
    [ComVisible(true)]
    [InterfaceType(ComInterfaceType.InterfaceIsIUnknown)]
    [Guid("10135493-8868-4EDA-99BA-11E7E518783D")]
    public interface IFunctionRefreshEvents
    {
        void FunctionRefreshComplete(object varContext);
    }
}
