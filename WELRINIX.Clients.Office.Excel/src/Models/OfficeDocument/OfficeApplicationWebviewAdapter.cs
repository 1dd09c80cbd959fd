using WELRINIX.Clients.Office.Common.Dispose;
using System.Runtime.Remoting;
using System.Runtime.InteropServices;
using ComDefaultInterface = System.Runtime.InteropServices.ComDefaultInterfaceAttribute;
using ClassInterface = System.Runtime.InteropServices.ClassInterfaceAttribute;
using ClassInterfaceType = System.Runtime.InteropServices.ClassInterfaceType;

namespace WELRINIX.Clients.Office.Excel.Models.OfficeDocument
{
    /// <summary>
    /// COM-visible wrapper that exposes the application object to page scripts through
    /// IOfficeApplicationWebviewAdapter only, because ClassInterfaceType.None generates no class
    /// interface. Disposing it also disposes the wrapped application.
    /// </summary>
    [ComVisible(true)]
    [ClassInterfaceAttribute(ClassInterfaceType.None)]
    [ComDefaultInterfaceAttribute(typeof(IOfficeApplicationWebviewAdapter))]
    public class OfficeApplicationWebviewAdapter : Disposable, IOfficeApplicationWebviewAdapter
    {
        private IOfficeApplication app;

        /// <summary>
        /// Initializes a new instance of the <see cref="OfficeApplicationWebviewAdapter"/> class.
        /// </summary>
        /// <param name="app">The Office application.</param>
        public OfficeApplicationWebviewAdapter(IOfficeApplication app)
        {
            this.app = app;
        }

        /// <summary>
        /// Gets the active cell currently selected in the Excel worksheet.
        /// </summary>
        public IOfficeDocumentCellWebviewAdapter ActiveCell
        {
            // Each read builds a new adapter, so two reads give two distinct wrappers around
            // whatever app.ActiveCell returns. Disposing one of them disposes its wrapped cell.
            get { return new OfficeDocumentCellWebviewAdapter(app.ActiveCell); }
        }

        /// <summary>
        /// Gets the document selection.
        /// </summary>
        public IOfficeDocumentCellWebviewAdapter Selection
        {
            get { return new OfficeDocumentCellWebviewAdapter(app.Selection); }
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
            // The result is passed through unchanged unless it is a cell. Scalars and arrays reach
            // the script as they come.
            var result = app.Evaluate(expression);

            // Only a cell result is wrapped, so that scripts receive the webview cell adapter
            // rather than the raw cell object.
            if (result is IOfficeDocumentCell)
            {
                return new OfficeDocumentCellWebviewAdapter(result as IOfficeDocumentCell);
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
                // A RemotingException during dispose is swallowed and app stays non-null, so a
                // later dispose call tries again.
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
