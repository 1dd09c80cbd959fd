using System;

namespace WELRINIX.Clients.Office.Excel.Models.OfficeDocument {
    /// <summary>
    /// Application hosting the document
    /// </summary>
    public interface IOfficeApplication : IDisposable {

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
        IOfficeDocumentCell ActiveCell { get; }

        /// <summary>
        /// Gets the current selection
        /// </summary>
        IOfficeDocumentCell Selection { get; }

        /// <summary>
        /// Execute a CommandBars method exec
        /// </summary>
        /// <param name="idMso"></param>
        void ExecuteCommandBarsMso(string idMso);
    }
}
