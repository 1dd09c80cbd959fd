using FENDALIO.Automation;
using FENDALIO.Interfaces;
using FENDALIO.PowerPointWrappers;
using MITEZA.PowerPointCharting.AutomationAction;
using System.Runtime.InteropServices;

namespace MITEZA.PowerPointCharting
{
    /// <summary>
    /// Provides powerpoint charting functionality.
    /// </summary>
    [ComVisible(true)]
    public class PowerPointChartingAdapter
    {
        /// <summary>
        /// The Power point application wrapper.
        /// </summary>
        [ComVisible(false)]
        ApplicationWrapper _app;

        /// <summary>
        /// Initializes a new instance of the <see cref="PowerPointChartingAdapter" /> class.
        /// </summary>
        /// <param name="app">The PPT application wrapper.</param>
        public PowerPointChartingAdapter(ApplicationWrapper app)
        {
            // The wrapper is stored as given and shared by every action this adapter creates. Each
            // public method passes it on as is, so all of them act on the same PowerPoint
            // application instance.
            _app = app;
        }

        // <summary>
        ///  This function recieves the image and insert it as SVG.
        /// </summary>
        /// <param name="svgData">The SVG data.</param>
        /// <param name="metaDataJson">The report metadata.</param>
        public void InsertSvgChart(string svgData, string metaDataJson)
        {
            //Create the automation action object with required parameters.
            (new ExportChartAutomationAction(_app, svgData, metaDataJson, ChartOperationType.Insert.ToString())).Execute();
        }

        // <summary>
        ///  This function recieves the image and edit it as SVG.
        /// </summary>
        /// <param name="svgData">The SVG data.</param>
        /// <param name="metaDataJson">The report metadata.</param>
        public void EditSvgChart(string svgData, string metaDataJson, string reportUrl)
        {
            //Create the automation action object with required parameters.
            (new ExportChartAutomationAction(_app, svgData, metaDataJson, ChartOperationType.Edit.ToString())).Execute();
        }

        // <summary>
        ///  Launch chart in the web chart builder.
        /// </summary>
        /// <param name="metaDataJson">The report metadata.</param>
        public void OpenInWeb(string metaDataJson)
        {
            //Create the automation action object with required parameters.
            (new LaunchChartBuilderAutomationAction(_app, "EditMITEZAChart", ChartOperationType.Edit, metaDataJson, true)).Execute();
        }

        /// <summary>
        /// This function handle dialog form clode event.
        /// </summary>
        /// <param name="args">The dialog option.</param>
        public void DialogCloseEvent(object[] args)
        {
            // Every dialog close turns the progress indicator off, whatever the dialog or its
            // result, so the indicator never stays on after a dialog goes away. The args are not
            // read.
            PowerPointChartingHelper.Instance.OnOFFProgressBar(false, string.Empty);
        }
    }
}
