/*
 * Unlinks a list of link destinations as an automation task and writes the outcome into the
 * validation result passed in.
 */
using System;
using System.Collections.Generic;

using FENDALIO.Interfaces;
using FENDALIO.Linking.Api;
using FENDALIO.Linking.Interfaces;
using MITEZA.Localization;
using FENDALIO.Notification.ToastNotification;

namespace MITEZA.Linking
{
	public class LimUnlinkAutomationAction : LimAutomationAction
	{
		private ApiLimValidationResult validationResult;

		public LimUnlinkAutomationAction(List<ILinkDestination> LinkDestinations, ApiLimValidationResult ValidationResult) 
			: base(LinkDestinations, "LimUnlink", "LINKING")
		{
			validationResult = ValidationResult;
		}

		protected override void AutomationTask()
		{
			try
			{
				bool keyMissing = false;

				foreach (ILinkDestination linkDestination in (this.linkDestinations))
				{
					try
					{
                    linkDestination.UnHighlightLinkDestination();
					linkDestination.Unlink();
					}
					catch (Exception ex)
					{
						// A failure whose message contains the missing-key text counts as already
						// unlinked, so it is flagged and the loop goes on; any other exception
						// leaves the loop and the remaining links are not processed.
						if (!ex.Message.Contains("The given key was not present in the dictionary."))
							throw;

						keyMissing = true;
					}
				}

				if (keyMissing)
				{
					ToastNotificationManager.Instance.Show(ResourceStrings.UnlinkSuccessInfo, ToastNotificationType.Info);
				}

				validationResult.Result = "SUCCESS";

			}
			catch (Exception ex)
			{
				// Every rethrown error arrives here: the missing-key text still counts as SUCCESS
				// and shows the info toast, and any other error shows the error toast and stores
				// ERROR with the full exception text.
				if (ex.Message.Contains("The given key was not present in the dictionary."))
				{
					ToastNotificationManager.Instance.Show(ResourceStrings.UnlinkSuccessInfo, ToastNotificationType.Info);

					validationResult.Result = "SUCCESS";
					return;
				}

				ToastNotificationManager.Instance.Show(ResourceStrings.UnlinkFailedInfo, ToastNotificationType.Error);

				validationResult.Result = "ERROR";
				validationResult.Message = ex.ToString();

			}
		}
	}
}
