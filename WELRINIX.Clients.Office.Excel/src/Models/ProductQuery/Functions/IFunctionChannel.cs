/*
 * Declares a COM channel that takes a batch of requests with payload keys and a context, reports
 * back through a request collection, and is released with Dispose.
 */
using System.Runtime.InteropServices;

namespace WELRINIX.Clients.Office.Excel.Models.ProductQuery.Functions
{
    /// <summary>
    /// The Guid is the interface id that native code asks for, so changing it stops existing COM
    /// clients from finding this interface.
    /// </summary>
    [ComVisible(true)]
    [InterfaceType(ComInterfaceType.InterfaceIsIUnknown)]
    [Guid("CEF4261A-326D-4709-8A32-13106615789B")]
    public interface IFunctionChannel
    {
        /// <summary>
        /// Each SizeParamIndex names the count that sizes its array for native callers:
        /// requestCount sizes requests and payloadKeyCount sizes payloadKeys.
        /// </summary>
        void SubmitRequests([MarshalAs(UnmanagedType.LPArray, SizeParamIndex = 1)] object[] requests, int requestCount, [MarshalAs(UnmanagedType.LPArray, SizeParamIndex = 3)] string[] payloadKeys, int payloadKeyCount, object varContext, IFunctionRequestCollection callback);

        void Dispose();
    }
}
