/*
 * Runs Excel's built-in Decrease Decimal command on the active selection by executing the command
 * bar control with the stored id. Before that, PreAutomationTasks asks the user to accept that
 * there is no undo. It then refuses final workbooks and protected sheets that do not allow
 * formatting. The base checks run last.
 */
using FENDALIO.ExcelWrappers;
using FENDALIO.Exceptions;
using FENDALIO.OfficeAutomation;
using FENDALIO.OfficeWrappers;
using MITEZA.ExcelAutomation;
using MITEZA.Localization;

namespace MITEZA.ExcelFormattingApi
{
    public class DecreaseDecimalAutomationAction : OfficeAutomationAction
    {
        /// <summary>
        /// Id of the built-in command bar control that FindControl looks up.
        /// </summary>
        private const uint DecreaseDecimalControlId = 399;

        private readonly ExcelAutomationContext _automationContext;

        public DecreaseDecimalAutomationAction(ExcelAutomationContext context)
            : base("DecreaseDecimal",
                "FORMATTING",
                true, true, true, true, true,
                FENDALIO.Interfaces.OfficeAutomationActionType.Excel)
        {
            _automationContext = context;
        }

        protected override void PreAutomationTasks()
        {
            // The no-undo prompt comes first, so declining it cancels the action before any
            // workbook checks.
            if (!_automationContext.PromptManager.WarnAboutNoUndo())
            {
                throw new AutomationActionCanceledException();
            }

            using (var wb = _automationContext.ExcelApplication.GetActiveWorkbook(false))
            {
                if (wb.Final)
                {
                    throw new ExcelMarkedAsFinalStateException();
                }
            }

            using (var ws = _automationContext.ExcelApplication.GetActiveWorksheet())
            {
                using (var protection = ws.Protection)
                {
                    if (ws.IsProtected)
                    {
                        // All three formatting permissions are required. A missing cell, row or
                        // column permission alone blocks the action.
                        if (protection.AllowFormattingCells == false ||
                            protection.AllowFormattingRows == false ||
                            protection.AllowFormattingColumns == false)
                        {
                            throw new ProtectedWorksheetException(ResourceStrings
                                .Excel_ShortCutKeys_RunQuickKeyOnProtectedSheetWarning);
                        }
                    }
                }
            }

            // The base pre-tasks run only after every local check has passed.
            base.PreAutomationTasks();
        }

        protected override void AutomationTask()
        {
            ExecuteNativeFunctionality();
        }

        public override void CleanUp()
        {
            //Base Class does not require any cleanup task.
            return;
        }

        protected void ExecuteNativeFunctionality()
        {
            // The command bar collection and the found control are both disposed once the native
            // command returns.
            using (var cmdBars = _automationContext.ExcelApplication.CommandBars)
            {
                using (var cmdBarControl = cmdBars.FindControl(DecreaseDecimalControlId))
                {
                    cmdBarControl.Execute();
                }
            }
        }
    }
}
