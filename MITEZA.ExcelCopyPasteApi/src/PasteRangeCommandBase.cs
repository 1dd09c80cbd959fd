/*
 * Base class for paste commands that read the range Excel currently holds as copied and check it
 * against a target range before pasting. CanExecute confirms that a copied range exists and stores
 * the application's cut/copy mode in CutCopyMode. ValidateSelectionEdges and ValidateSelectionSize
 * each fetch the copied range again and compare it with the target. Every check reports a problem
 * through a toast or the log and returns false instead of throwing. Each call to
 * GetCopiedRangeFromSystemClipboard yields a Range that the caller disposes.
 */
using System;
using FENDALIO.ExcelWrappers;
using FENDALIO.Interfaces;
using FENDALIO.Notification;
using FENDALIO.Notification.ToastNotification;
using FENDALIO.OfficeWrappers;
using FENDALIO.OfficeWrappers.OfficeWrapperEnums;

namespace MITEZA.ExcelCopyPasteApi
{
    public abstract class PasteRangeCommandBase : MITEZA.ExcelAutomation.RangeCommandBase
    {
        #region protected fields

        /// <summary>
        /// Cell count above which ValidateSelectionSize asks for confirmation; for example 1000
        /// rows by 1001 columns gives 1,001,000, which exceeds it.
        /// </summary>
        private const int RowsAndColumnsCountWarningThreshold = 1000000;

        private MITEZA.ExcelAutomation.ExcelAutomationContext _context;
        /// <summary>
        /// Written by CanExecute, and only on its success path, so it keeps its old value when no
        /// copied range is found.
        /// </summary>
        protected ExcelCutCopyMode CutCopyMode;


        #endregion


        #region protected overrides

        protected override bool EnableCalculation
        {
            get { return true; }
        }

        #endregion

        #region protected methods

        /// <summary>
        /// Transposing variant: the destination is always treated as RangeType.Cell.
        /// </summary>
        protected PasteRangeCommandBase(MITEZA.ExcelAutomation.ExcelAutomationContext context, bool transpose)
            : base(context, RangeType.Cell, transpose)
        {
            _context = context;
        }

        /// <summary>
        /// Non-transposing variant: the subclass chooses the destination range type.
        /// </summary>
        protected PasteRangeCommandBase(MITEZA.ExcelAutomation.ExcelAutomationContext context, RangeType destinationRangeType)
            : base(context, destinationRangeType, false)
        {
            _context = context;
        }

        /// <summary>
        /// onlyCheckIfCanExecute suppresses the toasts, so the same test can run quietly. A null
        /// clipboard range and an exception show different messages, and both return false.
        /// </summary>
        protected override bool CanExecute(bool onlyCheckIfCanExecute = false)
        {
            try
            {
                using (var range = GetCopiedRangeFromSystemClipboard())
                {
                    if (range == null)
                    {
                        if (!onlyCheckIfCanExecute)
                        {
                            ToastNotificationManager.Instance.Show(MITEZA.Localization.ResourceStrings.Excel_ShortCutKeys_CopiedRangeSelectionRequiredWarning, ToastNotificationType.Error);
                        }
                        return false;
                    }
                    // The Application object is disposed right after its cut/copy mode is read.
                    using (var app = range.Application)
                    {
                        CutCopyMode = app.CutCopyMode;
                    }
                }
            }
            catch (Exception)
            {
                if (!onlyCheckIfCanExecute)
                {
                    ToastNotificationManager.Instance.Show(MITEZA.Localization.ResourceStrings.Excel_ShortCutKeys_CopiedSelectionRequiredWarning, ToastNotificationType.Error);
                }
                return false;
            }
            return true;
        }

        /// <summary>
        /// Can return null when nothing is copied, which CanExecute treats as a failure.
        /// </summary>
        protected Range GetCopiedRangeFromSystemClipboard()
        {
            return ExcelClipboardHelper.Default.GetRange(_context.ExcelApplication);
        }

        /// <summary>
        /// Computes the last row and column the paste would reach. With 1,048,576 sheet rows, a
        /// target at row 1,048,570 and 10 copied rows, 1,048,570 + 10 - 1 = 1,048,579 exceeds the
        /// limit, so a warning is shown and false is returned.
        /// </summary>
        protected bool ValidateSelectionEdges(Range targetRange)
        {
            if (targetRange == null)
            {
                return false;
            }

            try
            {
                using (var copiedRange = GetCopiedRangeFromSystemClipboard())
                {
                    var maxRow = targetRange.Worksheet.RowCount;
                    var maxColumn = targetRange.Worksheet.ColumnCount;

                    var targetRow = targetRange.Row + copiedRange.RowCount - 1;
                    var targetColumn = targetRange.Column + copiedRange.ColumnCount - 1;

                    if (targetRow > maxRow || targetColumn > maxColumn)
                    {
                        ToastNotificationManager.Instance.Show(MITEZA.Localization.ResourceStrings.Excel_ShortCutKeys_PasteToTheEdgeCellWarning, ToastNotificationType.Error);
                        return false;
                    }
                }
            }
            catch(Exception ex)
            {
                // Any exception, such as a failing COM call, is logged and counted as a failed
                // check.
                FENDALIO.Logging.Logger.Default.Error(ex.Message);
                return false;
            }
            return true;
        }

        /// <summary>
        /// Estimates the pasted area from the larger of the copied and target dimensions. For
        /// example, a 2x3 copy onto a 2000x600 target gives 1,200,000 cells and triggers the
        /// warning.
        /// </summary>
        protected bool ValidateSelectionSize(Range targetRange)
        {
            if (targetRange == null)
            {
                return false;
            }

            try
            {
                using (var copiedRange = GetCopiedRangeFromSystemClipboard())
                {
                    // An entire-row copy sets the column count to 0, and an entire-column copy
                    // sets the row count to 0. The product is then 0, so only the
                    // IsEntireWorksheet test can raise the warning for those copies.
                    var targetColumnCount =
                        copiedRange.IsEntireRow ?
                        0 :
                        Math.Max(copiedRange.ColumnCount, targetRange.ColumnCount);

                    var targetRowCount =
                        copiedRange.IsEntireColumn ?
                        0 :
                        Math.Max(copiedRange.RowCount, targetRange.RowCount);

                    if (targetColumnCount * targetRowCount > RowsAndColumnsCountWarningThreshold
                        || copiedRange.IsEntireWorksheet)
                    {
                        // Validation fails only when WarnAboutLargeSelectionSize returns true;
                        // otherwise the large paste proceeds.
                        if (WarnAboutLargeSelectionSize())
                        {
                            return false;
                        }
                    }
                }
            }
            catch (Exception ex)
            {
                FENDALIO.Logging.Logger.Default.Error(ex.Message);
                return false;
            }
            return true;
        }
        #endregion
    }
}
