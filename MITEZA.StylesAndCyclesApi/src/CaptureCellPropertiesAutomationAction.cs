/*
 * Captures one cell's row height, column width and styles into a list of format changes, readable
 * through CapturedCellProperties. A toast tells the user whether anything was captured. For a
 * multi-cell or whole-sheet selection only the top-left cell, GetCell(1, 1), is read.
 */
using System;
using System.Collections.Generic;
using FENDALIO.ExcelWrappers;
using FENDALIO.Interfaces;
using FENDALIO.Logging;
using FENDALIO.Notification.ToastNotification;
using FENDALIO.OfficeWrappers.OfficeWrapperEnums;
using MITEZA.ExcelAutomation;
using MITEZA.Localization;
using MITEZA.StylesAndCycles;

namespace MITEZA.StylesAndCyclesApi
{
    public class CaptureCellPropertiesAutomationAction : RangeFormatBaseAutomationAction
    {
        private FormatChangesList _capturedCellProperties;
        private List<FormatChange> _formatChanges = new List<FormatChange>();

        public CaptureCellPropertiesAutomationAction(ExcelAutomationContext context) : base(context, "CaptureCellStyle", "FORMATTING")
        {
        }

        public override void CleanUp()
        {
            base.CleanUp();
        }

        protected override bool CanExecute()
        {
            return base.CanExecute();
        }

        protected override void PreAutomationTasks()
        {
            base.PreAutomationTasks();
        }

        protected override void AutomationTask()
        {
            var cellRange = _range;
            if (_range.IsEntireWorksheet || _range.CellCount > 1)
            {
                cellRange = _range.GetCell(1, 1);
            }

            // When the selection is a single cell, cellRange is _range itself, so this using
            // disposes _range too.
            using (cellRange)
            {
                CaptureCellStyles(cellRange);
            }
        }

        private void CaptureCellSize(Range range, FormatChangesList capturedCellProperties)
        {
            var rowHeight = (double)range.RowHeight;
            var columnWidth = (double)range.ColumnWidth;
            // ToString uses the current culture, so a height of 15.75 may be stored as "15,75"
            // under a comma-decimal locale.
            capturedCellProperties.FormatChanges.Add(new FormatChange("RowHeight", rowHeight.ToString()));
            capturedCellProperties.FormatChanges.Add(new FormatChange("ColumnWidth", columnWidth.ToString()));
        }
        /// <summary>
        /// Returns the list from the latest successful capture. It is empty before any capture and
        /// unchanged by a failed one.
        /// </summary>
        public List<FormatChange> CapturedCellProperties
        {
            get
            {
                return _formatChanges;
            }
        }
        public void CaptureCellStyles(Range range)
        {
            try
            {
                // A new list per call keeps earlier captures from being appended to.
                _capturedCellProperties = new FormatChangesList { FormatChanges = new List<FormatChange>() };
                CaptureCellSize(range, _capturedCellProperties);
                CaptureCellPropertiesHelper.CaptureStyles(range, _capturedCellProperties);
                _formatChanges = _capturedCellProperties.FormatChanges;
                // CaptureCellSize always adds two entries first, so a run that reaches this check
                // without an exception has at least two entries.
                if (_formatChanges.Count > 0)
                {
                    ToastNotificationManager.Instance.Show(ResourceStrings.CustomStyles_StyleEditor_CellProperties_Captured, ToastNotificationType.Success);
                }
                else
                {
                    ToastNotificationManager.Instance.Show(ResourceStrings.CustomStyles_StyleEditor_CellProperties_Not_Captured, ToastNotificationType.Info);
                }

            }
            catch (Exception ex)
            {
                // Any failure shows the not-captured toast and is logged instead of propagating.
                ToastNotificationManager.Instance.Show(ResourceStrings.CustomStyles_StyleEditor_CellProperties_Not_Captured, ToastNotificationType.Info);
                Logger.Default.Error(ex);
            }

        }
    }
}
