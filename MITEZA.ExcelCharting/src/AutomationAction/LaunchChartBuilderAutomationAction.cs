/*
 * Opens one of several chart builder UIs through the UI bridge. CanExecute controls availability.
 * RefreshAllCharts and open-in-web need only a valid charting profile. Other commands are blocked
 * while an operation is in progress; Edit and Refresh need a chart selected, and the rest need
 * none selected. AutomationTask builds metadata from the selected chart or from insert defaults,
 * picks the UI host and visibility, and then sets IsOperationInProgress, which blocks later
 * launches until it is cleared.
 */
using FENDALIO.ExcelWrappers;
using FENDALIO.Interfaces;
using FENDALIO.Notification.ToastNotification;
using FENDALIO.Utilities;
using MITEZA.ExcelAutomation;
using MITEZA.Localization;
using MITEZA.UiOfficeComBridge;
using System;
using System.Dynamic;

namespace MITEZA.ExcelCharting.AutomationAction
{
   /// <summary>
   ///  Automation Action for Launching MITEZA Chart Builder
   /// </summary>
    public class LaunchChartBuilderAutomationAction : ExcelAutomationAction
    {
        #region Private Fields
        private Application _app;
        private ExcelUiComBridge _bridge; 
        private ChartOperationType _chartOperation;
        private string _commandName;
        /// <summary>
        /// When true, the launch skips the in-progress checks and shows the open-in-web UI with
        /// _openInWebMetaData.
        /// </summary>
        private bool _isChartOpenInWeb;
        private string _openInWebMetaData = string.Empty;
        #endregion

        #region Constructor
        /// <summary>
        /// Constructor for ribbon commands; the open-in-web fields keep their defaults of false and
        /// empty.
        /// </summary>
        public LaunchChartBuilderAutomationAction( Application application,string commandName,ChartOperationType chartOperationType)
            : base(new ExcelAutomationContext(application), commandName, "CHARTING")
        {
            _app = application;
            _commandName = commandName;
            _chartOperation = chartOperationType;
            _bridge = new ExcelUiComBridge(application);
        }
        public LaunchChartBuilderAutomationAction(Application application, string commandName, ChartOperationType chartOperationType,string metaData, bool isChartOpenInWeb)
                : base(new ExcelAutomationContext(application), commandName, "CHARTING")
        {
            _app = application;
            _commandName = commandName;
            _chartOperation = chartOperationType;
            _bridge = new ExcelUiComBridge(application);
            _openInWebMetaData = metaData;
            _isChartOpenInWeb = isChartOpenInWeb;
        }
        #endregion

        #region Protected Methods Overrides
        protected override bool CanExecute()
        {
            // RefreshAllCharts ignores both the in-progress flag and the selection state.
            if (_chartOperation == ChartOperationType.RefreshAllCharts)
            {
                
                return ExcelChartingHelper.Instance.IsValidChartingProfile();
            }
            if (_isChartOpenInWeb)
            {
                return ExcelChartingHelper.Instance.IsValidChartingProfile();
            }
            if(ExcelChartingHelper.Instance.IsOperationInProgress || !(ExcelChartingHelper.Instance.IsValidChartingProfile()))
            {
                return false;
            }
            // Exact, case-sensitive command-name matches decide whether a chart must or must not
            // be selected.
            if(_commandName == "EditMITEZAChart" || _commandName == "RefreshMITEZAChart")
            {
                return ExcelChartingHelper.Instance.IsMITEZAChartSelected(_app);
            }
            else
            {
                return !ExcelChartingHelper.Instance.IsMITEZAChartSelected(_app);
            }
        }
        protected override void AutomationTask()
        {

            bool visibility = true;
            string metadata = string.Empty;
            string operationType = _chartOperation.ToString();
            
            // Rechecked at run time, so a launch returns without showing UI if another operation
            // started or the profile became invalid.
            if( (!ExcelChartingHelper.Instance.IsValidChartingProfile() || ExcelChartingHelper.Instance.IsOperationInProgress ) && !_isChartOpenInWeb)
            {
                return;
            }

            if (ExcelChartingHelper.Instance.IsMITEZAChartSelected(_app, out metadata))
            {
                // Visibility becomes false only for UpdateChart when a chart is selected; every
                // other case shows the host.
                visibility = !(_chartOperation == ChartOperationType.UpdateChart);
                if (_chartOperation == ChartOperationType.Insert)
                {
                    // refresh the chart in the task pane with selected chart details
                    operationType = ChartOperationType.EditChart.ToString();
                }
                
                metadata = ExcelChartingHelper.Instance.UpdateChartMetaData(metadata, _app, operationType, _commandName);
                // For multi-pane charts, Refresh and Edit stop here with a toast and leave
                // IsOperationInProgress unchanged; other commands continue.
                if (ExcelChartingHelper.Instance.IsMultiPaneChart(metadata))
                {
                    if(_commandName == "RefreshMITEZAChart" || _commandName == "EditMITEZAChart")
                    {
                        ToastNotificationManager.Instance.Show(ResourceStrings.Excel_Charting_MultiPaneChartsMessage, ToastNotificationType.Notify);
                        return;
           
                    }
                }
                if(_commandName == "RefreshMITEZAChart")
                {
                    // Only the refresh command turns on the progress bar; the export action's
                    // RefreshChartData turns it off in its finally block.
                    ExcelChartingHelper.Instance.OnOFFProgressBar(true, ResourceStrings.Refresh_Chart_Message);
                }
            }
            else
            {
                // No chart is selected, so default metadata for inserting a chart is taken for
                // this command.
                metadata = ExcelChartingHelper.Instance.GetDefaultMetadataForInsertChart(_commandName);
            }

            if (_isChartOpenInWeb)
            {
                // For open-in-web, the metadata computed above is replaced by the stored JSON with
                // the isChartOpenInWeb flag added.
                dynamic jsonObj = JsonUtilities.ParseJson<ExpandoObject>(_openInWebMetaData);
                jsonObj.isChartOpenInWeb = _isChartOpenInWeb;
                metadata = JsonUtilities.DynamicToJson(jsonObj);
                _bridge.UpdateHostVisibility(UiActionConstants.LaunchOpenInWebUi, visibility, metadata);
            }
            else if (_commandName == "LaunchTaskPaneChartBuilder" || _commandName == "EditMITEZAChart")
            {
                _bridge.UpdateHostVisibility(UiActionConstants.LaunchTaskPaneChartBuilder, visibility, metadata);
            }
            else
            {
                _bridge.UpdateHostVisibility(UiActionConstants.LaunchChartBuilder, visibility, metadata);
            }
            // Reached only when no early return happened, so launches blocked above do not set the
            // flag.
            ExcelChartingHelper.Instance.IsOperationInProgress = true;
        }
        #endregion
    }
}
