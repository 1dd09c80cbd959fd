/*
 * Runs a native shape alignment command only when the active window's selection holds at least one
 * shape. A selection inside a group is checked through its child shapes. When the check fails,
 * PreAutomationTasks throws a cancellation, and HandleExceptions keeps that exception from
 * reaching the base handling.
 */
using System;

using FENDALIO.Exceptions;
using FENDALIO.PowerPointWrappers;

using MITEZA.Localization;

namespace MITEZA.PowerPointLayoutApi
{
    public class NativeShapeAlignmentAutomationAction :
        NativePowerPointFunctionalityAutomationAction
    {
        /// <summary>
        /// Minimum number of selected shapes; it is also interpolated into the cancellation
        /// message.
        /// </summary>
        private static readonly int MIN_SHAPE_COUNT = 1;

        public NativeShapeAlignmentAutomationAction(ApplicationWrapper application, string msoControlName, string activityTypeId)
            : base(application, false, false, msoControlName, activityTypeId, "LAYOUT")
        { }

        protected override void PreAutomationTasks()
        {
            base.PreAutomationTasks();

            if (!HasValidSelection())
            {
                throw new AutomationActionCanceledException($"{MIN_SHAPE_COUNT} or more shapes must be selected");
            }
        }

        private bool HasValidSelection()
        {
            bool hasValidSelection = true;

            using (var docWindow = Application.ActiveWindow)
            {
                using (var selection = docWindow.Selection)
                {
                    if (!selection.HasShapeRange())
                    {
                        hasValidSelection = false;
                    }
                    else
                    {
                        // Inside a group the child shapes are counted, otherwise the top-level
                        // shapes.
                        using (var shapeRange = selection.HasChildShapeRange ? selection.ChildShapeRange : selection.ShapeRange)
                        {
                            if (!MeetsMinShapeCount(shapeRange))
                            {
                                hasValidSelection = false;
                            }
                        }
                    }
                }
            }

            return hasValidSelection;
        }

        private bool MeetsMinShapeCount(ShapeRangeWrapper shapeRange) => 
            shapeRange != null && shapeRange.Count >= MIN_SHAPE_COUNT;

        /// <summary>
        /// Cancellations from the selection check are dropped here, so only other exceptions go
        /// through base handling.
        /// </summary>
        protected override void HandleExceptions(Exception e)
        {
            if (!(e is AutomationActionCanceledException))
            {
                base.HandleExceptions(e);
            }
        }
    }
}
