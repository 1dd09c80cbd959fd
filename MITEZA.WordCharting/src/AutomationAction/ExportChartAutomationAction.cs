using System;
using FENDALIO.Interfaces;
using FENDALIO.OfficeAutomation;
using FENDALIO.WordWrappers;
using MITEZA.UiOfficeComBridge;

namespace MITEZA.WordCharting.AutomationAction
{
    /// <summary>
    /// Class is used to take chart svg and meta data to charting representation
    /// </summary>
    public class ExportChartAutomationAction : OfficeAutomationAction
    {
        /// <summary>
        /// Application Object
        /// </summary>
        protected FENDALIO.WordWrappers.ApplicationWrapper _app;
        private string _svgData;
        private string _metaData;
        private string _chartOperation;
        private WordUiComBridge _bridge;

        /// <summary>
        /// Parameterized Constructor
        /// </summary>
        /// <param name="app">Application object</param>
        /// <param name="svgData">svgData</param>
        /// <param name="metaDataJson">metaData of chart</param>
        /// <param name="chartOperationType">chart operation type</param>
        public ExportChartAutomationAction(ApplicationWrapper app, string svgData, string metaDataJson, string chartOperationType)
            : base("ExportChart", "CHARTING", true, true, true, true, true)
        {
            _app = app;
            _svgData = svgData;
            _metaData = metaDataJson;
            _chartOperation = chartOperationType;
            _bridge = new WordUiComBridge(app);
        }

        /// <summary>
        /// Perform pre automation tasks
        /// </summary>
        protected override void PreAutomationTasks()
        {
            base.PreAutomationTasks();
        }
        /// <summary>
        /// Operation to be performed
        /// </summary>
        protected override void AutomationTask()
        {
            try
            {
                // The undo record is opened before the chart is inserted or replaced, so the whole
                // change undoes as one step; the finally block always closes it, even when the
                // chart call throws.
                WordChartingHelper.Instance.StartUndoRecordForWord(_app);
                // Insert Svg Chart
                if (_chartOperation == ChartOperationType.Insert.ToString())
                {
                    WordChartingHelper.Instance.InsertSvgChart(_app, _svgData, _metaData);
                }
                else
                {
                    WordChartingHelper.Instance.EditChartImage(_app, _svgData, _metaData);
                }
                // On successful chart operation
                var listener = Guid.NewGuid().ToString();
                // The ribbon refresh is requested only after the chart call returns; if that call
                // throws, the exception skips this line.
                _bridge.InvokeAsyncAction("invalidateRibbon", listener);
            }
            finally
            {
                // This runs whether or not the chart operation succeeded, so an open undo record
                // is never left behind.
                WordChartingHelper.Instance.EndUndoRecordForWord(_app);
            }
        }
        /// <summary>
        /// Clean up resources
        /// </summary>
        public override void CleanUp()
        {
            base.CleanUp();
        }
    }
}
