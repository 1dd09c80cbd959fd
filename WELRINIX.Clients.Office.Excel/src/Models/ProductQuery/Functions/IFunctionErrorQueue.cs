/*
 * Collects function errors described by site, function name, message id and severity, and hands
 * them to an IFunctionErrorHandler through TransferErrors; DocumentManager and FunctionStrategy
 * are settable so the owner can attach them.
 */
using System;
using System.Runtime.InteropServices;

namespace WELRINIX.Clients.Office.Excel.Models.ProductQuery.Functions
{
    [ComVisible(true)]
    [InterfaceType(ComInterfaceType.InterfaceIsIUnknown)]
    [Guid("CD79C0F7-D710-4454-8917-4AAC0E5B5CFB")]
    public interface IFunctionErrorQueue
    {
        IDocumentManager DocumentManager { get; set; }
        IFunctionStrategy FunctionStrategy { get; set; }

        /// <summary>
        /// Both strings cross as COM BSTRs; AddError returns nothing, while CreateErrorContext
        /// takes the same four inputs and returns an object.
        /// </summary>
        void AddError(object varSite, [MarshalAs(UnmanagedType.BStr)] string functionName, [MarshalAs(UnmanagedType.BStr)] string errorMessageId, int severity);
        object CreateErrorContext(object varSite, [MarshalAs(UnmanagedType.BStr)] string functionName, [MarshalAs(UnmanagedType.BStr)] string errorMessageId, int severity);
        void TransferErrors(IFunctionErrorHandler handler);
        void Clear();
    }
}
