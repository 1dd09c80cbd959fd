/*
 * Sets the border color of the current Excel selection to a color fixed when the action is built.
 * The overridden AutomationTask changes nothing when the selection gives no cell range.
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
    public class ApplyBorderColorAutomationAction : RangeFormatBaseAutomationAction
    {
        /// <summary>
        /// Set once in the constructor and written unchanged to the range's borders each time the
        /// task runs.
        /// </summary>
        Color _color;

        public ApplyBorderColorAutomationAction(ExcelAutomationContext context, string activityType, string category, Color color, bool showWarnAboutUndoPrompt = true) : base(context, activityType, category, true)
        {
            _color = color;
        }

        protected override void AutomationTask()
        {
            using (var selection = _app.Selection)
            {
                Range range;
                // When no range can be taken from the selection, the task ends without touching
                // any formatting.
                if (selection.TryGetRange(out range))
                {
                    // The range and its Borders wrapper are disposed right after the color is set,
                    // and the outer using disposes the selection.
                    using (range)
                    using (Borders borders = range.Borders)
                    {
                      borders.Color = _color;
                    }
                }
            }
        }
    }
}
