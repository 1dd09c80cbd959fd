using MITEZA.ExcelAutomation;
using FENDALIO.ExcelWrappers;
using FENDALIO.Exceptions;
using FENDALIO.Interfaces;
using FENDALIO.OfficeAutomation;
using FENDALIO.OfficeWrappers;
using System;

namespace FENDALIO.ExcelLinking
{
    /// <summary>
    /// A specialized Automation Action for Excel related operations.
    /// </summary>
    public class ExcelStateValidationAutomationAction : BaseExcelAutomationAction
    {
        protected ExcelAutomationContext _automationContext;

        /// <summary>
        /// Constructor specifying all settings
        /// </summary>
        /// <param name="context"></param>
        /// <param name="activityID"></param>
        /// <param name="category"></param>
        public ExcelStateValidationAutomationAction(ExcelAutomationContext context, string activityID, string category)
                    : base(context.ExcelApplication, activityID, category)
        {
            _automationContext = context;
        }

        public ExcelStateValidationAutomationAction(ExcelAutomationContext context, Func<bool> specializedTestFunction, string activityID, string category)
            : base(specializedTestFunction, activityID, category)
        {
            _automationContext = context;
        }

        /// <summary>
        /// Constructor specifying several settings (destination, category, and activity type) 
        /// and use default values for remaining.
        /// </summary>
        /// <param name="context"></param>
        /// <param name="activityTypeId"></param>
        /// <param name="category"></param>
        /// <param name="dt"></param>
        public ExcelStateValidationAutomationAction(ExcelAutomationContext context, string activityTypeId, string category, DestinationType dt = DestinationType.Excel)
                    : base(context.ExcelApplication, activityTypeId, category)
        {
            _automationContext = context;
        }

        #region Pre-processing & post-processing

        /// <summary>
        /// Checks, in order, the sheet type, copyability, shared mode, structure protection, sheet
        /// protection and the clipboard; the first failure throws and the action stops.
        /// </summary>
        protected override void PreAutomationTasks()
        {
            base.PreAutomationTasks();

            // Checked before GetActiveWorkbook so a missing workbook gives a specific error.
            if (false == _app.HasActiveWorkbook())
            {
                throw new ActiveWorkbookDoesNotExistException();
            }


            Worksheet worksheet;
            Workbook workbook = _app.GetActiveWorkbook();
            try
            {
                using (ISheet sheet = _app.GetActiveSheet())
                {
                    // A range cannot be copied from a chart sheet.
                    if (sheet is Chartsheet)
                    {
                        throw new CannotCopyChartFromChartsheetException();
                    }
                }

                // Embedded chart includes embeded OLE etc
                // Cannot do if workbook is super hidden
                if (!_automationContext.IsWorkbookCopyable(workbook))
                {
                    throw new WorkbookNotValidForCopyException();
                }

                if (workbook.MultiUserEditing)
                {
                    throw new SourceFileInSharedMode();
                }

                if (workbook.IsStructureProtected == true)
                {
                    throw new ProtectedWorkbookException();
                }

                // Sheet protection is checked only when the active sheet is a worksheet.
                if (workbook.TryGetActiveWorksheet(out worksheet))
                    using (worksheet)
                    {
                        if (worksheet.IsProtected == true)
                        {
                            throw new ProtectedWorksheetException();
                        }
                    }

                // Now that we check that the source is valid, check the clipboard...

                // Check whether the clipboard is blocked by some external process
                // If yes, prevent the action by throwing an exception & specifiying the application
                string blockingApplication = string.Empty;
                // Checked last, so a blocked clipboard is reported only when the source itself
                // passes every check.
                if (_automationContext.GetClipboardOwner(out blockingApplication))
                {
                    // It is holding the clipboard and preventng operation
                    if (string.IsNullOrEmpty(blockingApplication))
                    {
                        // We could not get the application name, throw generic message
                        throw new CannotCopyRangeToClipboardException(MITEZA.Localization.ResourceStrings.ClipboardBlockedExceptionMessageGeneric);
                    }
                    else
                    {
                        // Name application in message
                        throw new CannotCopyRangeToClipboardException(string.Format(MITEZA.Localization.ResourceStrings.ClipboardBlockedExceptionMessage, blockingApplication));
                    }
                }
            }
            finally
            {
                // The workbook is disposed whether or not a check throws.
                if (workbook != null)
                {
                    workbook.Dispose();
                }
            }
        }

        protected override void AutomationTask()
        {
            base.AutomationTask();
        }

        /// <summary>
        /// The mutex is taken through the context, so all actions sharing it are serialized.
        /// </summary>
        protected override bool AcquireMutex(int timeout)
        {
            return _automationContext.AcquireMutex(_mutex, timeout);
        }

        protected override void ReleaseMutex()
        {
            _automationContext.ReleaseMutex(_mutex);
        }
        #endregion
    }
}
