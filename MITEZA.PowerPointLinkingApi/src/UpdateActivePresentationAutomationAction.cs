/*
 * Updates every linked object in the active presentation through the base class's update flow. A
 * presentation link manager is built lazily over the active presentation and kept in one field.
 * CanExecute disposes it after checking, later steps recreate it, and CleanUp disposes it after
 * the run. A presentation without linked objects makes PreAutomationTasks throw, and
 * HandleExceptions turns that into a warning toast.
 */
using FENDALIO.Exceptions;
using FENDALIO.Notification.ToastNotification;
using FENDALIO.PowerPointLinking;
using FENDALIO.PowerPointWrappers;
using MITEZA.Localization;
using MITEZA.PowerPointAutomation;
using System;

namespace MITEZA.PowerPointLinkingApi
{
	public class UpdateActivePresentationAutomationAction : UpdateBaseAutomationAction
	{
		private PresentationLinkManager _presLinkManager = null;

		private PresentationLinkManager CurrentPresentationLinkManager
		{
			get
			{
				if (_presLinkManager == null)
				{
					_presLinkManager = new PresentationLinkManager(Application.ActivePresentation);
				}

				return _presLinkManager;
			}
		}

		public UpdateActivePresentationAutomationAction(ApplicationWrapper app)
			: base("UpdatePresentation", "LINKING", app)
		{
		}

		/// <summary>
		/// The finally block runs whether the check returns or throws, so the manager created for
		/// this probe is never reused by the run.
		/// </summary>
		protected override bool CanExecute()
		{
			try
			{
				return CurrentPresentationLinkManager.ContainsLinkedObjects();
			}
			finally
			{
				_presLinkManager?.Dispose();
				_presLinkManager = null;
			}
		}

		protected override void PreAutomationTasks()
		{
			base.PreAutomationTasks();

			if (!CurrentPresentationLinkManager.ContainsLinkedObjects())
			{
				throw new InvalidSelectionException();
			}
		}

		protected override void AutomationTask()
		{
			ListOfLinkDestinations = CurrentPresentationLinkManager.GetLinkedObjects(false);

			base.AutomationTask();
		}

		protected override void HandleExceptions(Exception e)
		{
			if (e is InvalidSelectionException)
			{
				ToastNotificationManager.Instance.Show(ResourceStrings.General_Linking_UpdatePresNoLinkedItems,
					FENDALIO.Interfaces.ToastNotificationType.Warning);
			}
			else
			{
				base.HandleExceptions(e);
			}
		}

		public override void CleanUp()
		{
			if (_presLinkManager != null)
			{
				_presLinkManager.Dispose();
				_presLinkManager = null;
			}

			base.CleanUp();
		}
	}
}
