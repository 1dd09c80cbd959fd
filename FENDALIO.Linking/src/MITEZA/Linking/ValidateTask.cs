/*
 * Validates link destinations by sorting them into invokers, running each one with the background
 * Excel automator active, and counting results on a progress dialogue. The result is true only
 * when every reported result succeeds. The open Excel application cache is built first; in finally
 * the cache is released and the dialogue stopped, even when an invoker throws. One overload owns
 * and disposes its AutomationContextManager and reports per-invoker timings to usage tracking; the
 * other uses the caller's manager and records nothing.
 */
using System;
using System.Collections.Generic;
using System.Diagnostics;
using System.Linq;

using FENDALIO.Automation;
using FENDALIO.Interfaces;
using FENDALIO.Linking;
using FENDALIO.Linking.Api;
using FENDALIO.Linking.Interfaces;
using MITEZA.Localization;
using FENDALIO.Notification.ProgressDialogue;
using FENDALIO.Notification.ToastNotification;
using FENDALIO.OfficeAutomation;
using FENDALIO.UsageTracking;
using FENDALIO.Settings;
using MITEZA.Automators;
using MITEZA.OfficeAutomation;
using FENDALIO.Logging;
using Newtonsoft.Json;

namespace MITEZA.Linking
{
	public static class ValidateTask
	{
        public static bool ValidateLinks(List<ILinkDestination> links, UsageTrackingToken usageTrackingToken = null)
        {
            bool allValid = true;

            try
            {
                OpenExcelApplicationCache.Instance.BuildCache();

                ProgressDialogueManager.Instance.SetTotalLinksAndStart(links.Count, true);
                ProgressDialogueManager.Instance.SetStatus(ResourceStrings.ProgressBarStatusLinksAcquired);
                using (var acm = new AutomationContextManager())
                {
                    ProgressDialogueManager.Instance.SetStatus(ResourceStrings.ValidatingLinksStatus);
                    acm.SetActiveFor(typeof(BackGroundExcelComAutomator));
                    var linkActionInvokers = ValidateSorter.Instance.Sort(links);

                    var sourceFileNameRanges = new List<SourceFileNameRangesDto>();

                    foreach (var linkActionInvoker in linkActionInvokers)
                    {
                        var watch = Stopwatch.StartNew();
                        var nameRangeCount = 0;
                        // Set again before each invoker so that every invoker starts with the
                        // background automator active.
                        acm.SetActiveFor(typeof(BackGroundExcelComAutomator));
                        // The callback can run once per result: a failure clears allValid without
                        // stopping the loop, and nameRangeCount keeps the WorkbookNameRangeCount
                        // of the last result.
                        linkActionInvoker.Execute(validationResult =>
                        {
                            if (!validationResult.IsSuccess)
                            {
                                allValid = false;
                            }

                            nameRangeCount = validationResult.Link.LinkInfo.WorkbookNameRangeCount;
                            ProgressDialogueManager.Instance.IncrementLink();
                        });
                        watch?.Stop();
                        // Adds one entry per invoker; the elapsed milliseconds are cast from long
                        // to int.
                        sourceFileNameRanges.Add(new SourceFileNameRangesDto()
                        {
                            DurationInMs = (int)watch.ElapsedMilliseconds,
                            NameRangeCount = nameRangeCount,
                        });
                    }

                    // Report source file details to usage tracking
                    if (usageTrackingToken != null)
                    {
                        // Entries are keyed by one-based position, so three invokers give
                        // SourceFileCount 3 and the keys SourceFile1 to SourceFile3.
                        var sourceDetails = new SourceDetails()
                        {
                            SourceFileCount = sourceFileNameRanges.Count,
                            SourceFiles = sourceFileNameRanges.Select((s, idx) => new { Key = "SourceFile" + (idx + 1).ToString(), Value = s }).ToDictionary(s => s.Key, s => (IKibanaDto)s.Value)
                        };
                        
                        // NumberOfUpdatedLinks holds the number of invokers, not links.Count.
                        usageTrackingToken.AdditionalMetrics.Add("NumberOfUpdatedLinks", sourceFileNameRanges.Count.ToString());
                        usageTrackingToken.AdditionalMetrics.Add("SourceDetails", JsonConvert.SerializeObject(sourceDetails, Formatting.Indented));
                    }

                    return allValid;
                }
            }
            finally
            {
                OpenExcelApplicationCache.Instance.ReleaseCache();
                ProgressDialogueManager.Instance.Stop();
            }
        }

        /// <summary>
        /// Follows the same flow as the overload above, but the caller owns acm and disposes of it,
        /// and no timings or usage metrics are gathered.
        /// </summary>
        public static bool ValidateLinks(List<ILinkDestination> links, AutomationContextManager acm)
		{
			bool allValid = true;

			try
			{
				OpenExcelApplicationCache.Instance.BuildCache();

				ProgressDialogueManager.Instance.SetTotalLinksAndStart(links.Count, true);
				ProgressDialogueManager.Instance.SetStatus(ResourceStrings.ProgressBarStatusLinksAcquired);

				ProgressDialogueManager.Instance.SetStatus(ResourceStrings.ValidatingLinksStatus);
				acm.SetActiveFor(typeof(BackGroundExcelComAutomator));
				var linkActionInvokers = ValidateSorter.Instance.Sort(links);

				foreach (var linkActionInvoker in linkActionInvokers)
				{
					acm.SetActiveFor(typeof(BackGroundExcelComAutomator));
					linkActionInvoker.Execute(validationResult =>
					{
						if (!validationResult.IsSuccess)
						{
							allValid = false;
						}

						ProgressDialogueManager.Instance.IncrementLink();
					});
				}

				return allValid;
			}
			finally
			{
				OpenExcelApplicationCache.Instance.ReleaseCache();
				ProgressDialogueManager.Instance.Stop();
			}
		}       
    }
}
