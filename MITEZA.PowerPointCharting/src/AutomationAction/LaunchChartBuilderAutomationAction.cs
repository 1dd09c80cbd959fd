/*
 * Decides whether a chart-builder command may run, and when it runs, sends chart metadata to the
 * host UI through a PowerPointUiComBridge. CanExecute checks the charting profile, the in-progress
 * flag and whether a chart of this kind is selected. AutomationTask checks the profile and the
 * flag again and builds metadata from the selected chart or from defaults. It can replace that
 * metadata with open-in-web JSON, then shows either the task-pane builder or the standard builder.
 * The second constructor supplies the open-in-web JSON and flag, which let a launch go ahead while
 * another operation is in progress.
 */
using FENDALIO.Interfaces;
using FENDALIO.PowerPointWrappers;
using FENDALIO.Utilities;
using MITEZA.PowerPointAutomation;
using MITEZA.UiOfficeComBridge;
using System;
using System.Dynamic;

namespace MITEZA.PowerPointCharting.AutomationAction
{
    public class LaunchChartBuilderAutomationAction : PowerPointAutomationAction
    {
        ApplicationWrapper _app;
        PowerPointUiComBridge _bridge;
        ChartOperationType _chartOperation;
        string _commandName;
        string _openInWebMetaData = string.Empty;
        bool _isChartOpenInWeb = false;

        public LaunchChartBuilderAutomationAction(ApplicationWrapper application, string commandName,ChartOperationType chartOperationType)
            : base(application, commandName, "CHARTING", true, true, true)
        {
            _app = application;
            _commandName = commandName;
            _chartOperation = chartOperationType;
            _bridge = new PowerPointUiComBridge(_app);
        }

        /// <summary>
        /// metaData is the JSON that replaces the built metadata when isChartOpenInWeb is true.
        /// </summary>
        public LaunchChartBuilderAutomationAction(ApplicationWrapper application, string commandName, ChartOperationType chartOperationType, string metaData,bool isChartOpenInWeb)
        : base(application, commandName, "CHARTING", true, true, true)
        {
            _app = application;
            _commandName = commandName;
            _chartOperation = chartOperationType;
            _bridge = new PowerPointUiComBridge(_app);
            _openInWebMetaData = metaData;
            _isChartOpenInWeb = isChartOpenInWeb;
        }

        protected override bool CanExecute()
        {
            // SendToPower is checked first, so it needs only a valid profile and ignores the
            // in-progress flag and the selection.
            if (_chartOperation == ChartOperationType.SendToPower)
            {
                return PowerPointChartingHelper.Instance.IsValidChartingProfile();
            }
            // Other operations are refused while one is in progress, unless the chart is opened in
            // the web. An invalid profile refuses them in every case.
            if ((PowerPointChartingHelper.Instance.IsOperationInProgress && !_isChartOpenInWeb)
              || (!PowerPointChartingHelper.Instance.IsValidChartingProfile()))
            {
                return false;
            }
            if (_commandName == "EditMITEZAChart")
            {
                return PowerPointChartingHelper.Instance.IsMITEZAChartSelected(_app);
            }

            if (_commandName == "RefreshMITEZAChart")
            {
                return PowerPointChartingHelper.Instance.IsMITEZAChartSelected(_app);
            }

            // Every other command, such as an insert, needs the opposite: no chart of this kind
            // may be selected.
            return !PowerPointChartingHelper.Instance.IsMITEZAChartSelected(_app);
        }

        protected override void AutomationTask()
        {
            bool isEnabled = true;
            string metadData = string.Empty;

            string chartOperation = _chartOperation.ToString();

            // Unlike CanExecute, this check lets an open-in-web launch pass even with an invalid
            // profile.
            if (!PowerPointChartingHelper.Instance.IsValidChartingProfile() || PowerPointChartingHelper.Instance.IsOperationInProgress)
            {
                if (!_isChartOpenInWeb) {
                    return;
                }
            }

            // The out parameter receives the selected chart's metadata, which UpdateChartMetaData
            // then rewrites.
            if (PowerPointChartingHelper.Instance.IsMITEZAChartSelected(_app, out metadData))
            {
                // A Void operation still updates the host, but with isEnabled false.
                isEnabled = !(_chartOperation == ChartOperationType.Void);
                // An Insert on a selected chart is sent as Edit. Only the string changes, and
                // _chartOperation keeps Insert.
                if (_chartOperation == ChartOperationType.Insert)
                {
                    chartOperation = ChartOperationType.Edit.ToString();
                }

                metadData = PowerPointChartingHelper.Instance.UpdateChartMetaData(metadData, _app, chartOperation, _commandName);

                if (_commandName == "RefreshMITEZAChart")
                {
                    PowerPointChartingHelper.Instance.OnOFFProgressBar(true,
                        Localization.ResourceStrings.Refresh_Chart_Message);
                }
            }
            else
            {
                // With no chart of this kind selected, the command's default insert metadata is
                // used.
                metadData = PowerPointChartingHelper.Instance.GetDefaultMetadataForInsertChart(_commandName);
            }


              // For open-in-web, the metadata built above is dropped. The passed-in JSON is
              // parsed, given isChartOpenInWeb = true, and serialized back.
              if (_isChartOpenInWeb)
             {
                dynamic jsonMetaData = JsonUtilities.ParseJson<ExpandoObject>(_openInWebMetaData);

                jsonMetaData.isChartOpenInWeb = _isChartOpenInWeb;

                metadData =JsonUtilities.DynamicToJson(jsonMetaData);

            }

            // Edit and task-pane commands open the task-pane builder. All other commands, refresh
            // included, open the standard builder.
            if (_commandName == "EditMITEZAChart" || _commandName=="LaunchTaskPaneChartBuilder")
            {
                _bridge.UpdateHostVisibility(UiActionConstants.LaunchTaskPaneChartBuilder, isEnabled, metadData);
            }
            else
            {
                _bridge.UpdateHostVisibility(UiActionConstants.LaunchChartBuilder, isEnabled, metadData);
            }

            // This flag is set only after the pane is launched, and it makes CanExecute refuse
            // every operation except SendToPower and open-in-web launches until it is cleared.
            PowerPointChartingHelper.Instance.IsOperationInProgress = true;
        }
    }
}
