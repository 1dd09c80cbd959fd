/*
 * Exposes chart commands to COM callers by turning each call into an automation action over the
 * wrapped Excel application and running it at once. Insert and edit both build an export action:
 * insert passes no report URL, edit passes the caller's. Opening in the web launches the chart
 * builder, and the dialog-close handler hides the progress bar.
 */
using System.Runtime.InteropServices;

using FENDALIO.Interfaces;
using FENDALIO.Automation;
using FENDALIO.Logging;

using MITEZA.ExcelCharting.AutomationAction;

namespace MITEZA.ExcelCharting
{
    [ComVisible(true)]
    public class ExcelChartingAdapter
    {
        [ComVisible(false)]
        FENDALIO.ExcelWrappers.Application _app;

        public ExcelChartingAdapter(FENDALIO.ExcelWrappers.Application app)
        {
            _app = app;
        }

        public void InsertSvgChart(string svgData, string metaDataJson)
        {
            // Reading svgData.Length throws if svgData is null, so nothing runs for a null chart.
            Logger.Default.Debug("InsertChart Automation action called Presenter API with svgData length : " + svgData.Length);
            FENDALIO.Automation.AutomationAction action = new ExportChartAutomationAction(_app, svgData, metaDataJson, null, ChartOperationType.Insert.ToString());
            action.Execute();            
        }

        public void EditSvgChart(string svgData, string metaDataJson, string reportUrl)
        {
            FENDALIO.Automation.AutomationAction action = new ExportChartAutomationAction(_app, svgData, metaDataJson, reportUrl, ChartOperationType.Edit.ToString());
            action.Execute();
        }


        public void OpenInWeb(string metaDataJson)
        {
            // The true argument's meaning is defined by LaunchChartBuilderAutomationAction, which
            // is not shown here.
            FENDALIO.Automation.AutomationAction action = new LaunchChartBuilderAutomationAction(_app,"LaunchOpenInWebUi", ChartOperationType.Edit, metaDataJson, true);
            action.Execute();
        }

        public void DialogCloseEvent(object[] args)
        {
            // The args are ignored; any dialog close turns the progress bar off with an empty
            // message.
            ExcelChartingHelper.Instance.OnOFFProgressBar(false, "");            
        }

    }
}
