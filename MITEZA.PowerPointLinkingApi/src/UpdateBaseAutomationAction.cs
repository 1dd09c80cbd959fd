/*
 * Runs the shared update of linked objects for the PowerPoint update actions, which fill
 * ListOfLinkDestinations before calling AutomationTask here. The run may stop at a cloud linking
 * discovery dialog, and it commits pending inline text link changes first. If newer source
 * versions are found it opens the change-source dialog; otherwise it updates the links, restores
 * their stacking order and tells the link manager to refresh. A failure with invalid links shows
 * validation results instead of the generic error handling. CleanUp disposes the destinations.
 */
using FENDALIO.ComWrappers;
using FENDALIO.Exceptions;
using FENDALIO.ExcelLinking;
using FENDALIO.Interfaces;
using FENDALIO.Linking.Api;
using FENDALIO.Linking.Interfaces;
using FENDALIO.Notification.ProgressDialogue;
using FENDALIO.PowerPointLinking;
using FENDALIO.PowerPointWrappers;
using FENDALIO.Utilities;
using MITEZA.ExcelLinking.Api;
using MITEZA.Linking;
using MITEZA.LinkingUi;
using MITEZA.Localization;
using MITEZA.OfficeUi.Core;
using MITEZA.PowerPointAutomation;
using MITEZA.PowerPointLinking;
using MITEZA.PubSub;
using MITEZA.UiOfficeComBridge;
using System.Collections.Generic;
using System.Windows.Forms;

namespace MITEZA.PowerPointLinkingApi
{
	public class UpdateBaseAutomationAction : PowerPointAutomationAction
	{
		/// <summary>
		/// Each subclass fills this before calling the base AutomationTask. It is read by the cloud
		/// check, the version check, the update and the validation, and its items are disposed in
		/// CleanUp.
		/// </summary>
		protected List<ILinkDestination> ListOfLinkDestinations = null;
		protected List<ILinkDestination> UnHighlightedLinkDestinations = new List<ILinkDestination>();

		public UpdateBaseAutomationAction(string commandName, string category, ApplicationWrapper app)
			: base(app, commandName, category, OfficeReadinessTestScope.WhenActivePresentation, true, true)
		{
		}

		protected override void AutomationTask()
		{
			if (CloudLinkingCheckShouldContinueExecute())
			{
				// The presentation wrapper is disposed only after the update, the ordering restore
				// and the refresh message have all finished.
				using (PresentationWrapper activePres = Application.ActivePresentation)
				{
					CachedInlineTextLinkChanges.Instance.FinalizeAndCommit(activePres);

					ProgressDialogueManager.Instance.RefreshAppHandle(Application.Handle);

					if (CheckForNewVersions(activePres))
					{
						ShowNewVersionDetectionPrompt();
					}
					else
					{
						List<BasePowerPointLinkDestination> orderingOfLinks = null;

						try
						{
							// The order is captured before the update so the finally block can
							// restore it even when Update throws.
							orderingOfLinks = GetAllZOrder(ListOfLinkDestinations);

							UpdateTask.Update(this.ListOfLinkDestinations, true, null);
						}
						finally
						{
							RestoreOrderingOfLinks(orderingOfLinks);

							MessageLimToRefreshDataIfOpen();
						}
					}
				}
			}
		}

		/// <summary>
		/// Keeps only PowerPoint destinations and drops any other ILinkDestination type, so those
		/// links take no part in the ordering restore. The kept links are sorted with
		/// ZOrderComparator.
		/// </summary>
		private List<BasePowerPointLinkDestination> GetAllZOrder(List<ILinkDestination> listOfLinkDestinations)
		{
			List<BasePowerPointLinkDestination> orderingOfLinks = new List<BasePowerPointLinkDestination>();
			foreach (ILinkDestination linkItem in listOfLinkDestinations)
			{
				BasePowerPointLinkDestination pptLink = linkItem as BasePowerPointLinkDestination;
				if (pptLink != null)
				{
					orderingOfLinks.Add(pptLink);
				}
			}

			orderingOfLinks.Sort(new ZOrderComparator());

			return orderingOfLinks;
		}

		/// <summary>
		/// Each link is brought to the top in list order, so each one lands above the previous. For
		/// example, the list A, B, C first puts A on top, then B above A, then C above B, leaving C
		/// topmost.
		/// </summary>
		private void RestoreOrderingOfLinks(List<BasePowerPointLinkDestination> originalZOrders)
		{
			foreach (BasePowerPointLinkDestination pptLink in originalZOrders)
			{
				pptLink.PutThisLinkOnTop();
			}
		}

		/// <summary>
		/// The cloud linking cache is cleared before the base post-run steps.
		/// </summary>
		protected override void PostAutomationTasks()
		{
			CloudLinkingCache.Instance.ClearCache();
			base.PostAutomationTasks();
		}

		/// <summary>
		/// The refresh command goes to the link manager window only when that window is open, but
		/// the RefreshLinks broadcast is sent every time.
		/// </summary>
		private void MessageLimToRefreshDataIfOpen()
		{
			using (PowerPointUiComBridge uiCommHelper = new PowerPointUiComBridge(Application))
			{
				string limInvokedAction = UiActionConstants.LaunchLinkManager;

				if (uiCommHelper.IsUiWindowOpen(limInvokedAction, true))
				{
					string commandId = StorageItemIds.LimRefreshAllData;
					object sentData = new object();

					uiCommHelper.SendSessionDataToOpenUiWindow(commandId, sentData);
				}
			}
                        PubSubManager.NotifyBroadcast(PubSubEvents.LinkedItemManager.RefreshLinks, this, MITEZA.PubSub.Message.Empty);
		}

		/// <summary>
		/// When the list is set and some links are invalid, a result marked "GLOBALERROR" becomes a
		/// warning toast, and any other result opens the link manager with the validation details.
		/// The base handler runs only when the list is null or every link is valid.
		/// </summary>
		protected override void HandleExceptions(System.Exception e)
		{
			bool exceptionHandled = false;

			if (ListOfLinkDestinations != null && !LinksValidationUiHelper.AreAllLinksValid(ListOfLinkDestinations))
			{
				Dictionary<string, ILinkDestination> uniqueLinkedObjects = new Dictionary<string, ILinkDestination>();
				uniqueLinkedObjects = LinksValidationUiHelper.CreateDictionaryOfILinkDestinationsToConvert(ListOfLinkDestinations);
				ApiLimValidationResult validationResults = LinksValidationUiHelper.BuildApiLimValidationErrorResult(uniqueLinkedObjects, false);

				if (validationResults.Result == "GLOBALERROR")
				{
					FENDALIO.Notification.ToastNotification.ToastNotificationManager.Instance.Show(
						validationResults.Message, FENDALIO.Interfaces.ToastNotificationType.Warning);
				}
				else
				{
					LaunchLimWpf(validationResults);
				}
				exceptionHandled = true;

				// The dictionary built for validation is disposed and cleared after its results
				// have been shown.
				DisposableListManager.DisposeAndClear(uniqueLinkedObjects);
			}
			if (!exceptionHandled)
			{
				base.HandleExceptions(e);
			}
		}

		/// <summary>
		/// Checks the destinations against the presentation's path and name and against the Excel
		/// files that OpenExcelFiles reports through OpenFilesNotInSourceOrPresDocFolder.
		/// </summary>
		private bool CheckForNewVersions(PresentationWrapper presentation)
		{
			OpenExcelFiles openExcelFiles = new OpenExcelFiles();

			return ChangeSourceFileHelper.AreThereNewVersions(ListOfLinkDestinations, presentation.Path, presentation.Name,
				openExcelFiles.OpenFilesNotInSourceOrPresDocFolder);
		}

		/// <summary>
		/// The string form of each destination's id is collected and passed as the selected ids for
		/// the change-source dialog.
		/// </summary>
		private void ShowNewVersionDetectionPrompt()
		{
			List<string> linkpaneToelementIds = new List<string>();
			foreach (var link in ListOfLinkDestinations)
			{
				linkpaneToelementIds.Add(link.LinkInfo.DestinationId.ToString());
			}

			LaunchNewVersionDetectedWpf(linkpaneToelementIds);
		}

		private void LaunchNewVersionDetected(ApiNewVersionDetectionInitializeModel newVersionsDetectionInitializeModel)
		{
			using (PowerPointUiComBridge uiCommHelper = new PowerPointUiComBridge(Application))
			{
				string limInvokedAction = UiActionConstants.LaunchLinkManager;

				bool isLimOpen = uiCommHelper.IsUiWindowOpen(limInvokedAction, true);
				if (isLimOpen)
				{
					newVersionsDetectionInitializeModel.isLimOpen = isLimOpen;
				}

				string commandId = "officeTools/lim/newVersions";
				ApiNewVersionDetectionInitializeModel sentData = newVersionsDetectionInitializeModel;

				uiCommHelper.InvokeAction(limInvokedAction);
				uiCommHelper.SendSessionDataToOpenUiWindow(commandId, sentData);
			}
		}

		/// <summary>
		/// Shows the link manager form first, then the change-source dialog, which is told that the
		/// manager is open.
		/// </summary>
		private void LaunchNewVersionDetectedWpf(List<string> selectedIds)
		{
			LinkedItemManager limMainForm = new LinkedItemManager(PowerPointLinkingAdapterFactory.Instance, OfficeApplicationType.PowerPoint);
			limMainForm.ShowOfficeForm(null, false);

			bool isLimOpen = true;
			var changeSourceView = new MITEZA.LinkingUi.ChangeSource.ChangeSourceView(selectedIds, PowerPointLinkingAdapterFactory.Instance, OfficeApplicationType.PowerPoint, isLimOpen);
			DialogResult result = changeSourceView.ShowOfficeDialog(null);
		}

		private void LaunchLim(ApiLimValidationResult validationResults)
		{
			using (PowerPointUiComBridge uiCommHelper = new PowerPointUiComBridge(Application))
			{
				string limInvokedAction = UiActionConstants.LaunchLinkManager;
				string commandId = "officeTools/lim/validationResults";
				ApiLimValidationResult sentData = validationResults;

				uiCommHelper.InvokeAction(limInvokedAction);
				uiCommHelper.SendSessionDataToOpenUiWindow(commandId, sentData);
			}
		}

		/// <summary>
		/// Shows the link manager form, then broadcasts the validation results as JSON on the
		/// LaunchValidation event.
		/// </summary>
		private void LaunchLimWpf(ApiLimValidationResult validationResults)
		{
			LinkedItemManager limMainForm = new LinkedItemManager(PowerPointLinkingAdapterFactory.Instance, OfficeApplicationType.PowerPoint);
			limMainForm.ShowOfficeForm(null, false);

			var message = new MITEZA.PubSub.Message(JsonUtilities.ToJson(validationResults, true, false));
			PubSubManager.NotifyBroadcast(PubSubEvents.LinkedItemManager.LaunchValidation, this, message);
		}

		/// <summary>
		/// The discovery dialog appears only when CloudLinkingFeatureDiscoveryCheck returns true
		/// for the destinations. Otherwise the run continues.
		/// </summary>
		private bool CloudLinkingCheckShouldContinueExecute()
		{
			bool continueExecute = true;

			if (CloudLinking.CloudLinkingFeatureDiscoveryCheck(ListOfLinkDestinations))
			{
				continueExecute = LaunchCloudLinkingFeatureDiscovery();
			}

			return continueExecute;
		}

		private bool LaunchCloudLinkingFeatureDiscovery()
		{
			bool cancelOperation = false;
			DialogResult dialogResult = new LinkingUi.CloudLinking.FeatureDiscovery.FeatureDiscoveryView(PowerPointLinkingAdapterFactory.Instance).ShowOfficeDialog(null);

			if (dialogResult == DialogResult.No)
			{
				cancelOperation = true;
			}

			return cancelOperation;
		}

		/// <summary>
		/// Disposes the destination items before the base cleanup. Subclasses dispose their own
		/// link managers before calling this.
		/// </summary>
		public override void CleanUp()
		{
			DisposableListManager.DisposeAndClear(ListOfLinkDestinations);

			base.CleanUp();
		}
	}
}
