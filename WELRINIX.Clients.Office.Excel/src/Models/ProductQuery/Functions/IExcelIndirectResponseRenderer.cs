using System.Runtime.InteropServices;

namespace WELRINIX.Clients.Office.Excel.Models.ProductQuery.Functions {
    /// <summary>
    /// Defines a renderer generating indirect responses for Excel
    /// </summary>
    [ComVisible(true)]
    [Guid("55C5EFAF-2C5F-4586-8A94-AE7C5F63D146")]
    [InterfaceType(ComInterfaceType.InterfaceIsIUnknown)]
    public interface IExcelIndirectResponseRenderer : IFunctionResponseRenderer {
        /// <summary>
        /// Target to which response will render
        /// </summary>
        IExcelRange Target { get; }
    }
}
