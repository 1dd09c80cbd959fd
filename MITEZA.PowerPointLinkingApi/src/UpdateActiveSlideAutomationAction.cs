/*
 * Updates the linked objects on the active slide through the base class's update flow, keeping a
 * lazily built slide link manager in one field. The getter can return null, so CanExecute and
 * PreAutomationTasks test for that: CanExecute then answers false, while PreAutomationTasks lets
 * the run go on. CanExecute disposes the manager after probing, and CleanUp disposes the one made
 * for the run. A slide without linked objects throws InvalidSelectionException, which is shown as
 * a warning toast.
 */
using FENDALIO.Exceptions;
using FENDALIO.Notification.ToastNotification;
using FENDALIO.PowerPoint.Linking;
using FENDALIO.PowerPointWrappers;
using FENDALIO.PowerPointWrappers.Utils;
using MITEZA.Localization;
using MITEZA.PowerPointAutomation;
using System;

namespace MITEZA.PowerPointLinkingApi
{
	public class UpdateActiveSlideAutomationAction : UpdateBaseAutomationAction
	{
		private SlideLinkManager _slideLinkManager = null;
		private SlideLinkManager CurrentSlideLinkManager
		{
			get
			{
				if (_slideLinkManager == null)
				{
					_slideLinkManager = SlideLinkManager.GetForActiveSlide(Application);
				}

				return _slideLinkManager;
			}
		}

		public UpdateActiveSlideAutomationAction(ApplicationWrapper app)
			: base("UpdateSlide", "LINKING", app)
		{
		}

		protected override void PreAutomationTasks()
		{
			base.PreAutomationTasks();

			if (CurrentSlideLinkManager != null &&
				!CurrentSlideLinkManager.ContainsLinkedObjects())
			{
				throw new InvalidSelectionException();
			}
		}

		/// <summary>
		/// The action is enabled only when a slide manager exists, the slide has linked objects,
		/// and more than one slide is not selected.
		/// </summary>
		protected override bool CanExecute()
		{
			try
			{
				if (CurrentSlideLinkManager != null)
				{
					return CurrentSlideLinkManager.ContainsLinkedObjects() &&
						!SelectionStateHelper.MultipleSlidesSelected(Application);
				}

				return false;
			}
			finally
			{
				_slideLinkManager?.Dispose();
				_slideLinkManager = null;
			}
		}

		protected override void AutomationTask()
		{
			ListOfLinkDestinations = CurrentSlideLinkManager.GetLinkedObjects();

			base.AutomationTask();
		}

		protected override void HandleExceptions(Exception e)
		{
			if (e is InvalidSelectionException)
			{
				ToastNotificationManager.Instance.Show(ResourceStrings.General_Linking_UpdateSlideNoLinkedItems,
					FENDALIO.Interfaces.ToastNotificationType.Warning);
			}
			else
			{
				base.HandleExceptions(e);
			}
		}

		public override void CleanUp()
		{
			if (_slideLinkManager != null)
			{
				_slideLinkManager.Dispose();
				_slideLinkManager = null;
			}

			base.CleanUp();
		}
	}
}
