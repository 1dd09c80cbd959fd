using WELRINIX.Clients.Office.Common.Dispose;
using System;
using System.Runtime.Remoting;
using System.Runtime.InteropServices;
using ComDefaultInterface = System.Runtime.InteropServices.ComDefaultInterfaceAttribute;
using ClassInterface = System.Runtime.InteropServices.ClassInterfaceAttribute;
using ClassInterfaceType = System.Runtime.InteropServices.ClassInterfaceType;

namespace WELRINIX.Clients.Office.Excel.Models.OfficeDocument
{
    /// <summary>
    /// COM-visible wrapper with a fixed Guid, so its registration stays stable between builds. Its
    /// members match OfficeApplicationWebviewAdapter, but it hands out OfficeDocumentCellAdapter
    /// instances.
    /// </summary>
    [ComVisible(true)]
    [Guid("EC840735-799A-4148-9283-4F63FC540E09")]
    [ClassInterfaceAttribute(ClassInterfaceType.None)]
    [ComDefaultInterfaceAttribute(typeof(IOfficeApplicationAdapter))]
    public class OfficeApplicationAdapter : Disposable, IOfficeApplicationAdapter
    {
        private IOfficeApplication app;

        /// <summary>
        /// Initializes a new instance of the <see cref="OfficeApplicationAdapter"/> class.
        /// </summary>
        /// <param name="app">The Office application.</param>
        public OfficeApplicationAdapter(IOfficeApplication app)
        {
            this.app = app;
        }

        /// <summary>
        /// Gets the active cell currently selected in the Excel worksheet.
        /// </summary>
        public IOfficeDocumentCellAdapter ActiveCell
        {
            // A new adapter is built on every read. The caller owns it, and disposing it disposes
            // the wrapped cell.
            get { return new OfficeDocumentCellAdapter(app.ActiveCell); }
        }

        /// <summary>
        /// Gets the document selection.
        /// </summary>
        public IOfficeDocumentCellAdapter Selection
        {
            get { return new OfficeDocumentCellAdapter(app.Selection); }
        }

        /// <summary>
        /// Disables the cut and copy modes of the Excel document.
        /// </summary>
        public void DisableCutCopyMode()
        {
            app.DisableCutCopyMode();
        }

        /// <summary>
        /// Evaluates an expression.
        /// </summary>
        /// <param name="expression">The expression to evaluate.</param>
        /// <returns>An expression result.</returns>
        public object Evaluate(string expression)
        {
            var result = app.Evaluate(expression);

            // Only cell results are wrapped. Every other evaluation result is returned as is.
            if (result is IOfficeDocumentCell)
            {
                return new OfficeDocumentCellAdapter(result as IOfficeDocumentCell);
            }

            return result;
        }

        /// <summary>
        /// Executes a command bars MSO command.
        /// </summary>
        /// <param name="idMso">The command identifier.</param>
        public void ExecuteCommandBarsMso(string idMso)
        {
            app.ExecuteCommandBarsMso(idMso);
        }

        /// <summary>
        /// Cleans up managed objects.
        /// </summary>
        public override void DisposeManaged()
        {
            // Always treat base
            base.DisposeManaged();

            // Dispose app object
            if (app != null)
            {
                // A RemotingException is ignored and the field is left set, so a repeated dispose
                // call tries again.
                try
                {
                    app.Dispose();
                    app = null;
                }
                catch (RemotingException)
                {
                }
            }
        }
    }
}
