/*
 * Updates the linked objects in the current PowerPoint selection by passing them to the base
 * class's update flow. A selection link manager is built lazily and cached in one field.
 * CanExecute disposes it and drops it right after its check, so PreAutomationTasks and
 * AutomationTask build a fresh one, and CleanUp disposes that one after the run.
 */
using FENDALIO.Exceptions;
using FENDALIO.Notification;
using FENDALIO.PowerPointLinking;
using FENDALIO.PowerPointWrappers;
using MITEZA.Localization;
using MITEZA.PowerPointAutomation;
using System;

namespace MITEZA.PowerPointLinkingApi
{
	public class UpdateActivePowerPointSelectionAutomationAction : UpdateBaseAutomationAction
	{
		private SelectionLinkManager _selectionLinkManager = null;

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

		public UpdateActivePowerPointSelectionAutomationAction(ApplicationWrapper app)
			: base("UpdateSelection", "LINKING", app)
		{
		}

		/// <summary>
		/// The finally block disposes the manager even when the check throws, so the probe never
		/// leaves a manager cached for the run.
		/// </summary>
		protected override bool CanExecute()
		{
			try
			{
				return CurrentSelectionLinkManager.ContainsLinkedObjects();
			}
			finally
			{
				_selectionLinkManager?.Dispose();
				_selectionLinkManager = null;
			}
		}

		protected override void PreAutomationTasks()
		{
			base.PreAutomationTasks();

			if (!CurrentSelectionLinkManager.ContainsLinkedObjects())
			{
				throw new InvalidSelectionException();
			}
		}

		protected override void AutomationTask()
		{
			ListOfLinkDestinations = CurrentSelectionLinkManager.GetLinkedObjects();

			base.AutomationTask();
		}

		public override void CleanUp()
		{
			if (_selectionLinkManager != null)
			{
				_selectionLinkManager.Dispose();
				_selectionLinkManager = null;
			}

			base.CleanUp();
		}

		/// <summary>
		/// A message box is shown only for invalid link anchors. Every other exception, including
		/// the InvalidSelectionException thrown above, goes to the base handler.
		/// </summary>
		protected override void HandleExceptions(Exception e)
		{
			if (e is InvalidLinkAnchorsException)
			{
				OfficeMessageBox.Instance.Show(ResourceStrings.General_Validation_InvalidLinkAnchors);
			}
			else
			{
				base.HandleExceptions(e);
			}
		}
	}
}
