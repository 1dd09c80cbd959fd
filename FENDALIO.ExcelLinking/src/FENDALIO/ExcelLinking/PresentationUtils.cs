/*
 * Helpers used on the host-document side of Excel linking: resolving where a linked workbook now
 * lives, sizing an image to a source's aspect ratio, building short labels for linked text, and
 * taking the user to a link's source in Excel. GetEffectiveFullFilename serves both the link
 * source factories and GoToSource, and it stores each resolved path in LinkedFileCache, so later
 * lookups of the same name return the cached answer. GoToSource checks the path and the Excel
 * add-in, then GoToExcelSource opens the workbook in the foreground Excel instance, revalidates
 * and repairs the link, and selects the range or chart. Known failures there become toast
 * notifications, and the destination is invalidated when the method ends.
 */
using System;
using System.Diagnostics;
using System.IO;
using System.Linq;
using System.Runtime.InteropServices;
using FENDALIO.Exceptions;
using FENDALIO.ExcelWrappers;
using FENDALIO.ExcelWrappers.Utils;
using static FENDALIO.ExcelWrappers.Workbooks;
using FENDALIO.Interfaces;
using FENDALIO.Linking;
using FENDALIO.Linking.Interfaces;
using FENDALIO.Linking.NamedRange;
using FENDALIO.Linking.Validators;
using FENDALIO.Logging;
using FENDALIO.Notification.ToastNotification;
using FENDALIO.OfficeWrappers;
using FENDALIO.Settings;
using FENDALIO.UsageTracking;
using FENDALIO.Utilities;
using FENDALIO.Utilities.Enums;
using FENDALIO.Utilities.Graphics;
using FENDALIO.Utilities.Helper;
using MITEZA.Automators;
using MITEZA.Localization;

namespace FENDALIO.ExcelLinking
{
    /// <summary>
    /// Defines the <see cref="PresentationUtils" />
    /// </summary>
    public class PresentationUtils
    {

        private const float AspectRatioPrecisionDelta = 0.00001F;
        /// <summary>
        /// Linked text labels keep at most this many characters of the first line before the
        /// ellipsis is added.
        /// </summary>
        private const int MaxLinkedTextDisplayLength = 20;
        private const string Ellipsis = "...";
        /// <summary>
        /// Carriage return, line feed and vertical tab each mark the end of the first line of a
        /// linked text label.
        /// </summary>
        private static readonly char[] EndOfLineChars = { '\r', '\n', '\v' };
        /// <summary>
        /// The GetEffectiveFullFilename
        /// </summary>
        /// <param name="fullFilename">The <see cref="string"/></param>
        /// <returns>The <see cref="string"/></returns>
        public static string GetEffectiveFullFilename(string fullFilename, string appFilePath = null)
        {
            // Delegates with no current-documents folder, so only appFilePath can serve as the
            // folder for the same-folder fallback.
            return GetEffectiveFullFilename(fullFilename, null, appFilePath);
        }

        /// <summary>
        /// The GetEffectiveFullFilename
        /// </summary>
        /// <param name="fullFilename">The <see cref="string"/></param>
        /// <param name="currentDocumentsPath">The <see cref="string"/></param>
        /// <param name="appFilePath">The <see cref="string"/></param>
        /// <returns>The <see cref="string"/></returns>
        public static string GetEffectiveFullFilename(string fullFilename, string currentDocumentsPath, string appFilePath = null)
        {
            // A cache hit returns the stored answer without touching the file system, even if the
            // file has moved or appeared since.
            if (!LinkedFileCache.Default.TryGetLinkInfo(fullFilename, out var result))
            {
                if (File.Exists(fullFilename))
                {
                    result = new LinkedFileInfo(fullFilename, exists: true);
                }
                else if (IsCurrentDirectoryCheckOnUpdateEnabled())
                {
                    // Fallback when the stored path does not exist: look for a file with the same
                    // name in currentDocumentsPath, or in appFilePath when that is null. Example:
                    // a missing stored path ending in q1.xlsx, with appFilePath set to folder F,
                    // checks F\q1.xlsx.
                    var fileName = new FileInfo(fullFilename).Name;
                    currentDocumentsPath ??= appFilePath;
                    var candidatePath = currentDocumentsPath == null ? null : Path.Combine(currentDocumentsPath, fileName);
                    // File.Exists returns false for a null path, so with no folder the fallback
                    // simply finds nothing.
                    if (File.Exists(candidatePath))
                    {
                        result = new LinkedFileInfo(candidatePath, exists: true);
                    }
                }

                // A path that could not be resolved is recorded with the original name and marked
                // as not existing.
                result ??= new LinkedFileInfo(fullFilename, exists: false);

                // Only the first result for a name is stored; an existing entry is never
                // overwritten here.
                if (!LinkedFileCache.Default.ContainsEntry(fullFilename))
                {
                    LinkedFileCache.Default.AddCacheEntry(fullFilename, result);
                }
            }

            return result.EffectiveFullFileName;
        }

        /// <summary>
        /// Whether the same-folder fallback is allowed depends on the host application. PowerPoint
        /// and Word each have their own user setting, and any other host gets false.
        /// </summary>
        public static bool IsCurrentDirectoryCheckOnUpdateEnabled()
        {
            return RegistryOfficeSettings.Default.PluginType switch
            {
                OfficeApplicationId.PowerPoint => UserOfficeSettings.Default.PowerPointIsCurrentDirectoryCheckOnUpdateEnabled,
                OfficeApplicationId.Word => UserOfficeSettings.Default.WordIsCurrentDirectoryCheckOnUpdateEnabled,
                _ => false,
            };
        }

        /// <summary>
        /// The GoToSource
        /// </summary>
        /// <param name="ld">The <see cref="ILinkDestination"/></param>
        /// <param name="usageTrackingToken">The <see cref="UsageTrackingToken"/></param>
        public static void GoToSource(ILinkDestination ld, UsageTrackingToken usageTrackingToken = null)
        {
            // Both folder arguments end up null, so the same-folder fallback cannot find a file
            // from this call; a relocated path can only come from an earlier cache entry.
            var effectiveFullFilename = GetEffectiveFullFilename(ld.LinkInfo.FullFileName, null);
            // An empty effective path is reported as a missing source file instead of being
            // opened.
            if (string.IsNullOrEmpty(effectiveFullFilename))
            {
                ToastNotificationManager.Instance.Show(
                    string.Format(ResourceStrings.SourceFileNotFoundError, ld.LinkInfo.FullFileName),
                    ToastNotificationType.Error);
                return;
            }

            // Excel sources need the Excel add-in to be enabled. OtherOfficeDocument links are
            // opened directly, and any other source type falls through with no action.
            if (ld.LinkInfo.IsExcelSource())
            {
                if (!RegistryOfficeSettings.Default.ExcelAddinEnabled)
                {
                    ToastNotificationManager.Instance.Show(string.Format(ResourceStrings.General_Validation_PluginDisabled, "Excel"), ToastNotificationType.Error);
                    return;
                }
                GoToExcelSource(ld, effectiveFullFilename, usageTrackingToken);
            }
            else if (ld.LinkInfo.SourceType == SourceType.OtherOfficeDocument)
            {
                //Open other office document with local relative path
                Process.Start(effectiveFullFilename);
            }
        }

        /// <summary>
        /// The GetCorrectAspectRatioedImage
        /// </summary>
        /// <param name="sourceImage">The <see cref="ImageInfo"/></param>
        /// <param name="destinationImage">The <see cref="ImageInfo"/></param>
        /// <returns>The <see cref="ImageInfo"/></returns>
        public static ImageInfo GetCorrectAspectRatioedImage(ImageInfo sourceImage, ImageInfo destinationImage)
        {
            // Starts from the destination size and reduces one side to match the source's ratio.
            // Example: a 400x200 source in a 300x300 destination gives 300x150, and a 200x400
            // source gives 150x300. There is no tolerance here, so equal ratios take the else
            // branch and recompute the width to the same value.
            var resultImage = new ImageInfo(destinationImage);
            if (sourceImage.Width / sourceImage.Height > destinationImage.Width / destinationImage.Height)
            {
                resultImage.Height = destinationImage.Width * sourceImage.Height / sourceImage.Width;
            }
            else
            {
                resultImage.Width = destinationImage.Height * sourceImage.Width / sourceImage.Height;
            }

            return resultImage;
        }

        /// <summary>
        /// Generates and return the linked text display name.
        /// </summary>
        /// <param name="linkedText">The text that is to be displayed</param>
        /// <returns>returns the linked text display name</returns>
        public static string GenerateLinkedTextDisplay(string linkedText)
        {
            // Cuts the text at the first line break, then to 20 characters, and appends the
            // ellipsis if either cut happened. Example: Quarterly revenue summary followed by a
            // carriage return and more text becomes Text : Quarterly revenue su..., while Sales
            // becomes Text : Sales.
            var cut = false;
            var i = linkedText.IndexOfAny(EndOfLineChars);
            if (i != -1)
            {
                linkedText = linkedText.Substring(0, i);
                cut = true;
            }

            if (linkedText.Length > MaxLinkedTextDisplayLength)
            {
                linkedText = linkedText.Substring(0, MaxLinkedTextDisplayLength);
                cut = true;
            }

            linkedText = cut ? linkedText + Ellipsis : linkedText;

            return String.Format("Text : {0}", linkedText);
        }

        /// <summary>
        /// The GoToExcelSource
        /// </summary>
        /// <param name="ld">The <see cref="ILinkDestination"/></param>
        /// <param name="usageTrackingToken">The <see cref="UsageTrackingToken"/></param>
        private static void GoToExcelSource(ILinkDestination ld, string effectiveFullFilename, UsageTrackingToken usageTrackingToken = null)
        {
            // Predicate passed to Algorithm.Retry for the cell selections below. It matches only
            // exceptions whose message contains the Range activation failure text.
            bool ExTypeToRetry(Exception e)
            {
                return e.Message.Contains("Activate method of Range class failed");
            }

            try
            {
                // All Excel work here runs inside a foreground automator context, and the workbook
                // is found or opened through that context's automator.
                using (ForegroundExcelComAutomator.CreateContext(false))
                {
                    Workbook workbook = ForegroundExcelComAutomator.GetFromContext().GetOrOpenFile(effectiveFullFilename);

                    using (Application excel = workbook.Application)
                    {
                        // The link is validated against the open workbook. An invalid link gets
                        // one repair attempt, and only a successful repair is followed by
                        // Invalidate, UpdateLinkInfo and a fresh Validate, so the stored link info
                        // reflects the repaired source.
                        ld.Validate();

                        if (!ld.IsSourceValid)
                        {
                            LinkingUtils.RepairBrokenLink(ld);

                            ld.Validate();

                            if (ld.IsSourceValid)
                            {
                                // invalidate because we want to regenerate updated link info
                                ld.Invalidate();
                                ld.UpdateLinkInfo();
                                ld.Validate();
                            }
                        }

                        // NOT_FOUND and NAMED_RANGE_NOT_FOUND do not stop navigation. Every other
                        // invalid result is shown and ends the method, and the finally block still
                        // invalidates the destination.
                        if (!ld.IsSourceValid && ld.ValidationResult != ValidationResult.NOT_FOUND && ld.ValidationResult != ValidationResult.NAMED_RANGE_NOT_FOUND)
                        {
                            ToastNotificationManager.Instance.Show(ld.ValidationErrorMessage, ToastNotificationType.Error);
                            ld.Invalidate();
                            return;
                        }

                        string sheetName = null;

                        // The sheet to check comes from the stored sheet for charts, from a
                        // workbook name matching the link name when it refers to a range, or
                        // otherwise from the stored sheet. UpdateLinkInfo is called only in the
                        // chart and range-name cases.
                        using (var names = workbook.Names)
                        {
                            if (ld.LinkInfo.SourceType == SourceType.Chart)
                            {
                                sheetName = ld.LinkInfo.Sheet;
                                ld.UpdateLinkInfo();
                            }
                            else if (names.TryGetName(ld.LinkInfo.Name, out Name name))
                            {
                                using (name)
                                {
                                    if (name.HasRangeValue)
                                    {
                                        sheetName = name.GetSheet();
                                        ld.UpdateLinkInfo();
                                    }
                                    else
                                    {
                                        sheetName = ld.LinkInfo.Sheet;
                                    }
                                }
                            }
                            else
                            {
                                sheetName = ld.LinkInfo.Sheet;
                            }
                        }

                        // Hidden or non-selectable worksheets are turned into exceptions here,
                        // before any window is changed, and the catch blocks below show them as
                        // toasts. A worksheet that is not found skips both checks.
                        if (sheetName != string.Empty)
                        {
                            using (var worksheet = workbook.GetWorksheetByName(sheetName))
                            {
                                if (worksheet != null && worksheet.Visible == OfficeWrapperEnums.ExcelSheetVisibility.xlSheetHidden)
                                {
                                    throw new WorksheetHiddenException();
                                }

                                if (worksheet != null && worksheet.EnableSelection == OfficeWrapperEnums.XlEnableSelection.xlNoSelection)
                                {
                                    throw new WorksheetNotSelectableException();
                                }
                            }
                        }

                        // very important so that the excel window is not minimised
                        if (excel.WindowState == OfficeWrapperEnums.ExcelWindowState.xlMinimized)
                        {
                            // Excel does not always activate the window when it is minimised
                            // This is a way around that
                            if (!excel.Interactive)
                            {
                                // When Excel is not interactive, interactivity is switched on just
                                // long enough to restore the window and then switched off again,
                                // leaving the Interactive setting as it was.
                                excel.Interactive = true;
                                excel.WindowState = OfficeWrapperEnums.ExcelWindowState.xlNormal;
                                excel.Interactive = false;
                            }
                            else
                            {
                                excel.WindowState = OfficeWrapperEnums.ExcelWindowState.xlNormal;
                            }
                        }

                        // could happen due to some other reason too, it's worth attempting
                        workbook.Activate();

                        // Minimized workbook windows are restored one at a time, and each window
                        // wrapper is disposed after the check.
                        using (var windows = workbook.Windows)
                        {
                            foreach (var window in windows)
                            {
                                using (window)
                                {
                                    if (window != null && window.WindowState == OfficeWrapperEnums.ExcelWindowState.xlMinimized)
                                    {
                                        window.WindowState = OfficeWrapperEnums.ExcelWindowState.xlNormal;
                                    }
                                }
                            }
                        }

                        switch (ld.LinkInfo.SourceType)
                        {
                            case SourceType.Range:
                                // Named range timestamps are refreshed for the workbook before
                                // GoTo moves the selection to the linked range. The bool argument
                                // tells GetRange whether the destination links to a single cell.
                                using (var rangeDestination = ExcelUtils.GetRange(workbook, ld.LinkInfo, ld is ILinkToSingleCell, out _))
                                {
                                    try
                                    {
                                        NamedRangeTimeStampCache.Instance.UpdateTimeStamps(workbook);
                                        excel.GoTo(rangeDestination);
                                    }
                                    catch (COMException comException)
                                    {
                                        // Only this COM error code together with this HRESULT
                                        // message is treated as a hidden worksheet; other COM
                                        // errors are rethrown to the outer handlers.
                                        if (comException.ErrorCode == -2146827284
                                            && !string.IsNullOrEmpty(comException.Message)
                                            && comException.Message.StartsWith("Exception from HRESULT: 0x800A03EC"))
                                        {
                                            throw new WorksheetHiddenException();
                                        }
                                        throw;
                                    }
                                }
                                break;
                            case SourceType.Chart:
                                // An empty stored sheet is treated as a chart sheet, looked up by
                                // the link name; otherwise the chart is looked for as embedded in
                                // the named worksheet.
                                if (string.IsNullOrEmpty(ld.LinkInfo.Sheet))
                                {
                                    using (var chartSheet = workbook.GetChartsheetByName(ld.LinkInfo.Name))
                                    {
                                        chartSheet.Select();
                                    }
                                }
                                else
                                {
                                    using (var worksheet = workbook.GetWorksheetByName(ld.LinkInfo.Sheet))
                                    {
                                        try
                                        {
                                            worksheet.Select();
                                            // using chart object to correctly update guid if needed
                                            Chart chart = null;

                                            try
                                            {
                                                // A link name without an underscore identifies one
                                                // embedded chart by name and guid. A name with
                                                // underscores is split into parts and looked up
                                                // together with the stored address. Example: a name
                                                // containing one underscore splits into two parts.
                                                if (ld.LinkInfo.Name.Split('_').Length == 1)
                                                {
                                                    chart = worksheet.GetEmbeddedChart(ld.LinkInfo.Name, ld.LinkInfo.SourceObjectGuid);
                                                }
                                                else
                                                {
                                                    var multiChartSplit = ld.LinkInfo.Name.Split('_');

                                                    // this is a multi chart object
                                                    chart = worksheet.GetEmbeddedChart(multiChartSplit, ld.LinkInfo.Address, ld.LinkInfo.SourceObjectGuid);
                                                }

                                                using (var chartObject = chart.ChartObject)
                                                {
                                                    if (chartObject != null)
                                                    {
                                                        // lets assign a linking guid to chart if it doesn't have
                                                        if (!LinkingMetadataHelper.HasLinkingMetadata(chart))
                                                        {
                                                            var chartGuid = Guid.NewGuid();
                                                            LinkingMetadataHelper.SetAttachedChartGuid(chart, chartGuid);
                                                        }

                                                        // lets assign guid to the linking object from old versions
                                                        if (ld.LinkInfo.SourceObjectGuid.Equals(System.Guid.Empty))
                                                        {
                                                            ld.LinkInfo.SourceObjectGuid = LinkingMetadataHelper.GetAttachedChartGuid(chart);
                                                            ld.UpdateLinkInfo();
                                                        }

                                                        // lets draw a border around linked object to indicate to the user where linked chart is positionedv
                                                        using (var topLeftCell = chartObject.TopLeftCell)
                                                        using (var bottomRightCell = chartObject.BottomRightCell)
                                                        {
                                                            // The top-left and then the bottom-right cell of the
                                                            // chart's placement are selected through
                                                            // Algorithm.Retry, with ExTypeToRetry deciding which
                                                            // failures are retried.
                                                            Utilities.Algorithm.Retry(() => { topLeftCell.SelectWithoutGoTo(); }, ExTypeToRetry, 10, 100, 5);
                                                            Utilities.Algorithm.Retry(() => { bottomRightCell.SelectWithoutGoTo(); }, ExTypeToRetry, 10, 100, 5);
                                                        }

                                                        chartObject.Activate();
                                                    }
                                                }

                                                // selecting the chart potentially can ensure the chart is also on top, but we cannot ensure that.
                                                using (var chartArea = (FENDALIO.ExcelWrappers.ChartArea)chart.ChartArea)
                                                {
                                                    // select it only if it is associated with chart object
                                                    chartArea.Select();
                                                }
                                            }
                                            finally
                                            {
                                                // The chart wrapper is disposed whether or not any
                                                // lookup or selection above failed.
                                                chart?.Dispose();
                                            }
                                        }
                                        catch (COMException ex)
                                        {
                                            // These COM error codes with a non-empty message are
                                            // reported as a hidden worksheet; all other COM errors
                                            // propagate.
                                            if (ex.ErrorCode == -2147023170
                                                || ex.ErrorCode == -2147417851
                                                || ex.ErrorCode == -2146827284)
                                            {
                                                if (!string.IsNullOrEmpty(ex.Message))
                                                {
                                                    throw new WorksheetHiddenException();
                                                }
                                            }

                                            throw;
                                        }
                                    }
                                }
                                break;
                            default:
                                // A plain Exception is not handled by any of the catch blocks
                                // below, so it reaches the caller after the finally block runs.
                                throw new Exception(string.Format(ResourceStrings.LinkingSourceTypeNotRecognized, ld.LinkInfo.SourceType, ld.GetType().Name));
                        }
                        // Reached only when the selection above completed without an exception.
                        ExcelUtils.ActivateApp(excel);
                    }
                }

                // Usage is counted only after navigation finished without an exception or early
                // return, and not when the token reports it has already been tracked.
                if (usageTrackingToken != null && !usageTrackingToken.HasBeenTracked)
                {
                    usageTrackingToken.IncrementOperations();
                }
            }
            catch (WorksheetHiddenException ex)
            {
                ToastNotificationManager.Instance.Show(ex.Message, ToastNotificationType.Error);
            }
            catch (ExcelDialogOpenException ex)
            {
                ToastNotificationManager.Instance.Show(ex.Message, ToastNotificationType.Error);
            }
            catch (FileNotFoundException ex)
            {
                // This HResult gets the localized cannot-find message with the resolved path;
                // other file-not-found errors show their own message.
                if (ex.HResult == -2147024894)
                {
                    var rs = string.Format(ResourceStrings.Excel_SourceFile_CannotFound, effectiveFullFilename);
                    ToastNotificationManager.Instance.Show(rs, ToastNotificationType.Error);
                }
                else
                {
                    ToastNotificationManager.Instance.Show(ex.Message, ToastNotificationType.Error);
                }
            }
            catch (WorksheetNotSelectableException ex)
            {
                ToastNotificationManager.Instance.Show(ex.Message, ToastNotificationType.Error);
            }
            catch (WorkbookWithSameNameAlreadyOpenException ex)
            {
                // The message is shortened to its first two lines before it is displayed.
                var toastMsg = FormatWorkbookWithSameNameErrorMessage(ex);

                ToastNotificationManager.Instance.Show(toastMsg, ToastNotificationType.Error);
            }
            catch (Workbooks.WorkbookPasswordProtectedException)
            {
                ToastNotificationManager.Instance.Show(ResourceStrings.Excel_GoToSource_PasswordProtected, ToastNotificationType.Error);
            }
            catch (COMException ex)
            {
                // A COM error whose message says the file cannot be accessed is shown as the
                // cannot-find message. Every COM exception that reaches this block is logged.
                if (ex.ErrorCode == -2146827284 && !string.IsNullOrEmpty(ex.Message) && ex.Message.Contains("cannot access the file "))
                {
                    var rs = string.Format(ResourceStrings.Excel_SourceFile_CannotFound, effectiveFullFilename);
                    ToastNotificationManager.Instance.Show(rs, ToastNotificationType.Error);
                }
                else
                {
                    ToastNotificationManager.Instance.Show(ex.Message, ToastNotificationType.Error);
                }

                Logger.Default.Error(ex);
            }
            finally
            {
                // Runs on every exit, including the early return after a failed validation, so the
                // destination is invalidated after each navigation attempt.
                ld.Invalidate();
            }
        }

        private static string FormatWorkbookWithSameNameErrorMessage(WorkbookWithSameNameAlreadyOpenException ex)
        {
            var toastMsg = ex.Message;

            // Only the first two lines are kept, joined by a blank line. Example: A: then B then C
            // on separate lines becomes A:, a blank line, then B. A message without a newline is
            // returned unchanged.
            var strArr = ex.Message.Split('\n');
            if (strArr.Length > 1)
            {
                // we want to avoid second {\n} character after {\n} that is already displayed after ':'
                toastMsg = strArr[0] + "\n\n" + strArr[1];
            }

            return toastMsg;

        }


    }
}
