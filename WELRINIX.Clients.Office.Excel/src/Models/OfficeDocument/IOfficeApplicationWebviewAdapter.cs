using System.Runtime.InteropServices;

namespace WELRINIX.Clients.Office.Excel.Models.OfficeDocument {
    /// <summary>
    /// Application adapter
    /// </summary>
    [ComVisible(true)]
    [InterfaceType(ComInterfaceType.InterfaceIsIDispatch)]
    public interface IOfficeApplicationWebviewAdapter {
        /// <summary>
        /// Disables Cut/Copy mode
        /// </summary>
        void DisableCutCopyMode();

        /// <summary>
        /// Evaluates an expression (can be a scalar method, expression or a range of data)
        /// </summary>
        /// <param name="expression"></param>
        /// <returns></returns>
        object Evaluate(string expression);

        /// <summary>
        /// Gets the active cell
        /// </summary>
        IOfficeDocumentCellWebviewAdapter ActiveCell { get; }

        /// <summary>
        /// Gets the current selection
        /// </summary>
        IOfficeDocumentCellWebviewAdapter Selection { get; }

        /// <summary>
        /// Disposes the application and native resources
        /// </summary>
        void Dispose();

        /// <summary>
        /// Execute a CommandBars method exec
        /// </summary>
        /// <param name="idMso"></param>
        void ExecuteCommandBarsMso(string idMso);
    }
}
