/*
 * Runs a horizontal or vertical distribute on the current selection, with each subclass supplying
 * the native control name and the distribute command. When exactly two shapes are selected,
 * ShapeRange.Distribute is called directly with the slide as the reference. In every other case
 * the native command run by the base class is used.
 */
using FENDALIO.OfficeWrappers.OfficeWrapperEnums;
using FENDALIO.PowerPointWrappers;

namespace MITEZA.PowerPointLayoutApi
{
    /// <summary>
    /// Shape distribute automation action class
    /// </summary>
    public abstract class ShapeDistributeAutomationAction : NativePowerPointFunctionalityAutomationAction
    {
        /// <summary>
        /// Command handed to ShapeRange.Distribute in the two-shape case.
        /// </summary>
        private PPTDistributeCmd _distributeCommand;

        /// <summary>
        /// Constructor for ShapeDistributeAutomationAction
        /// </summary>
        public ShapeDistributeAutomationAction(ApplicationWrapper application, string msoControlName, PPTDistributeCmd distributeCommand, string activityId)
            : base(application, true, true, msoControlName, activityId, "LAYOUT", false, false)
        {
            this._distributeCommand = distributeCommand;
        }

        /// <summary>
        /// Performs the automation task
        /// </summary>
        protected override void AutomationTask()
        {
            using (var activeWindow = this.Application.ActiveWindow)
            {
                using (var selection = activeWindow.Selection)
                {
                    // GetShapeRange can return null. Both the using statement and
                    // ShouldDistributeToWorkingArea accept that, and the native command path then
                    // runs.
                    using (var shapeRange = this.GetShapeRange(selection))
                    {
                        if (this.ShouldDistributeToWorkingArea(shapeRange))
                        {
                            // msoTrue makes the spacing relative to the slide. Two shapes
                            // distributed only between themselves would keep their places.
                            shapeRange.Distribute(this._distributeCommand, TriState.msoTrue);
                        }
                        else
                        {
                            base.AutomationTask();
                        }
                    }
                }
            }
        }

        /// <summary>
        /// Gets shape range based on selection
        /// </summary>
        private ShapeRangeWrapper GetShapeRange(SelectionWrapper selection)
        {
            ShapeRangeWrapper shapeRange = null;

            if (selection.HasShapeRange())
            {
                // Shapes picked inside a group come from the child range, so the distribute acts
                // on them rather than on the whole group.
                if (selection.HasChildShapeRange)
                {
                    shapeRange = selection.ChildShapeRange;
                }
                else
                {
                    shapeRange = selection.ShapeRange;
                }
            }
            return shapeRange;
        }

        /// <summary>
        /// Decides if it should distribute based on number of shapes
        /// </summary>
        private bool ShouldDistributeToWorkingArea(ShapeRangeWrapper shapeRange)
        {
            bool shouldDistributeToActiveRange = false;
            if ((shapeRange != null) && (shapeRange.Count == RequiredDistributeShapeCount))
            {
                shouldDistributeToActiveRange = true;
            }
            return shouldDistributeToActiveRange;
        }

        /// <summary>
        /// The count must be exactly two, not at least two.
        /// </summary>
        private static readonly int RequiredDistributeShapeCount = 2;
    }
}
