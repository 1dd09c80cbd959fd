using System;
using FENDALIO.ExcelWrappers;
using FENDALIO.Exceptions;
using FENDALIO.OfficeAutomation;
using MITEZA.ExcelAutomation;
using MITEZA.Localization;
using MITEZA.Notification;

namespace MITEZA.StylesAndCyclesApi
{
    /// <summary>
    /// Base for range formatting actions: validates the workbook, selection and sheet protection
    /// before any change is made.
    /// </summary>
    public class RangeFormatBaseAutomationAction : ExcelAutomationAction
    {
        protected Application _app;
        protected Selection _selection;
        protected Range _range;

        public RangeFormatBaseAutomationAction(ExcelAutomationContext context, string activityType, string category, bool runReadinessTest = true) : base(context, activityType, category, runReadinessTest)
        {
            _app = context.ExcelApplication;
        }

        protected override void PreAutomationTasks()
        {
            // Base checks run first; each check below throws to stop the action.
            base.PreAutomationTasks();

            if (!_app.HasActiveWorkbook())
            {
                throw new NoActiveWorkbookException();
            }

            if (!_app.TryGetSelection(out _selection))
            {
                throw new NoSelectionException(ResourceStrings.Excel_ShortCutKeys_NoSelection);
            }

            // Cell edit mode is checked before the undo prompt, so the user is not asked about
            // undo when the action cannot run anyway.
            if (_app.IsExcelEditMode)
            {
                // Stays empty when no active window can be read, and the exception is still
                // thrown.
                var pendingWindow = string.Empty;
                if (_app.TryGetActiveWindow(out var activeWindow))
                {
                    // Disposing releases the window wrapper right after reading its caption.
                    using (activeWindow)
                    {
                        pendingWindow = activeWindow.Caption;
                    }
                }

                throw new ExcelInEditModeException();
            }

            //used for "no" case when styles that can not be undone are running. aka all excepth line and fill styles
            if (!_automationContext.PromptManager.WarnAboutNoUndo())
            {
                throw new AutomationActionCanceledException();
            }

            // The range is taken only after the user agrees to continue without undo, so declining
            // leaves _range unset.
            if (!_selection.TryGetRange(out _range))
            {
                throw new NotCellTypeException(ResourceStrings.Excel_ShortCutKeys_SelectionNotValid);
            }

            if (!RangeFormattingAllowed(_range))
            {
                throw new SelectedRangeIsLockedException();
            }

        }

        /// <summary>
        /// Checks if the Range is formattable.
        /// Protected and shared sheets/books are not formattable.
        /// </summary>
        /// <note>Unprotected ranges on a protected sheet are still formattable. Excel allows users to unprotect these ranges.</note>
        /// <seealso cref="https://docs.microsoft.com/en-us/office/vba/api/Excel.Protection.AllowFormattingCells"/>
        /// <param name="range"> The Range to check. </param>
        /// <returns> TRUE if formattable; FALSE otherwise.</returns>
        bool RangeFormattingAllowed(Range range)
        {
            // An unprotected sheet is always formattable; only a protected one consults
            // AllowFormattingCells.
            var isFormattable = true;

            using (var windowSheet = range.Worksheet)
            {
                if (windowSheet.IsProtected)
                {
                    using (var protection = windowSheet.Protection)
                    {
                        isFormattable = protection.AllowFormattingCells;
                    }
                }
            }

            return isFormattable;
        }
    }
}
