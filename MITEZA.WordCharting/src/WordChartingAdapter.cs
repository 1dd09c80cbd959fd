using FENDALIO.Utilities;
using FENDALIO.WordWrappers;
using System.Runtime.InteropServices;
using MITEZA.WordCharting.AutomationAction;
using FENDALIO.Interfaces;
using FENDALIO.Automation;

namespace MITEZA.WordCharting
{
    /// <summary>
    /// Exposed to COM so the add-in can call these methods by name.
    /// </summary>
    [ComVisible(true)]
    public class WordChartingAdapter
    {
        [ComVisible(false)]
        ApplicationWrapper _app;

        #region --Constructor--

        /// <summary>
        /// The Constructor
        /// </summary>
        /// <param name="app">Application</param>
        public WordChartingAdapter(ApplicationWrapper app)
        {
            this._app = app;
        }
        #endregion

        /// <summary>
        /// Call this function to insert svg chart in document
        /// </summary>
        /// <param name="svgData">SVG of Chart</param>
        /// <param name="metaDataJson">Meta data of the Chart</param>
        public void InsertSvgChart(string svgData, string metaDataJson)
        {
            // The operation is passed as the enum name string, so renaming the enum member changes
            // the value the action receives.
            FENDALIO.Automation.AutomationAction automationAction = new ExportChartAutomationAction(_app, svgData,
                metaDataJson, ChartOperationType.Insert.ToString());
            automationAction.Execute(); ;
        }

        /// <summary>
        /// Call this function to edit svg chart in document
        /// </summary>
        /// <param name="svgData">SVG of Chart</param>
        /// <param name="metaDataJson">Meta data of the Chart</param>
        public void EditSvgChart(string svgData, string metaDataJson, string reportUrl)
        {
            // The reportUrl argument is not passed on; only the operation type distinguishes an
            // edit from an insert.
            FENDALIO.Automation.AutomationAction automationAction = new ExportChartAutomationAction(_app, svgData,
                metaDataJson, ChartOperationType.EditMITEZAChart.ToString());
            automationAction.Execute(); ;
        }

        /// <summary>
        /// Call this function to Open dialog to edit chart
        /// </summary>
        /// <param name="metaDataJson">Meta data of the Chart</param>
        public void OpenInWeb(string metaDataJson)
        {
            // The action is given the chart operation as both a literal string and the enum value;
            // both name EditMITEZAChart, so renaming the enum member leaves the literal
            // unchanged.
            FENDALIO.Automation.AutomationAction automationAction = new LaunchChartBuilderAutomationAction(new WordAutomation.WordAutomationContext(_app),
                "EditMITEZAChart", ChartOperationType.EditMITEZAChart, metaDataJson, true);
            automationAction.Execute(); ;
        }

        public void DialogCloseEvent(object[] args)
        {
            // Closing the dialog always hides the progress indicator; the arguments are ignored,
            // so any close raised through this method hides it.
            WordChartingHelper.Instance.OnOFFProgressBar(false, "");
        }
    }
}
