/*
 * Puts an SVG chart into PowerPoint from SVG data and a metadata JSON string. AutomationTask first
 * opens a new undo entry. It then inserts a new chart when the operation string equals the name of
 * ChartOperationType.Insert, and otherwise edits the selected chart image. The PreAutomationTasks
 * and CleanUp overrides only call their base versions.
 */
using FENDALIO.Interfaces;
using FENDALIO.OfficeAutomation;
using FENDALIO.PowerPointWrappers;

namespace MITEZA.PowerPointCharting.AutomationAction
{
    public class ExportChartAutomationAction : OfficeAutomationAction
    {
        protected ApplicationWrapper _app;
        string _svgData;
        string _metaData;
        string _chartOperation;

        public ExportChartAutomationAction(ApplicationWrapper app, string svgData, string metaDataJson, string chartOperationType)
            : base("ExportChart", "CHARTING", true,
            true, true, true, true)
        {
            _app = app;
            _svgData = svgData;
            _metaData=metaDataJson;
            _chartOperation = chartOperationType;
        }

        protected override void PreAutomationTasks()
        {
            base.PreAutomationTasks();
        }

        protected override void AutomationTask()
        {
            // The undo entry is opened before the chart changes, so the insert or edit is recorded
            // after that point.
            _app.StartNewUndoEntry();

            // This is a string comparison. Any other value, such as Edit, an unknown string or
            // null, takes the edit path.
            if (_chartOperation == ChartOperationType.Insert.ToString())
            {
                PowerPointChartingHelper.Instance.InsertSvgChart(_app, _svgData, _metaData);
            }
            else
            {
                PowerPointChartingHelper.Instance.EditChartImage(_app, _svgData, _metaData);
            }
        }
        public override void CleanUp()
        {
            base.CleanUp();
        }
    }

}
