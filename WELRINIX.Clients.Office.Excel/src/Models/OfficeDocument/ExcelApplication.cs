using System;
using Microsoft.Office.Interop.Excel;
using WELRINIX.Clients.Office.Common;
using WELRINIX.Clients.Office.Common.Remote;

namespace WELRINIX.Clients.Office.Excel.Models.OfficeDocument
{
    /// <summary>
    /// The Excel application as the document service hands it to pages: cut/copy mode, evaluation,
    /// the active cell and selection, and built-in commands by idMso.
    /// </summary>
    public class ExcelApplication : RemoteObject, IOfficeApplication
    {
        private Application application;

        public ExcelApplication(Application application) : base(true)
        {
            this.application = application;
        }

        public void DisableCutCopyMode()
        {
            // Zero is Excel's False, which ends cut or copy mode and clears the moving border
            // around the copied cells. XlCutCopyMode names only xlCopy and xlCut, hence the cast.
            this.application.CutCopyMode = (XlCutCopyMode)0;
        }

        public object Evaluate(string expression)
        {
            return this.application.Evaluate(expression);
        }

        public IOfficeDocumentCell ActiveCell
        {
            get { return new ExcelDocumentCell(this.application.ActiveCell); }
        }

        public IOfficeDocumentCell Selection
        {
            get
            {
                // The selection may be a shape or chart rather than a Range. The cast then gives
                // null, and so does this property, instead of throwing.
                var range = this.application.Selection as Range;
                return range != null ? new ExcelDocumentCell(range) : null;
            }
        }

        public void ExecuteCommandBarsMso(string idMso)
        {
            this.application.CommandBars.ExecuteMso(idMso);
        }

        /// <summary>
        /// The field is cleared after the release so this object holds no reference to the released
        /// COM object.
        /// </summary>
        public override void DisposeUnmanaged()
        {
            CommonUtilities.SafeReleaseComObject(this.application);
            this.application = null;
            base.DisposeUnmanaged();
        }
    }
}
