/*
 * A narrower view that matches the Strategy, BeginRendering and EndRendering members of
 * IFunctionManager without initialization or prompts; BeginRendering takes the completed requests
 * and EndRendering takes the context.
 */
using System;
using System.Runtime.InteropServices;
using WELRINIX.Clients.Office.Excel.Models.ProductQuery.Functions.Descriptors;
using WELRINIX.Clients.Office.Common.Models.Dependencies;

namespace WELRINIX.Clients.Office.Excel.Models.ProductQuery.Functions
{
    [ComVisible(true)]
    [InterfaceType(ComInterfaceType.InterfaceIsIUnknown)]
    [Guid("2C36A8E8-96E7-4926-B081-0D116082FBB0")]
    public interface IFunctionProxy
    {
        IFunctionStrategy Strategy { get; }
        void BeginRendering(IFunctionRequestCollection completedRequests);
        void EndRendering(object varContext);
    }
}
