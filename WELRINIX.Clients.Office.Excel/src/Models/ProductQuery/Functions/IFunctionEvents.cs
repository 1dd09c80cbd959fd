/*
 * Event sink for the request pipeline: it flushes pending requests for a source, signals that
 * responses are ready, switches manual refresh, and refreshes a range on demand.
 */
using System;
using System.Runtime.InteropServices;

namespace WELRINIX.Clients.Office.Excel.Models.ProductQuery.Functions
{
    [ComVisible(true)]
    [InterfaceType(ComInterfaceType.InterfaceIsIUnknown)]
    [Guid("3E76FEE1-52D9-4EB6-BEED-5461DB23C879")]
    public interface IFunctionEvents
    {
        /// <summary>
        /// source crosses as a raw IUnknown and range as an IDispatch, so COM objects can be passed
        /// as they are.
        /// </summary>
        void FlushPendingRequests([MarshalAs(UnmanagedType.IUnknown)] object source);
        void ResponsesReady();
        void SetManualRefresh(bool isManualRefresh);
        void ManualRefresh([MarshalAs(UnmanagedType.IDispatch)] object range);
    }

}
