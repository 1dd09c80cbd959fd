/*
 * Updates a list of link destinations in one pass. It can first validate them, repairing broken
 * Excel links and validating again. It then removes highlighting and runs sorted update invokers
 * through a background Excel automator, and finally restores highlighting. Progress goes through
 * the shared progress dialogue, and usage tracking records success, failures and the number of
 * updated links on the UsageTrackingToken property. Static fields collect per-source-file timings
 * and details during each Update, and GetSourceDetails turns the last run's details into JSON.
 * Clipboard notification is switched off during the run, and a finally block re-enables it along
 * with event handling.
 */
using System;
using System.Collections.Generic;
using System.Diagnostics;
using System.IO;
using System.Linq;
using System.Windows.Forms;
using FENDALIO.WindowsHelper;
using FENDALIO.Linking.Api;
using FENDALIO.Utilities;
using FENDALIO.Exceptions;
using FENDALIO.Interfaces;
using FENDALIO.Linking;
using FENDALIO.Linking.Interfaces;
using FENDALIO.Linking.NamedRange;
using FENDALIO.Linking.Validators;
using FENDALIO.Logging;
using FENDALIO.Notification;
using FENDALIO.Notification.ProgressDialogue;
using FENDALIO.OfficeAutomation;
using FENDALIO.Settings;
using FENDALIO.SystemConfiguration;
using FENDALIO.UsageTracking;
using MITEZA.Automators;
using Newtonsoft.Json;
using MITEZA.Localization;
using System.Text;

namespace FENDALIO.ExcelLinking
{
	public static class UpdateTask
	{
		/// <summary>
		/// Per-source-file statistics, rebuilt by each Update call and read later by
		/// GetSourceDetails.
		/// </summary>
		private static List<SourceFileDetails> _sourceFileDetailsList;
		private static double _timeTaken;
		/// <summary>
		/// Link count of the invoker being processed; it is set just before SetSourceFileDetails
		/// reads it.
		/// </summary>
		private static int _numberOfLinks;

		/// <summary>
		/// Accumulated milliseconds per source file path, summed over unhighlighting, validation,
		/// repair, updating and rehighlighting.
		/// </summary>
		private static Dictionary<string, double> updatePerformancePerFile;
		/// <summary>
		/// Updates the specified ilink destinations.
		/// </summary>
		/// <param name="linksToUpdate">List of ILinkDestinations. Can contain relationships from multiple files. Will execute validation on all files that need to be opened</param>
		/// <param name="validateLinks">If false, skips validation. Flag effectively needs to be false only for active document target link updates when no links need to be updated</param>
		/// <param name="acm"> The automation context manager which is used to control automation type and settings</param>
		public static void Update(List<ILinkDestination> linksToUpdate, bool validateLinks, AutomationContextManager acm = null)
		{
			// The static statistics are reset on every call, so GetSourceDetails reports only the
			// most recent update.
			_sourceFileDetailsList = new List<SourceFileDetails>();
			updatePerformancePerFile = new Dictionary<string, double>();
			List<ILinkDestination> highlightedLinkDestinations = new List<ILinkDestination>();

			ProgressDialogueManager.Instance.SetTotalLinksAndStart(linksToUpdate.Count,false);
			ProgressDialogueManager.Instance.SetStatus(ResourceStrings.AquiringLinksStatus, "", "");
			TraceLogger.Instance.Get(TraceCategory.ExcelLinking).TraceEvent(TraceEventType.Information, EventIdentifier.UpdateTaskEnteredInUpdate, "MITEZA.ExcelLinking.UpdateTask -  Enter");

		//	This call is to disable the clipboard notifier while updating the ppt shape object with the new yellow image
		//	This way we will not show the Clipboardnotifier  when the yellow image is put on the clipboard
			ClipboardNotifier.Disable();
			// Lets pending UI messages, such as those from the progress dialogue just started, be
			// processed before the long-running work begins.
			Application.DoEvents();
			
			AutomationContextManager automationContextManager = null;
			try
			{
				bool allLinksAreValid = true;
				List<string> unsupportedLinksList = new List<string>();

				// A manager supplied by the caller is used as is and is not disposed here; a
				// manager created here is disposed in the finally block.
				if (acm != null)
				{
					automationContextManager = acm;
				}
				else
				{
					automationContextManager = new AutomationContextManager();
				}

				// When validation is skipped, allLinksAreValid stays true and unsupportedLinksList
				// stays empty.
				if (validateLinks)
				{
					allLinksAreValid = FixBrokenLinksAndValidateAllLinks(automationContextManager, linksToUpdate, unsupportedLinksList);
				}

				if (allLinksAreValid)
				{
					// Highlighting is removed before updating and restored in the finally block
					// for exactly these destinations.
					highlightedLinkDestinations = UnhighlightLinks(linksToUpdate);
					RunUpdateOnAllInvokers(UpdateSorter.Instance.Sort(linksToUpdate), automationContextManager, allLinksAreValid);

					ProgressDialogueManager.Instance.SetStatus(ResourceStrings.ProgressDialogue_UpdatingCompletedMessage, "", "");

					if ((unsupportedLinksList != null) && (unsupportedLinksList.Count > 0))
					{
						// Unsupported links do not stop the update; the user sees one message
						// listing them after the other links are updated.
						StringBuilder unsupportedLinksMessageStringBuilder = new StringBuilder(ResourceStrings.General_Linking_UpdateSkippedUnsupportedLinks);
						unsupportedLinksMessageStringBuilder.AppendLine();
						unsupportedLinksMessageStringBuilder.AppendLine();
						unsupportedLinksList.ForEach(l => unsupportedLinksMessageStringBuilder.AppendLine(l));
						OfficeMessageBox.Instance.Show(unsupportedLinksMessageStringBuilder.ToString());
					}

					// Example: 10 links with 2 unsupported entries report 8 operations against the
					// UsageTrackingToken the caller set.
					int numberOfLinksUpdated = linksToUpdate.Count - unsupportedLinksList.Count;
					FENDALIO.UsageTracking.UsageTracking.SetNumberOfOperations(UsageTrackingToken, numberOfLinksUpdated);
					FENDALIO.UsageTracking.UsageTracking.TrackSuccess(UsageTrackingToken);
				}
				else
				{
					// When validation fails, no link is updated; the thrown exception gathers the
					// reason for each failing link.
					throw BuildAggregateLinkingUpdateException(linksToUpdate);
				}
			}
			finally
			{
				// This cleanup runs on success and on failure, restoring the progress dialogue,
				// clipboard notifier and event handling.
				ProgressDialogueManager.Instance.Stop();

				TraceLogger.Instance.Get(TraceCategory.OfficeCore).TraceEvent(TraceEventType.Verbose, EventIdentifier.CloseOfficeDocumentServiceTimingCheck, new ClipboardState().ToString("Updater::Update() - ClipboardHelper.Clear()"));
				// The clipboard is cleared while the notifier is still disabled.
				MITEZA.WindowsHelper.ClipboardWrapper.Clear();
		//	This call is to enable the clipboard notifier after updating the ppt shape object
		//	This ensures that the clipboardnotifier is called  when the data is added to the clipboard
				ClipboardNotifier.Enable();
				GlobalSettings.Instance.EnableEventHandling();

				TraceLogger.Instance.Get(TraceCategory.ExcelLinking).TraceEvent(TraceEventType.Information, EventIdentifier.UpdateTaskExitInUpdate, "MITEZA.ExcelLinking.UpdateTask - Exit");
				NamedRangeCache.Instance.Flush();


				// Only a single-link update navigates to its destination.
				if (linksToUpdate.Count == 1)
				{
					linksToUpdate.Last().GoToDestination();
				}

				HighlightLinks(highlightedLinkDestinations);
				// Copies each recorded file's accumulated milliseconds into DurationInMs, dropping
				// the fraction; for example, 152.7 becomes 152.
				foreach (var data in _sourceFileDetailsList)
				{
					data.DurationInMs = (int)updatePerformancePerFile[data.FullFileName];
				}
				// The manager is disposed only if it was created in this method.
				if (acm == null && automationContextManager != null)
					automationContextManager.Dispose();
			}
		}

		public static UsageTrackingToken UsageTrackingToken { get; set; }

		/// <summary>
		/// Serializes the statistics from the last Update into indented JSON, keyed SourceFile1,
		/// SourceFile2 and so on. Any exception, including the one raised when Update has never run
		/// and the list does not exist, is logged and yields an empty string.
		/// </summary>
		public static string GetSourceDetails()
		{
			string sourceDetails = string.Empty;
			try
			{
				SourceDetails json = new SourceDetails
				{
					SourceFileCount = _sourceFileDetailsList.Count,
					SourceFiles = new Dictionary<string, IKibanaDto>()
				};
				for (int i = 0; i < _sourceFileDetailsList.Count; i++)
				{
					var value = new SourceFileDetailsDto
					{
						Size = _sourceFileDetailsList[i].Size,
						Type = _sourceFileDetailsList[i].Type,
						Status = _sourceFileDetailsList[i].Status,
						DurationInMs = _sourceFileDetailsList[i].DurationInMs,
						NumberOfLinks = _sourceFileDetailsList[i].NumberOfLinks,
						NameRangeCount = _sourceFileDetailsList[i].NameRangeCount
					};
					json.SourceFiles.Add("SourceFile" + (i + 1).ToString(), value);
				}
				sourceDetails = JsonConvert.SerializeObject(json, Newtonsoft.Json.Formatting.Indented);
			}
			catch (Exception ex)
			{
				Logger.Default.Error(ex);
			}
			return sourceDetails;
		}
		/// <summary>
		///  Overload method, primarily used by Scenarios links when they update dependents, without the UI, only if all the links are valid
		///  Will dirty hasScenario if that flag is passed in
		/// </summary>
		/// <param name="linksToUpdate"></param>
		/// <param name="hasSourceChanged"></param>
		/// <returns></returns>
		public static bool ValidateAndUpdateIfAllValid(List<ILinkDestination> linksToUpdate, bool hasSourceChanged)
		{
			bool allLinksAreValid = false;
			// This manager is passed to Update, which leaves its disposal to this using block.
			using (AutomationContextManager automationContextManager = new AutomationContextManager())
			{
				allLinksAreValid = MITEZA.Linking.ValidateTask.ValidateLinks(linksToUpdate, automationContextManager);

				if (allLinksAreValid)
				{
					// Each link's scenario state is cleared before updating when the source has
					// changed.
					if (hasSourceChanged)
					{
						foreach (ILinkDestination linkDestination in linksToUpdate)
						{
							linkDestination.LinkInfo.ClearScenario();
						}
					}
					// Validation already ran above, so Update is told to skip it.
					Update(linksToUpdate, false, automationContextManager);
				}
			}


			return allLinksAreValid;
		}

		/// <summary>
		/// Records one source file's type, size and open state. Cloud paths keep the size Unknown.
		/// Other paths are classed Network if the expanded path is a UNC path and Local otherwise,
		/// and are sized in whole kilobytes; for example, 2560 bytes gives 2.5, truncated to 2 KB.
		/// Errors, such as an unreadable file, are logged and the entry is skipped.
		/// </summary>
		private static void SetSourceFileDetails(string fileName, bool isFileOpen, int nameRangeCount)
		{
			try
			{
				string fileSize = "Unknown";
				bool isCloudPath = MITEZA.Utilities.CloudFileHelper.IsCloudPath(fileName);
				string fileType = "Local";
				string fileStatus = isFileOpen ? "Open" : "Closed";
				if (!isCloudPath)
				{
					//This is hack, ExpandMappedSharePath will return same fileName if it is local path.
					fileType = new Uri(UncPathHelper.ExpandMappedSharePath(fileName), UriKind.RelativeOrAbsolute).IsUnc ? "Network" : fileType;
					fileSize = Math.Truncate((new System.IO.FileInfo(fileName).Length) / 1024.0).ToString() + " KB";
				}
				else
				{
					fileType = isCloudPath ? "Cloud" : fileType;
				}
				var sourceDetails = new SourceFileDetails
				{
					Type = fileType,
					Size = fileSize,
					Status = fileStatus,
					NumberOfLinks = _numberOfLinks,
					FullFileName = fileName,
					NameRangeCount = nameRangeCount
				};
				_sourceFileDetailsList.Add(sourceDetails);
			}
			catch (Exception ex)
			{
				Logger.Default.Error(ex);
			}
		}

		/// <summary>
		/// Sums time per file: 12.5 ms and then 7.5 ms for the same path gives 20 ms.
		/// </summary>
		private static void AppendUpdateSegmentPerformancePerFile(string fileName, double performance)
		{
			if (!updatePerformancePerFile.ContainsKey(fileName))
				updatePerformancePerFile.Add(fileName, performance);
			else
				updatePerformancePerFile[fileName] = updatePerformancePerFile[fileName] + performance;
		}
		#region Private Methods

		/// <summary>
		/// This method unhighlights links one file at a time, and returns a list of LinkDestinations
		/// </summary>
		/// <param name="linksToUpdate"></param>
		/// <returns></returns>
		private static List<ILinkDestination> UnhighlightLinks(List<ILinkDestination> linksToUpdate)
		{
			// Only destinations whose unhighlighting returned true are collected, so
			// HighlightLinks later rehighlights just those.
			var highlightedLinks = new List<ILinkDestination>();
			// Note: We need to un-highlight the cells before updating the EMF or image file format. Some things don't work well when we are formatting cells (such as getting the file size).
			foreach (var currentDestination in linksToUpdate)
			{
				Stopwatch sw = new Stopwatch();
				sw.Start();
				if (currentDestination.UnHighlightLinkDestination())
				{
					highlightedLinks.Add(currentDestination);
				}
				sw.Stop();
				AppendUpdateSegmentPerformancePerFile(currentDestination.LinkInfo.FullFileName, sw.Elapsed.TotalMilliseconds);
			}

			return highlightedLinks;
		}

		private static void HighlightLinks(List<ILinkDestination> linksToHighlight)
		{
			foreach (var currentDestination in linksToHighlight)
			{
				Stopwatch sw = new Stopwatch();
				sw.Start();
				currentDestination.HighlightLinkDestination();
				sw.Stop();
				AppendUpdateSegmentPerformancePerFile(currentDestination.LinkInfo.FullFileName, sw.Elapsed.TotalMilliseconds);
			}
		}
		/// <summary>
		/// Runs each sorted invoker with the background Excel automator active. The callback fires
		/// once per updated link and advances the progress dialogue. It also keeps the file name
		/// and named range count of the last link it reports, and these feed SetSourceFileDetails
		/// together with the open or closed status found during validation.
		/// </summary>
		private static void RunUpdateOnAllInvokers(List<IUpdateInvoker> sortedUpdateInvokers, AutomationContextManager automationContextManager, bool allLinksAreValid)
		{
			var validateSorter = ValidateSorter.Instance;

			foreach (IUpdateInvoker updateInvoker in sortedUpdateInvokers)
			{
				var nameRangeCount = 0;
				string fileName = null;
				Stopwatch sw = new Stopwatch();
				sw.Start();
				automationContextManager.SetActiveFor(typeof(BackGroundExcelComAutomator));
				updateInvoker.Execute(
					new Action<UpdateLinkActionResult>(linkUpdateResult =>
					{
						nameRangeCount = linkUpdateResult.Link.LinkInfo.WorkbookNameRangeCount;
						fileName = linkUpdateResult.Link.LinkInfo.FullFileName;
						ProgressDialogueManager.Instance.SetStatus(ResourceStrings.UpdatingStatus, "", "");
						if (!linkUpdateResult.IsSuccess)
						{
							allLinksAreValid = false;
							FENDALIO.UsageTracking.UsageTracking.TrackFailure(UsageTrackingToken);
						}
						ProgressDialogueManager.Instance.IncrementLink();
						Application.DoEvents();
					}));
				sw.Stop();
				AppendUpdateSegmentPerformancePerFile(SameSourceComUpdateInvoker.FileName, sw.Elapsed.TotalMilliseconds);
				bool isFileOpen;
				// A file missing from the status map leaves isFileOpen false, so it is recorded as
				// Closed.
				validateSorter.FilesWithOpenOrClosedStatus.TryGetValue(fileName, out isFileOpen);
				_numberOfLinks = updateInvoker.Links.Count;
				SetSourceFileDetails(fileName, isFileOpen, nameRangeCount);
			}
			// The status map is cleared after the last invoker, so the next run starts empty.
			validateSorter.FilesWithOpenOrClosedStatus.Clear();
		}

		/// <summary>
		/// Succeeded and false-positive missing links add nothing. Known failure kinds map to
		/// specific exceptions, and any other result maps to a generic single-link exception naming
		/// the link.
		/// </summary>
		private static LinkingUpdateException BuildAggregateLinkingUpdateException(List<ILinkDestination> linksToUpdate)
		{
			// UPDATE DISMAL FAILURE: Validation (so that exception message can include all invalid links)

			var aggregateExceptions = new LinkingUpdateException();
			foreach (var currentDestination in linksToUpdate)
			{
				switch (currentDestination.ValidationResult)
				{
					case ValidationResult.Succeeded:
					case ValidationResult.LinkMissingFalsePositive:
						break;
					case ValidationResult.SourceFileNotFound:
						aggregateExceptions.AddException(new SourceFileNotFoundException(currentDestination.LinkInfo.FileName, currentDestination.LinkInfo.Path));
						break;
					case ValidationResult.WorkbookPasswordProtected:
						aggregateExceptions.AddException(new WorkbookPasswordProtectedException());
						break;
					case ValidationResult.FailedProtectedView:
						aggregateExceptions.AddException(new SourceSheetProtectedException(currentDestination.DisplayName, currentDestination.LinkInfo.Sheet, Path.Combine(currentDestination.LinkInfo.Path, currentDestination.LinkInfo.FileName)));
						break;
					case ValidationResult.SourceFileinSharedMode:
						aggregateExceptions.AddException(new SourceFileInSharedMode());
						break;
					default:
						aggregateExceptions.AddException(new SingleLinkUpdateException(currentDestination.DisplayName));
						break;
				}
			}

			return aggregateExceptions;
		}
		/// <summary>
		/// One of the output params of this function - unsupportedLinksList
		/// </summary>
		/// <param name="automationContextManager"></param>
		/// <param name="linksToUpdate"></param>
		/// <param name="unsupportedLinksList"></param>
		/// <returns></returns>
		private static bool FixBrokenLinksAndValidateAllLinks(AutomationContextManager automationContextManager, List<ILinkDestination> linksToUpdate, List<string> unsupportedLinksList)
		{
			// Validates once. If validation fails and some Excel links were found broken, it
			// repairs them, adds the repair timings per file and validates every link again. The
			// progress link counter is reset afterwards so the update pass counts from zero.
			List<ILinkDestination> brokenLinks = null;

			ProgressDialogueManager.Instance.SetStatus(ResourceStrings.ValidatingLinksStatus, "", "");
			
			bool allLinksAreValid = AreAllLinksValid(linksToUpdate, automationContextManager, ref unsupportedLinksList, out brokenLinks);
			
			// A failure with no broken links, such as a missing source file, is not retried.
			if (allLinksAreValid == false && brokenLinks.Count > 0)
			{
				// Fix the broken links and Revalidate. Special case: Functions don't exist until we are in Excel
				Dictionary<string, double> performanceStats = LinkingUtils.RepairBrokenLinks(brokenLinks);
				foreach (var data in performanceStats)
				{
					AppendUpdateSegmentPerformancePerFile(data.Key, data.Value);
				}

				// Revalidate after fixing the functions. There should only be a problem with the validation checks related to numbers.
				unsupportedLinksList = new List<string>();

				allLinksAreValid = AreAllLinksValid(linksToUpdate, automationContextManager, ref unsupportedLinksList, out brokenLinks);
			}

			ProgressDialogueManager.Instance.ResetCurrentLink();
			return allLinksAreValid;
		}

		private static bool AreAllLinksValid(List<ILinkDestination> linksToUpdate, AutomationContextManager automationContextManager, ref List<string> unsupportedLinksMessageList, out List<ILinkDestination> brokenLinks)
		{
			if (TraceLogger.Instance.ShouldTrace(TraceEventType.Information))
			{
				TraceLogger.Instance.Get(TraceCategory.ExcelLinking).TraceEvent(TraceEventType.Information, EventIdentifier.UpdateTaskEnteredInAreAllLinksValid, "MITEZA.ExcelLinking.UpdateTask::AreAllLinksValid() - Enter");
			}
			// Results are gathered in local lists first; unsupported messages are then appended to
			// the caller's list, and broken links are handed back through the out parameter.
			var localUnsupportedLinksMessageList = new List<string>();

			automationContextManager.SetActiveFor(typeof(BackGroundExcelComAutomator));

			var sortedValidationInvokers = ValidateSorter.Instance.Sort(linksToUpdate);
			var localBrokenLinks = new List<ILinkDestination>();
            
			var allLinksAreValid = RunValidateOnAllInvokersAndReturnValidity(sortedValidationInvokers, automationContextManager, localUnsupportedLinksMessageList, localBrokenLinks);
            
			unsupportedLinksMessageList.AddRange(localUnsupportedLinksMessageList);

			brokenLinks = localBrokenLinks;

			TraceLogger.Instance.Get(TraceCategory.ExcelLinking).TraceEvent(TraceEventType.Information, EventIdentifier.UpdateTaskExitInAreAllLinksValid, "MITEZA.ExcelLinking.UpdateTask::AreAllLinksValid() - Exit ");
			return allLinksAreValid;
		}

		private static bool RunValidateOnAllInvokersAndReturnValidity(List<IValidateInvoker> sortedValidationInvokers, AutomationContextManager automationContextManager, List<string> localUnsupportedLinksMessageList, List<ILinkDestination> localBrokenLinks)
		{
			// A failed result marks the whole run invalid, but validation continues, so every link
			// gets a result and a progress tick.
			var isAllValid = true;
			foreach (IValidateInvoker validationInvoker in sortedValidationInvokers)
			{
				Stopwatch performance = new Stopwatch();
				performance.Start();
				
				automationContextManager.SetActiveFor(typeof(BackGroundExcelComAutomator));
				
				validationInvoker.Execute(
					new Action<ValidateLinkActionResult>(validationResult =>
					{
						if (!validationResult.IsSuccess)
						{
							isAllValid = false;
						}

						if (validationResult.ValidationResult == ValidationResult.UnsupportedLinks)
						{
							// Each unsupported link becomes a line such as "  - location : name"
							// for the message Update shows after updating.
							localUnsupportedLinksMessageList.Add("  - " + validationResult.Link.DisplayLocation + " : " + validationResult.Link.DisplayName);
						}

						if (validationResult.Link.LinkInfo.SourceType == SourceType.Excel)
						{
							// Only Excel-sourced links that are truly missing count as broken and
							// are sent for repair.
							if (validationResult.ValidationResult == ValidationResult.LinkMissingTruePositiveDueToExcelBug || validationResult.ValidationResult == ValidationResult.LinkMissingTruePositive)
							{
								localBrokenLinks.Add(validationResult.Link);
							}
						}
						ProgressDialogueManager.Instance.IncrementLink();
						performance.Stop();
						AppendUpdateSegmentPerformancePerFile(validationResult.Link.LinkInfo.FullFileName, performance.Elapsed.TotalMilliseconds);
						// Restarting the stopwatch after each result makes every timing the gap
						// since the previous result, or since the invoker began for the first one,
						// and that time is charged to the file of the link just reported.
						performance.Restart();
					}));
			}
			return isAllValid;
		}
		#endregion Private Methods
	}
}
