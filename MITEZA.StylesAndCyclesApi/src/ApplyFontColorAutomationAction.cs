/*
 * Sets the font color of the cells in the current Excel selection to a color fixed at
 * construction. It follows the same selection, range and wrapper steps as the fill action, with
 * local performance logging turned off. Selections that give no range are left alone.
 */
using FENDALIO.ExcelWrappers;
using FENDALIO.Logging;
using FENDALIO.Settings;
using MITEZA.ExcelAutomation;
using MITEZA.Notification;
using System;
using System.Drawing;
using Font = FENDALIO.ExcelWrappers.Font;

namespace MITEZA.StylesAndCyclesApi
{
    public class ApplyFontColorAutomationAction : RangeFormatBaseAutomationAction
    {
        Color _color;

        public ApplyFontColorAutomationAction(ExcelAutomationContext context, string activityType, string category, Color color, bool showWarnAboutUndoPrompt = true) : base (context, activityType, category, true)
        {
            _color = color;
            // Local performance logging is turned off for this action, as in the fill action.
            _shouldLogActionPerformanceLocally = false;
        }

        protected override void AutomationTask()
        {
            using (var selection = _app.Selection)
            {
                Range range;
                // When no range comes from the selection, the font color is not changed.
                if (selection.TryGetRange(out range))
                {
                    using (range)
                    using (Font font = range.Font)
                    {
                      font.Color = _color;
                    }
                }
            }
        }
    }
}
