/*
 * Top-level COM entry for function handling: it exposes the strategy and prompt provider, is
 * initialized with the Excel model, and wraps rendering of completed requests between
 * BeginRendering and EndRendering.
 */
using System;
using System.Runtime.InteropServices;

namespace WELRINIX.Clients.Office.Excel.Models.ProductQuery.Functions
{
    [ComVisible(true)]
    [InterfaceType(ComInterfaceType.InterfaceIsIUnknown)]
    [Guid("CA79741D-7FFE-48CA-A086-FC105237EBD5")]
    public interface IFunctionManager
    {
        IFunctionStrategy Strategy { get; }
        IFunctionPromptProvider PromptProvider { get; }

        void Initialize(IExcelModel officeModel);
        /// <summary>
        /// Unlike Initialize, it takes the strategy as an argument, so a test can supply its own.
        /// </summary>
        void InitializeForUnitTests(IExcelModel officeModel, IFunctionStrategy functionStrategy);
        void BeginRendering(IFunctionRequestCollection completedRequests);
        void EndRendering(object varContext);
        void OnFunctionRefreshStart();
    }
}
