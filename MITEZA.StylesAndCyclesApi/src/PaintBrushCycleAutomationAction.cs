/*
 * Base for the paint-brush actions. It holds one static eight-step format cycle and a capture
 * counter, shared by every derived action and instance for the life of the process. The static
 * constructor creates the cycle once, and each instance hands it to the base cycle action.
 * AutomationTask turns off Excel screen updating around the inherited task and turns it back on
 * even if that task throws.
 */
using FENDALIO.ExcelWrappers;
using FENDALIO.Interfaces;
using MITEZA.ExcelAutomation;

namespace MITEZA.StylesAndCyclesApi
{
    public class PaintBrushCycleAutomationAction : RangeFormatCycleAutomationAction
    {
        protected static FormatCycle _paintBrushCycleSettings;
        protected const int _maxCycleSteps = 8;
        protected const string _cycleName = "PaintBrushCycle";
        /// <summary>
        /// Next slot to write. Because it is static, capture, apply and clear actions all see the
        /// same value.
        /// </summary>
        protected static int _captureCounter;
        protected const int CYCLE_START_INDEX = 0;
        /// <summary>
        /// Last valid step index, 7.
        /// </summary>
        protected const int CYCLE_END_INDEX = _maxCycleSteps - 1;
        public int PaintBrushCycleStepsCount
        {
            get
            {
                return _paintBrushCycleSettings.FormatCycleSteps.Count;
            }
        }
        static PaintBrushCycleAutomationAction()
        {
            _paintBrushCycleSettings = new FormatCycle();
            _paintBrushCycleSettings.Name = _cycleName;
            _paintBrushCycleSettings.FormatCycleSteps = new System.Collections.Generic.List<FormatCycleStep>(_maxCycleSteps);
        }
        
        public PaintBrushCycleAutomationAction(ExcelAutomationContext context, string commandName, string category) : base(context, commandName, category, _paintBrushCycleSettings, false)
        {
        }

        protected override void PreAutomationTasks()
        {
            base.PreAutomationTasks();
        }
        protected override bool CanExecute()
        {
            return base.CanExecute();
        }

        protected override void AutomationTask()
        {
            try
            {
                _app.ScreenUpdating = false;
                base.AutomationTask();
            }
            finally
            {
                _app.ScreenUpdating = true;
            }
        }

        protected override void PostAutomationTasks()
        {
            base.PostAutomationTasks();

        }

        public override void CleanUp()
        {
            base.CleanUp();

        }
    }
}
