/*
 * Reads and rewrites chart metadata JSON by parsing it into dynamic ExpandoObject trees, changing
 * or querying fields, and serialising the tree back to a string. UpdateChartMetadata writes the
 * identity fields and the chart size under "applicationInfo"; GetPageName, GetChartGuid and
 * ReadChartDimensionsFromMetadata later read those same fields back. The helper also fronts the
 * shared progress-dialogue, toast and settings singletons. The public IsOperationInProgress flag
 * is shared state that OnOFFProgressBar clears when the dialogue is hidden.
 */
using System;
using System.Collections.Generic;
using System.Dynamic;
using FENDALIO.Utilities;
using FENDALIO.Interfaces;
using FENDALIO.Notification.ProgressDialogue;
using FENDALIO.Notification.ToastNotification;
using FENDALIO.Settings;

namespace MITEZA.Charting
{
    public class ChartingHelper
    {
        public const string PlatformExportedChart = "isPlatformExportedChart";
        private const string MULTIPANE_CHART = "isMultiPane";
        /// <summary>
        /// Public mutable flag: within this class it is only ever reset to false, by
        /// OnOFFProgressBar(false).
        /// </summary>
        public bool IsOperationInProgress = false;

        /// <summary>
        /// The constructor is protected, so instances come only from derived classes.
        /// </summary>
        protected ChartingHelper() { }

        public string UpdateChartMetadata(string metaData, string applicationId,string applicationName,
            string fileId, string fileName,
            string pageId, string pageName,
            string chartId, string chartName,
            string operationType, double width = 400, double height = 220, string launchChartBuilderActionCommand = null)
        {
            dynamic metaDataObj = JsonUtilities.ParseJson<ExpandoObject>(metaData);
            metaDataObj.operationType = operationType;
            // When no command is passed, any launchChartBuilderActionCommand already in the JSON
            // is kept unchanged.
            if (launchChartBuilderActionCommand != null)
                metaDataObj.launchChartBuilderActionCommand = launchChartBuilderActionCommand;

            metaDataObj.applicationInfo.applicationId = applicationId;
            metaDataObj.applicationInfo.applicationName = applicationName;
            metaDataObj.applicationInfo.fileId = fileId;
            metaDataObj.applicationInfo.fileName = fileName;
            metaDataObj.applicationInfo.pageId = pageId;
            metaDataObj.applicationInfo.pageName = pageName;
            metaDataObj.applicationInfo.chartId = chartId;
            metaDataObj.applicationInfo.chartName = chartName;
            metaDataObj.applicationInfo.pageId = pageId;
            metaDataObj.applicationInfo.pageName = pageName;

            // Warn the user when an existing chart carries pinned annotations, which are not supported
            if (!operationType.Contains("addChart"))
            {
                // This check assumes chartBuilderData.panes[0] exists. Any failure in the block is
                // rethrown by the catch, so malformed builder data makes the whole update fail.
                try
                {
                    var seriesCollection = metaDataObj.chartBuilderData.panes[0].seriesCollection;
                    foreach (var series in seriesCollection)
                    {
                        // Iterating a dynamic ExpandoObject yields key/value pairs, so this scans
                        // the series' property names.
                        foreach (var prop in series)
                        {
                            if (prop.Key.Contains("pinnedAnnotations"))
                            {
                                if (series.pinnedAnnotations.Count > 0)
                                {
                                    // The toast is queued on the current thread's dispatcher and
                                    // is not shown inline. The metadata update finishes first and
                                    // the notification appears when that dispatcher next processes
                                    // work.
                                    System.Windows.Threading.Dispatcher.CurrentDispatcher.BeginInvoke(new Action(() =>
                                    {
                                        OpenToaastNotification();
                                    }));
                                // This break leaves only the property loop; the outer loop
                                // continues. Each series with a non-empty pinnedAnnotations list
                                // queues its own toast.
                                break;
                                }
                            }
                        }
                    }
                }
                catch (Exception)
                {
                    throw;
                }
            }

            // The dictionary view is needed to add keys whose names are held in variables or
            // constants, such as PlatformExportedChart.
            var expandoObj = metaDataObj as IDictionary<string, object>;

            var applicationInfo = expandoObj["applicationInfo"] as IDictionary<string, object>;
            // These values are read back by ReadChartDimensionsFromMetadata. For example, the
            // defaults store 400 and 220 as doubles, which are later converted to 400f and 220f.
            applicationInfo["chartWidth"] = width;
            applicationInfo["chartHeight"] = height;

            //append isPlatformChart flag if not available. This will deal with the charts extracted prior to creation of platform.
            if (!expandoObj.ContainsKey(PlatformExportedChart))
            {
                // An existing flag value is left untouched; only metadata without the key gets
                // false.
                expandoObj[PlatformExportedChart] = false;
            }

            var jSONObj = FENDALIO.Utilities.JsonUtilities.DynamicToJson(metaDataObj);

            return jSONObj;
        }

        private void OpenToaastNotification()
        {
            ToastNotificationManager.Instance.Show(
                "ObleVia Chart Builder (Beta) does not currently support pinned annotations.",
                ToastNotificationType.Error);
        }

        /// <summary>
        /// Returns false when the key is absent. Otherwise the value goes through
        /// Convert.ToBoolean, which also accepts strings such as "true".
        /// </summary>
        public bool IsPlatformChart(string metaData)
        {
            dynamic metaDataObj = JsonUtilities.ParseJson<ExpandoObject>(metaData);
            if((metaDataObj as IDictionary<string, object>).ContainsKey(PlatformExportedChart))
                return Convert.ToBoolean(metaDataObj.isPlatformExportedChart);

            return false;
        }

        public bool IsMultiPaneChart(string metaData)
        {
            dynamic metaDataObj = JsonUtilities.ParseJson<ExpandoObject>(metaData);
            object ismulti;
            (metaDataObj as IDictionary<string, object>).TryGetValue(MULTIPANE_CHART, out ismulti);

            // TryGetValue leaves ismulti null both when the key is missing and when its value is
            // JSON null, so both cases return false.
            if (ismulti != null)
                return Convert.ToBoolean(metaDataObj.isMultiPane);

            return false;
        }

        public string GetPageName(string metaData)
        {
            dynamic metaDataObj = JsonUtilities.ParseJson<ExpandoObject>(metaData);
            // Throws at runtime if applicationInfo is missing or null; unlike GetChartGuid,
            // nothing is caught here.
            return metaDataObj.applicationInfo.pageName;
        }

        /// <summary>
        /// Returns null for null or empty input and also when parsing or the member lookup fails,
        /// because every exception is swallowed.
        /// </summary>
        public string GetChartGuid(string metaData)
        {
            string chartGuid = null;
            try
            {
                if (!string.IsNullOrEmpty(metaData))
                {
                    dynamic metaDataObj = JsonUtilities.ParseJson<ExpandoObject>(metaData);
                    chartGuid = (metaDataObj).applicationInfo.chartId;
                }
            }
            catch
            {
            }

            return chartGuid;
        }

        /// <summary>
        /// Display or hide the Progress Dialogue
        /// </summary>
        /// <param name="show"></param>
        public void OnOFFProgressBar(bool show, string message)
        {
            // Showing does not set IsOperationInProgress; callers that rely on the flag must set
            // it themselves.
            if (show)
            {
                ProgressDialogueManager.Instance.SetStatus(message, "", "");
                ProgressDialogueManager.Instance.Start();

            }
            else
            {
                IsOperationInProgress = false;
                ProgressDialogueManager.Instance.Stop();
            }
        }

        /// <summary>
        /// Will let you know if current selected profile is valid chart profile
        /// </summary>
        /// <returns></returns>
        public bool IsValidChartingProfile()
        {
            bool isChartingProfile = false;

            UserProfile user = CoreSettings.Instance.CurrentUserProfile;

            // A stored profile counts only while CoreSettings reports a logged-in session;
            // otherwise the result is false.
            if (user != null && CoreSettings.Instance.IsLoggedIn)
            {
                isChartingProfile = user.IsValidChartingProfile();
            }

            return isChartingProfile;
        }

        /// <summary>
        /// Gets the blank chart metadata for AddChart Operation
        /// </summary>
        /// <returns></returns>
        public string GetDefaultMetadataForInsertChart(string launchChartBuilderActionCommand = null)
        {
            // applicationInfo is serialised as null here, so this output cannot be passed to
            // UpdateChartMetadata until applicationInfo is populated.
            dynamic metaDataObj = new ExpandoObject();
            metaDataObj.chartBuilderData = null;
            metaDataObj.applicationInfo = null;
            metaDataObj.operationType = "AddChart";
            metaDataObj.launchChartBuilderActionCommand = launchChartBuilderActionCommand;
            var jsonObj = JsonUtilities.DynamicToJson(metaDataObj);
            return jsonObj;
        }

        /// <summary>
        /// Reads the chart width and height from metadata json
        /// </summary>
        /// <param name="metaData"></param>
        /// <param name="height"></param>
        /// <param name="width"></param>
        public void ReadChartDimensionsFromMetadata(string metaData, ref float height, ref float width)
        {
            // The ref parameters are assigned width first, then height. The method throws if
            // either dimension key is absent, which happens with metadata that UpdateChartMetadata
            // never processed.
            dynamic metaDataObj = JsonUtilities.ParseJson<ExpandoObject>(metaData);
            width = Convert.ToSingle(metaDataObj.applicationInfo.chartWidth);
            height = Convert.ToSingle(metaDataObj.applicationInfo.chartHeight);
        }
    }
}
