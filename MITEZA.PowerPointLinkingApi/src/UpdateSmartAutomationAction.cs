/*
 * Chooses which linked objects to update from the current PowerPoint selection (nothing, slides,
 * text or shapes) and hands them to the base update flow. Three lazily built link managers are
 * cached in fields. The presentation manager only decides whether the action may run, while the
 * selection and slide managers supply the destinations. CanExecute disposes the presentation
 * manager after probing, and CleanUp disposes whichever managers remain after a run.
 */
using FENDALIO.Exceptions;
using FENDALIO.Notification.ToastNotification;
using FENDALIO.PowerPoint.Linking;
using FENDALIO.PowerPointLinking;
using FENDALIO.PowerPointWrappers;
using MITEZA.Localization;
using MITEZA.PowerPointAutomation;
using System;
using PPTSelectionType = FENDALIO.PowerPointWrappers.EnumsWrapper.PPTSelectionType;

namespace MITEZA.PowerPointLinkingApi
{
	public class UpdateSmartAutomationAction : UpdateBaseAutomationAction
	{
		private SelectionLinkManager _selectionLinkManager = null;
		private SlideLinkManager _slideLinkManager = null;
		private PresentationLinkManager _presLinkManager = null;

		private SelectionLinkManager CurrentSelectionLinkManager
		{
			get
			{
				if (_selectionLinkManager == null)
				{
					_selectionLinkManager = SelectionLinkManager.GetForActiveSelection(Application);
				}

				return _selectionLinkManager;
			}
		}

		private SlideLinkManager CurrentSlideLinkManager
		{
			get
			{
				if (_slideLinkManager == null)
				{
					// With no active slide the field stays null, and the getter returns null.
					if (Application.ActiveSlideWrapper != null)
					{
						_slideLinkManager = SlideLinkManager.GetForActiveSlide(Application);
					}
				}

				return _slideLinkManager;
			}
		}

		private PresentationLinkManager CurrentPresentationLinkManager
		{
			get
			{
				// The manager is rebuilt when the field is null and also when the cached manager
				// reports that it is no longer valid.
				if (_presLinkManager == null ||
					!_presLinkManager.IsValidLinkManager())
				{
					_presLinkManager = new PresentationLinkManager(Application);
				}

				return _presLinkManager;
			}
		}

		public UpdateSmartAutomationAction(ApplicationWrapper app)
			: base("UpdateSmart", "LINKING", app)
		{
		}

		/// <summary>
		/// Enabled whenever the presentation has linked objects anywhere, even if the current
		/// selection has none. The manager is disposed right after the check.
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
			PPTSelectionType selectionType = CurrentSelectionLinkManager.SelectionType;
			switch (selectionType)
			{
				// With nothing selected, the selection manager's own result is still used.
				case PPTSelectionType.ppSelectionNone:
					ListOfLinkDestinations = CurrentSelectionLinkManager.GetLinkedObjects();
					break;
				// For a slide selection, the list is assigned only when the active slide has
				// linked objects.
				case PPTSelectionType.ppSelectionSlides:
					if (CurrentSlideLinkManager.ContainsLinkedObjects())
					{
						ListOfLinkDestinations = CurrentSlideLinkManager.GetLinkedObjects();
					}
					break;
				case PPTSelectionType.ppSelectionText:
					ListOfLinkDestinations = CurrentSelectionLinkManager.GetLinkedObjects();
					break;
				case PPTSelectionType.ppSelectionShapes:
					ListOfLinkDestinations = CurrentSelectionLinkManager.GetLinkedObjects();
					break;
			}

			// If no case above assigned a list and it is still null, the base update is skipped
			// and no message is shown.
			if (ListOfLinkDestinations != null)
			{
				base.AutomationTask();
			}
		}

		/// <summary>
		/// Adds nothing beyond the base steps, which clear the cloud linking cache.
		/// </summary>
		protected override void PostAutomationTasks()
		{
			base.PostAutomationTasks();
		}

		/// <summary>
		/// Uses the same warning text as the presentation-wide update, since PreAutomationTasks
		/// throws only when the whole presentation has no linked objects.
		/// </summary>
		protected override void HandleExceptions(Exception e)
		{
			if (e is InvalidSelectionException)
			{
				ToastNotificationManager.Instance.Show(ResourceStrings.General_Linking_UpdatePresNoLinkedItems, FENDALIO.Interfaces.ToastNotificationType.Warning);
			}
			else
			{
				base.HandleExceptions(e);
			}
		}

		public override void CleanUp()
		{
			if (_selectionLinkManager != null)
			{
				_selectionLinkManager.Dispose();
				_selectionLinkManager = null;
			}
			if (_presLinkManager != null)
			{
				_presLinkManager.Dispose();
				_presLinkManager = null;
			}
			if (_slideLinkManager != null)
			{
				_slideLinkManager.Dispose();
				_slideLinkManager = null;
			}

			base.CleanUp();
		}
	}
}
