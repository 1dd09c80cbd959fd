/*
 * Opens PowerPoint's format dialog through the native-functionality base class. It starts with the
 * object format control name. In PreAutomationTasks, after the base pre-tasks run, it switches to
 * the slide background format control if reading the active selection's shape range throws.
 */
using FENDALIO.PowerPointWrappers;

namespace MITEZA.PowerPointLayoutApi
{
    public class OpenPowerPointObjectPropertiesAutomationAction : NativePowerPointFunctionalityAutomationAction
    {
        private static string _msoFormatObjectControlName = "ObjectFormatDialog";
        private static string _msoFormatBackgroundControlName = "SlideBackgroundFormatDialog";  
    
        public OpenPowerPointObjectPropertiesAutomationAction(ApplicationWrapper application, bool shouldRunAllReadinessTests = true, bool enableExcelInteractionLocking = true)
            : base(application, shouldRunAllReadinessTests, enableExcelInteractionLocking, _msoFormatObjectControlName, "OpenPropertiesDialog", "EDIT", false, false)
        {
        }

        protected override void PreAutomationTasks()
        {
            base.PreAutomationTasks();
            setMsoControlName();
        }

        /// <summary>
        /// Method to switch to the slide background format dialog when the selection has no shape range
        /// </summary>
        private void setMsoControlName()
        {
            try
            {
                // Reading ShapeRange is only a probe and the empty block does nothing with it. Any
                // exception from the window, selection or shape range sends control to the catch.
                using (DocumentWindowWrapper documentWindow = _application.ActiveWindow)
                using (SelectionWrapper selection = documentWindow.Selection)
                using (ShapeRangeWrapper shapeRange = selection.ShapeRange)
                { 
                }
            }
            catch
            {
                // Overwrites the control name given to the base constructor, so the background
                // dialog is opened instead.
                _msoControlName = _msoFormatBackgroundControlName;
            }
        }

    }
}
