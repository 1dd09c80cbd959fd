/*
 * Opens Excel's insert-hyperlink command through its ribbon control id. If that id raises a COM
 * error, it falls back to the link gallery id. The id comes from the base constructor, and both
 * running the command and checking availability try the two ids in the same order.
 */
using FENDALIO.ExcelWrappers;
using FENDALIO.Interfaces;
using FENDALIO.OfficeWrappers;

namespace MITEZA.ExcelAutomation
{
    /// <summary>
    /// Automation action for native Excel activity - "NativeExcelInsertHyperlink"
    /// </summary>
    public class InsertHyperlinkNativeAutomationAction : NativeExcelFunctionalityAutomationAction
    {
        #region Constructors...
        /// <summary>
        /// Creates a new InsertHyperlinkNativeExcel automation action
        /// </summary>
        /// <param name="context">automation context</param>
        public InsertHyperlinkNativeAutomationAction(ExcelAutomationContext context, string activityType, string category)
          : base(context, ExcelidMso.NativeExcelInsertHyperLink, activityType, category)
        {
            _app = context.ExcelApplication;
        }
        #endregion

        #region Overriden methods
        /// <summary>
        /// Declared virtual rather than override, so it hides the base version. AutomationTask is
        /// overridden below so that this fallback version is the one that runs.
        /// </summary>
        protected virtual void ExecuteCommand()
        {
            using (CommandBars cbs = _app.CommandBars)
            {
                try
                {
                    cbs.ExecuteMso(_msoControlName);
                }
                catch (System.Runtime.InteropServices.COMException)
                {
                    // between Excel 2007 and 2013 the Hyperlink gallery was renamed accordingly
                    cbs.ExecuteMso(ExcelidMso.NativeExcelInsertLinkGallery);
                }
            }
        }

        protected override void AutomationTask()
        {
            ExecuteCommand();
        }

        protected override bool CanExecute()
        {
            using (CommandBars cbs = _app.CommandBars)
            {
                // between Excel 2007 and 2013 the Hyperlink gallery was renamed accordingly
                try
                {
                    // If the first id is not recognized it raises a COM error, which moves the
                    // check to the gallery id.
                    return cbs.GetEnabledMso(_msoControlName);
                }
                catch (System.Runtime.InteropServices.COMException)
                {
                    // Any non-COM error from the first id falls through to the final false.
                    return cbs.GetEnabledMso(ExcelidMso.NativeExcelInsertLinkGallery);
                }
                catch
                {
                }
                return false;
            }
        }
        #endregion
    }
}
