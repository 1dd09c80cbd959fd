using System;
using System.Runtime.InteropServices;

namespace WELRINIX.Clients.Office.Excel.Models.OfficeDocument {
    /// <summary>
    /// Document application adapter
    /// </summary>
    [ComVisible(true)]
    [Guid("fb0db5b0-58b6-4f40-a777-37771089996f")]
    [InterfaceType(ComInterfaceType.InterfaceIsDual)]
    public interface IOfficeApplicationAdapter {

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
        IOfficeDocumentCellAdapter ActiveCell { get; }

        /// <summary>
        /// Gets the current selection
        /// </summary>
        IOfficeDocumentCellAdapter Selection { get; }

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
