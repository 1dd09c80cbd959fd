/*
 * Captures one cell's styles into the next slot of the shared eight-step paint-brush cycle, with
 * _captureCounter as the write position. The counter wraps to 0 after slot 7, so later captures
 * overwrite older ones in order. A capture equal to a neighbouring step is rejected, and only an
 * accepted capture shows a success toast with the new counter value.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using FENDALIO.ExcelWrappers;
using FENDALIO.Interfaces;
using FENDALIO.Notification.ToastNotification;
using MITEZA.ExcelAutomation;
using MITEZA.Localization;
using MITEZA.StylesAndCycles;

namespace MITEZA.StylesAndCyclesApi
{
    public class CapturePaintBrushStylesAutomationAction : PaintBrushCycleAutomationAction
    {
        private const string _cycleStepCaption = "PaintBrushCycleStep-";

        public CapturePaintBrushStylesAutomationAction(ExcelAutomationContext context) : base(context, "CaptureCellStyle", "FORMATTING")
        {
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
            // Only the top-left cell of a larger or whole-sheet selection is captured.
            if (_range.IsEntireWorksheet || _range.CellCount > 1)
            {
                cellRange = _range.GetCell(1, 1);
            }
            
            bool result;
            using (cellRange)
            {
               result = CaptureCellStyles(cellRange);
            }
            if (result)
            {
                ToastNotificationManager.Instance.Show(string.Format(ResourceStrings.PaintBrush_cycle_StyleCaptured_Success, _captureCounter), ToastNotificationType.Success);
            }
        }

        public override void CleanUp()
        {
            base.CleanUp();
        }
               
        private bool CaptureCellStyles(Range range)
        {
            var isCaptureSuccess = false;
            try
            {
                // From here on the counter runs 0 to 7: after the eighth capture it is 8 and
                // resets, so the next capture replaces slot 0.
                if (_captureCounter == _maxCycleSteps)
                {
                    _captureCounter = 0;
                }
                var paintBrushCycleStepSettings = new FormatChangesList();
                paintBrushCycleStepSettings.FormatChanges = new List<FormatChange>();
                
                CaptureCellPropertiesHelper.CaptureStyles(range, paintBrushCycleStepSettings);
                
                isCaptureSuccess = CompareDifferentSteps(paintBrushCycleStepSettings);
                if (isCaptureSuccess)
                {
                    // An existing slot is replaced by remove-then-insert; otherwise the step is
                    // appended. With 3 steps and counter 3 the test 2 >= 3 fails, so the step is
                    // inserted at index 3. With 8 steps and counter 0, slot 0 is replaced.
                    if ((PaintBrushCycleStepsCount-1)>= _captureCounter)
                    {
                        _paintBrushCycleSettings.FormatCycleSteps.RemoveAt(_captureCounter);
                    }

                    var formatCycleStep = new FormatCycleStep(_cycleStepCaption, paintBrushCycleStepSettings, true, false);
                    _paintBrushCycleSettings.FormatCycleSteps.Insert(_captureCounter, formatCycleStep);
                    _captureCounter += 1;

                    // The name gets the counter after it is incremented, so slot 0 is named
                    // "PaintBrushCycleStep-1".
                    formatCycleStep.Name = formatCycleStep.Name + _captureCounter;
                }
            }
            catch (Exception)
            {
                isCaptureSuccess = false;
            }

            return isCaptureSuccess;
        }

        /// <summary>
        /// Returns false when the new capture matches a step it would sit next to. With 1 to 7
        /// steps it is compared with the most recently written step at _captureCounter - 1. With no
        /// steps it is always accepted.
        /// </summary>
        private bool CompareDifferentSteps(FormatChangesList paintBrushCycleStepSettings)
        {
            var isSettingsDifferent = true;
            if (PaintBrushCycleStepsCount > CYCLE_START_INDEX && PaintBrushCycleStepsCount < _maxCycleSteps)
            {
                var currentSelectedStepIndex = _captureCounter - 1;
                var selectedCycleStep = _paintBrushCycleSettings.FormatCycleSteps.ElementAt(currentSelectedStepIndex);
                if (CompareSettingsOfTwoSteps(paintBrushCycleStepSettings, selectedCycleStep.FormatChanges))
                {
                    isSettingsDifferent = false;
                }
            }

            // With a full cycle, the capture for the slot about to be overwritten is checked
            // against both neighbours, wrapping around: counter 0 compares with steps 7 and 1, and
            // counter 7 with steps 6 and 0.
            if (PaintBrushCycleStepsCount == _maxCycleSteps)
            {
                var currentSelectedStepIndex = _captureCounter;
                var previousCycleStepIndex = _captureCounter - 1;
                var nextCycleStepIndex = _captureCounter + 1;

                if (previousCycleStepIndex < 0)
                {
                    previousCycleStepIndex = CYCLE_END_INDEX;
                }
                if (nextCycleStepIndex > CYCLE_END_INDEX)
                {
                    nextCycleStepIndex = CYCLE_START_INDEX;
                }
                var previousCycleStep = _paintBrushCycleSettings.FormatCycleSteps.ElementAt(previousCycleStepIndex);
                var nextCycleStep = _paintBrushCycleSettings.FormatCycleSteps.ElementAt(nextCycleStepIndex);
                var resultForPrevious = CompareSettingsOfTwoSteps(paintBrushCycleStepSettings, previousCycleStep.FormatChanges);
                var resultForNext = CompareSettingsOfTwoSteps(paintBrushCycleStepSettings, nextCycleStep.FormatChanges);
                if (resultForPrevious || resultForNext)
                {
                    isSettingsDifferent = false;
                }
            }

            return isSettingsDifferent;
        }

        private bool CompareSettingsOfTwoSteps(FormatChangesList step1, FormatChangesList step2)
        {
            return step1.Equals(step2);
        }
    }
}
