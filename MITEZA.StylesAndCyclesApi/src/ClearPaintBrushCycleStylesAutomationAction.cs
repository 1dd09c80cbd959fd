/*
 * Empties the shared paint-brush cycle and resets the capture counter, so the next capture writes
 * slot 0. The success toast is shown even when there was nothing to clear.
 */
using MITEZA.ExcelAutomation;
using MITEZA.Localization;
using MITEZA.Notification;
using FENDALIO.Notification.ToastNotification;
using FENDALIO.Interfaces;

namespace MITEZA.StylesAndCyclesApi
{
    public class ClearPaintBrushCycleStylesAutomationAction : PaintBrushCycleAutomationAction
    {
        public ClearPaintBrushCycleStylesAutomationAction(ExcelAutomationContext context) : base(context, "ClearCapturedStyles", "FORMATTING")
        {
        }

        protected override void AutomationTask()
        {
            // Steps and counter are reset together so the capture position stays within the step
            // list.
            if (_paintBrushCycleSettings != null && _paintBrushCycleSettings.FormatCycleSteps.Count > 0)
            {
                _paintBrushCycleSettings.FormatCycleSteps.Clear();
                _captureCounter = 0;
            }
            ToastNotificationManager.Instance.Show(ResourceStrings.PaintBrush_cycle_StyleCleared_Success, ToastNotificationType.Success);
        }

        public override void CleanUp()
        {
            base.CleanUp();
        }        
    }
}
