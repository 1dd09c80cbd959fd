/*
 * Receives batches of errors, can show them in a dialog, and reports through HasStoredErrors
 * whether it holds any errors.
 */
using System.Runtime.InteropServices;

namespace WELRINIX.Clients.Office.Excel.Models.ProductQuery.Functions
{
    [ComVisible(true)]
    [InterfaceType(ComInterfaceType.InterfaceIsIUnknown)]
    [Guid("0A7DEF46-3075-4463-B753-44F81117C803")]
    public interface IFunctionErrorHandler
    {
        /// <summary>
        /// errorCount sizes the errors array for native callers through SizeParamIndex 1.
        /// </summary>
        void HandleErrors([MarshalAs(UnmanagedType.LPArray, SizeParamIndex = 1)] object[] errors, int errorCount, bool showErrorDialog);

        void ShowErrorDialog();

        bool HasStoredErrors { get; }
    }
}
