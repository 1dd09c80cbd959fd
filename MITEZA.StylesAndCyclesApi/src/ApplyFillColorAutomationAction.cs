/*
 * Sets the fill (interior) color of the current Excel selection to a color given at construction.
 * It works like the border and font actions but goes through the range's Interior wrapper. If the
 * selection gives no range, nothing changes.
 */
using FENDALIO.ExcelWrappers;
using FENDALIO.Logging;
using FENDALIO.Settings;
using MITEZA.ExcelAutomation;
using MITEZA.Notification;
using System;
using System.Drawing;

namespace MITEZA.StylesAndCyclesApi
{
    public class ApplyFillColorAutomationAction : RangeFormatBaseAutomationAction
    {
        Color _color;

        public ApplyFillColorAutomationAction(ExcelAutomationContext context, string activityType, string category, Color color, bool showWarnAboutUndoPrompt = true) : base(context, activityType, category, true)
        {
            _color = color;
            // This action turns off local performance logging. The border action leaves this flag
            // as the base sets it.
            _shouldLogActionPerformanceLocally = false;
        }

        protected override void AutomationTask()
        {
            using (var selection = _app.Selection)
            {
                Range range;
                // When the selection cannot be read as a range, the task does nothing.
                if (selection.TryGetRange(out range))
                {
                    // The range and its Interior wrapper are disposed after the single color
                    // assignment.
                    using (range)
                    using (Interior interior = range.Interior)
                    {
                      interior.Color = _color;
                    }
                }
            }
        }
    }
}
