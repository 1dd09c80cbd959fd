/*
 * Pairs a request context with a function mode and gives mode components the request's site,
 * dispatch id, parameters, strategy and error queue; it can also queue errors and mark the request
 * as faulted.
 */
using System;
using System.Runtime.InteropServices;

namespace WELRINIX.Clients.Office.Excel.Models.ProductQuery.Functions
{
    [ComVisible(true)]
    [InterfaceType(ComInterfaceType.InterfaceIsIUnknown)]
    [Guid("1C8C3337-BB8B-4209-8942-A31A6F855BCB")]
    public interface IFunctionModeContext
    {
        IFunctionMode Mode { get; }
        IFunctionErrorQueue ErrorQueue { get; }
        IFunctionRequestContext RequestContext { get; }
        IFunctionStrategy Strategy { get; }
        object Site { get; }
        int DispId { get; }
        int ParameterCount { get; }

        object GetParameter(int index);

        /// <summary>
        /// The two arguments have the types that the RequestContext and Mode properties return.
        /// </summary>
        void Initialize(IFunctionRequestContext requestContext, IFunctionMode functionMode);

        /// <summary>
        /// The message crosses as a BSTR; severity is a plain int whose range is not fixed here.
        /// </summary>
        void QueueError([MarshalAs(UnmanagedType.BStr)] string errorMessage, int severity);

        bool RequestFaulted { get; set; }
    }
}
