using System;
using System.Dynamic;
using FENDALIO.Interfaces;
using FENDALIO.Utilities;
using FENDALIO.WordWrappers;
using MITEZA.UiOfficeComBridge;
using MITEZA.WordAutomation;
using MITEZA.Localization;

namespace MITEZA.WordCharting.AutomationAction
{
    /// <summary>
    /// CLass to Launch Chart builder form. This actions sets up the charting and sets up bridge communication between .NET and C++
    /// </summary>
    public class LaunchChartBuilderAutomationAction : WordAutomationAction
    {
        private ApplicationWrapper _app;
        private WordUiComBridge _bridge;
        private ChartOperationType _chartOperation;
        private string _commandName;
        private string _openInWebMetaData = string.Empty;
        private bool _isChartOpenInWeb;

        /// <summary>
        /// Parameterized Constructor
        /// </summary>
        /// <param name="applicationContext">Word Application Context</param>
        /// <param name="commandName">Command Name</param>
        public LaunchChartBuilderAutomationAction(WordAutomationContext applicationContext, string commandName, ChartOperationType chartOperationType) :
            base(applicationContext, commandName, "CHARTING", true, false)
        {
            _app = applicationContext.WordApplication;
            _commandName = commandName;
            _chartOperation = chartOperationType;
            _bridge = new WordUiComBridge(_app);
        }

        /// <summary>
        /// Parameterized Constructor
        /// </summary>
        /// <param name="applicationContext">Word Application Context</param>
        /// <param name="commandName">Command Name</param>
        /// <param name="chartOperationType">Chart Operation Type</param>
        /// <param name="metaData">Charting Metadata</param>
        /// <param name="isChartOpenInWeb">Check action is Open in web</param>
        public LaunchChartBuilderAutomationAction(WordAutomationContext applicationContext, string commandName, 
            ChartOperationType chartOperationType, string metaData, bool isChartOpenInWeb) :
            base(applicationContext, commandName, "CHARTING", true, false)
        {
            _app = applicationContext.WordApplication;
            _commandName = commandName;
            _chartOperation = chartOperationType;
            _bridge = new WordUiComBridge(_app);
            _openInWebMetaData = metaData;
            _isChartOpenInWeb = isChartOpenInWeb;

        }

        /// <summary>
        /// Overridden method to decide if the action to be executed
        /// </summary>
        /// <returns>bool - value indicating if the action to be executed</returns>
        protected override bool CanExecute()
        {
			// Open in web checks only the licensed profile, ignoring the in-progress flag and the
			// selection.
			if (_chartOperation == ChartOperationType.Open) // check the command is Open in web
            {
                // Check the profiles selected are in or out of license
                return WordChartingHelper.Instance.IsValidChartingProfile();
            }
            // Another builder session still in progress, or an unlicensed profile, blocks every
            // other command; an open-in-web launch is blocked only by the profile.
            if ((WordChartingHelper.Instance.IsOperationInProgress && !_isChartOpenInWeb) || !WordChartingHelper.Instance.IsValidChartingProfile())
            {
                return false;
            }
            // Edit or Refresh
            if (_commandName == "EditMITEZAChart" || _commandName == "RefreshMITEZAChart")
            {
                // Edit and Refresh need a chart already selected.
                return WordChartingHelper.Instance.IsMITEZAChartSelected(_context.WordApplication);
            }
            // Insert New Graph image
            return !WordChartingHelper.Instance.IsMITEZAChartSelected(_context.WordApplication);          
        }

        /// <summary>
        /// Perform automation Task 
        /// </summary>
        protected override void AutomationTask()
        {
            var isVisible = true;
            string metaData = string.Empty;
            var chartOperation = _chartOperation.ToString();

            // The licence and in-progress checks repeat here because the action may run without
            // CanExecute; Open in web skips them, as it does there.
            if ((!WordChartingHelper.Instance.IsValidChartingProfile() || WordChartingHelper.Instance.IsOperationInProgress) && !_isChartOpenInWeb)
            {
                return;
            }

            // When a chart is selected, its stored metadata is reused and updated instead of the
            // defaults.
            if (WordChartingHelper.Instance.IsMITEZAChartSelected(_app, out metaData))
            {
                // A Cancel operation hides the builder host; every other operation shows it.
                isVisible = _chartOperation != ChartOperationType.Cancel;

                // Invert for insert operation
                if (_chartOperation == ChartOperationType.Insert)
                {
                    chartOperation = ChartOperationType.Edit.ToString();
                }

                metaData = WordChartingHelper.Instance.UpdateChartMetaData(metaData, _app, chartOperation, _commandName);
                if (_commandName == "RefreshMITEZAChart")
                {
                    // The progress bar is switched on only for Refresh.
                    WordChartingHelper.Instance.OnOFFProgressBar(true, ResourceStrings.Refresh_Chart_Message);
                }
            }
            // In case of insert, set up default meta data
            else
            {
                metaData = WordChartingHelper.Instance.GetDefaultMetadataForInsertChart(_commandName);
            }
            // For Open in web, the metadata built above is replaced by the caller's metadata with
            // an isChartOpenInWeb flag added.
            if (_isChartOpenInWeb)
            {
                dynamic objData = JsonUtilities.ParseJson<ExpandoObject>(_openInWebMetaData);
                objData.isChartOpenInWeb = _isChartOpenInWeb;
                metaData = JsonUtilities.DynamicToJson(objData);
            }

            // These two commands use the task pane builder; all other commands use the other
            // builder host.
            if (_commandName == "LaunchTaskPaneChartBuilder" || _commandName == "EditMITEZAChart")
            {
                _bridge.UpdateHostVisibility(UiActionConstants.LaunchTaskPaneChartBuilder, isVisible, metaData);
            }
            else
            {
                _bridge.UpdateHostVisibility(UiActionConstants.LaunchChartBuilder, isVisible, metaData);
            }
            // The flag is set after the host is shown, so later launches and inserts are refused
            // until something clears it.
            WordChartingHelper.Instance.IsOperationInProgress = true;
        }
    }
}
