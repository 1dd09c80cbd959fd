/*
 * Resizes every shape in the current selection from a user-entered height or width, or only
 * toggles each shape's aspect-ratio lock, depending on a ScaleInfo passed in at construction.
 * PreAutomationTasks captures the active window's selection. AutomationTask opens an undo entry
 * and hands the selection's shape range to SetScale, and CleanUp disposes the captured selection.
 * ScaleInfo.ChangedProperty picks the mode, and the ratio of the current size to the previous size
 * becomes the scale factor for each shape. The lock state and the scaled sizes are also written to
 * the shared SetScaleSettings singleton.
 */
using MITEZA.PowerPointAutomation;
using FENDALIO.PowerPointWrappers;
using MITEZA.PowerPointLayout;
using FENDALIO.ComWrappers;
using MITEZA.Settings;

namespace MITEZA.PowerPointLayoutApi
{
    /// <summary>
    /// Set scale automation action class
    /// </summary>
    public class SetScaleAutomationAction : PowerPointAutomationAction
    {
        /// <summary>
        /// Captured in PreAutomationTasks and read by AutomationTask, so it is null until that step
        /// has run. It is released in CleanUp.
        /// </summary>
        private SelectionWrapper _selection;
        private ScaleInfo _settings;

        /// <summary>
        /// Values expected in ScaleInfo.ChangedProperty. Any other value still applies the lock
        /// flag in SetScale but scales nothing.
        /// </summary>
        private const string HEIGHT = "HEIGHT";
        private const string WIDTH = "WIDTH";
        private const string ASPECTRATIO = "ASPECTRATIO";
        /// <summary>
        /// Values expected in ScaleInfo.MaintainAspectRatio. SetScale upper-cases the setting
        /// before comparing, while CalculateScalePercentage compares it exactly as given.
        /// </summary>
        private const string TRUE = "TRUE";
        private const string FALSE = "FALSE";
        
        /// <summary>
        /// Constructor for SetScaleAutomationAction
        /// </summary>
        public SetScaleAutomationAction(ApplicationWrapper application, ScaleInfo settings, string activityID, string category = "LAYOUT", bool shouldRunAllReadinessTests = true, bool enableExcelInteractionLocking = true)
            : base(application, activityID, category, shouldRunAllReadinessTests, enableExcelInteractionLocking, true)
        {
            _settings = settings;
        }

        /// <summary>
        /// Gets the selection
        /// </summary>
        private SelectionWrapper GetCurrentSelection(ApplicationWrapper application)
        {
            // Only the window wrapper is disposed here. The returned selection stays alive and
            // belongs to this action until CleanUp.
            using (var activeWindow = application.ActiveWindow)
            {
                return activeWindow.Selection;
            }
        }

        /// <summary>
        /// Pre automation tasks
        /// </summary>
        protected override void PreAutomationTasks()
        {
            base.PreAutomationTasks();
            _selection = this.GetCurrentSelection(this.Application);
        }

        /// <summary>
        /// Executes automation task
        /// </summary>
        protected override void AutomationTask()
        {
            // Opened before any shape is touched, so all the changes below fall under a fresh undo
            // entry.
            this.StartNewUndoEntry();

            if (_selection.HasShapeRange())
            {
                using (var shapeRange = _selection.ShapeRange)
                {
                    // An empty range skips SetScale entirely, so neither the shapes nor
                    // SetScaleSettings change.
                    if (shapeRange.Count >= 1)
                    {
                        this.SetScale(shapeRange);
                    }
                }
            }
        }

        /// <summary>
        /// Calculates Percentage of width/height passed by user
        /// </summary>
        private float CalculateScalePercentage()
        {
            // Stays 0 when ChangedProperty is neither HEIGHT nor WIDTH. SetScale only calls this
            // method for those two values.
            float ScalePercentage = 0;

            switch (_settings.ChangedProperty)
            {
                case HEIGHT:
                    // The factor is the new size over the old one. For example, PreviousHeight 100
                    // and CurrentHeight 200 give 2.
                    ScalePercentage = _settings.CurrentHeight / _settings.PreviousHeight;
                    if (_settings.MaintainAspectRatio == TRUE)
                    {
                        // With the ratio kept, width follows the height factor, using a
                        // case-sensitive comparison. For example, CurrentWidth 50 with the heights
                        // above gives 50 * 200 / 100 = 100.
                        SetScaleSettings.GetInstance.ScaledWidthPercentage = (_settings.CurrentHeight * _settings.CurrentWidth) / _settings.PreviousHeight;
                        SetScaleSettings.GetInstance.ScaledHeightPercentage = _settings.CurrentHeight;
                    }
                    else
                    {
                        SetScaleSettings.GetInstance.ScaledWidthPercentage = _settings.CurrentWidth;
                        SetScaleSettings.GetInstance.ScaledHeightPercentage = _settings.CurrentHeight;
                    }
                    break;

                case WIDTH:
                    ScalePercentage = _settings.CurrentWidth / _settings.PreviousWidth;
                    if (_settings.MaintainAspectRatio == TRUE)
                    {
                        // Mirror of the height case: the stored height grows by CurrentWidth /
                        // PreviousWidth while the width is stored as entered.
                        SetScaleSettings.GetInstance.ScaledHeightPercentage = (_settings.CurrentWidth * _settings.CurrentHeight) / _settings.PreviousWidth;
                        SetScaleSettings.GetInstance.ScaledWidthPercentage = _settings.CurrentWidth;
                    }
                    else
                    {
                        SetScaleSettings.GetInstance.ScaledWidthPercentage = _settings.CurrentWidth;
                        SetScaleSettings.GetInstance.ScaledHeightPercentage = _settings.CurrentHeight;
                    }
                    break;
            }
            return ScalePercentage;
        }

        /// <summary>
        /// Sets the scale
        /// </summary>
        public void SetScale(ShapeRangeWrapper shapeRange)
        {
            try
            {
                // The wrapper's range is walked with zero-based indexes.
                for (int currShape = 0; currShape < shapeRange.Count; currShape++)
                {
                    using (var indShape = shapeRange[currShape])
                    {
                        // A change to the ASPECTRATIO property only updates each shape's lock flag
                        // and the shared setting, and resizes nothing. A value that is neither
                        // TRUE nor FALSE changes nothing at all.
                        if (_settings.ChangedProperty == ASPECTRATIO)
                        {
                            if (_settings.MaintainAspectRatio.ToUpper() == TRUE)
                            {
                                indShape.LockAspectRatio = EnumsWrapper.MsoTriState.msoTrue;
                                SetScaleSettings.GetInstance.MaintainAspectRatio = TRUE;
                                continue;
                            }
                            else if (_settings.MaintainAspectRatio.ToUpper() == FALSE)
                            {
                                indShape.LockAspectRatio = EnumsWrapper.MsoTriState.msoFalse;
                                SetScaleSettings.GetInstance.MaintainAspectRatio = FALSE;
                                continue;
                            }
                        }
                        else
                        {
                            // The lock is set before scaling, so the ScaleHeight or ScaleWidth
                            // call below runs with the requested lock state.
                            if (_settings.MaintainAspectRatio.ToUpper() == TRUE)
                            {
                                indShape.LockAspectRatio = EnumsWrapper.MsoTriState.msoTrue;
                                SetScaleSettings.GetInstance.MaintainAspectRatio = TRUE;
                            }
                            else if (_settings.MaintainAspectRatio.ToUpper() == FALSE)
                            {
                                indShape.LockAspectRatio = EnumsWrapper.MsoTriState.msoFalse;
                                SetScaleSettings.GetInstance.MaintainAspectRatio = FALSE;
                            }
                            if (_settings.ChangedProperty == HEIGHT)
                            {
                                // The factor is recomputed for each shape from the same ScaleInfo,
                                // so every shape gets the same relative resize, anchored at its
                                // top-left corner.
                                indShape.ScaleHeight(this.CalculateScalePercentage(), EnumsWrapper.MsoTriState.msoFalse, EnumsWrapper.MsoScaleFrom.msoScaleFromTopLeft);
                            }
                            if (_settings.ChangedProperty == WIDTH)
                            {
                                indShape.ScaleWidth(this.CalculateScalePercentage(), EnumsWrapper.MsoTriState.msoFalse, EnumsWrapper.MsoScaleFrom.msoScaleFromTopLeft);
                            }
                        }
                    }
                }
            }
            finally
            {
                // The range is disposed here even when an exception is thrown, so callers must not
                // use the range passed in after this call.
                if (shapeRange != null)
                {
                    shapeRange.Dispose();
                }
            }
        }
        /// <summary>
        /// Releases the selection captured in PreAutomationTasks before the base cleanup runs.
        /// </summary>
        public override void CleanUp()
        {
            if (_selection != null)
            {
                _selection.Dispose();
            }
            base.CleanUp();
        }
    }
}
