/*
 * Exposes one function model through an IUnknown-only COM interface, so callers must bind early
 * rather than through IDispatch.
 */
using WELRINIX.Clients.Office.Excel.Models.ProductQuery.Functions;
using System;
using System.Runtime.InteropServices;

namespace WELRINIX.Clients.Office.Excel
{
    [Guid("0500F2EE-D7CA-47CF-B854-E42BA1C9C609")]
    [InterfaceType(ComInterfaceType.InterfaceIsIUnknown)]
    [ComVisible(true)]
    public interface IFunctionModelProvider
    {
        IFunctionModel Model { get; }
    }
}
