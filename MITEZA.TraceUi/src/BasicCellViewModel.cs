/*
 * Holds the formula edit mode behaviour for a cell node in the precedents trace. Turning edit mode
 * on first asks the trace's precedents helper whether the root formula cell may be edited; if it
 * may not, a warning toast is shown and nothing else changes. Otherwise a FormulaEditBoxViewModel
 * is created, and auto refresh and auto trace are suspended. Turning edit mode off disposes the
 * edit box, reactivates the root cell, optionally refreshes the trace, and re-enables each auto
 * feature whose enabled flag is set. Both paths end by updating keyboard focus.
 */
using FENDALIO.Interfaces;
using FENDALIO.Logging;
using FENDALIO.Notification.ToastNotification;
using MITEZA.Trace;
using MITEZA.Trace.Models;
using MITEZA.TraceUi.Utilities;

namespace MITEZA.TraceUi
{
    public class BasicCellViewModel : SheetElementViewModelBase<BasicCell>
    {
        #region Constructor
        public BasicCellViewModel()
        {
        }       

		public BasicCellViewModel(BasicCell model, TreeElementViewModelBase dp, int indent, ITraceViewModel traceUiVm)
			: base(model, dp, indent, traceUiVm)
		{
		}

		#endregion

		/// <summary>
		/// Finds the formula cell whose formula is edited: the parent sheet object if it is a
		/// FormulaCellViewModel, otherwise the trace's root cell view model. Either lookup yields
		/// null when the object is not a FormulaCellViewModel.
		/// </summary>
		private FormulaCellViewModel CurrentRoot
		{
			get
			{
				var formulaCellViewModel = (SheetObjectParent as FormulaCellViewModel);
				if (formulaCellViewModel == null)
				{
					formulaCellViewModel = (this.TraceViewModel as TracePrecedentsViewModel).RootCellViewModel as FormulaCellViewModel;

				}
				return formulaCellViewModel;
			}
		}

		public override void SetFormulaEditMode(bool value, bool refreshTraceUi = true)
        {
			string errorMessage;

			// The permission check runs only when switching on from a non-edit state. Turning edit
			// mode off, or turning it on again while already editing, skips the check.
			if (value && !_inFormulaEditMode && !(TraceViewModel as TracePrecedentsViewModel).PrecedentsHelper.CanEditFormula(CurrentRoot.AddressData, out errorMessage))
			{
				ToastNotificationManager.Instance.Show(errorMessage, ToastNotificationType.Warning);
				return;
			}

			(TraceViewModel as TracePrecedentsViewModel).InFormulaEditMode = value;
            _inFormulaEditMode = value;
            OnPropertyChanged(nameof(InFormulaEditMode));

            if (value)
            {
                //Enable edit mode on the formula
                if (CurrentRoot != null)
                {
                    // This cell is passed as both of the edit box's first two arguments.
                    // RangeViewModel passes the root formula cell as the first one instead.
                    FormulaEditBox = new FormulaEditBoxViewModel(this, this, (TraceViewModel as TracePrecedentsViewModel).PrecedentsHelper);                    
                }

                //AutoRefresh and AutoTrace both are irrelevant while editing a formula
                (TraceViewModel as TracePrecedentsViewModel).DisableAutoRefresh();
                (TraceViewModel as TracePrecedentsViewModel).DisableAutoTrace();
            }
            else
            {
                //formula edit box is disposed off
                FormulaEditBox.Dispose();
                FormulaEditBox = null;

                //reseting currentCell to RootCell
                (TraceViewModel as TracePrecedentsViewModel).RootCellViewModel.ActivateWithoutGoto();

                //refresh trace ui
                if (refreshTraceUi)
                {
                    (TraceViewModel as TracePrecedentsViewModel).RefreshTrace();
                }

                //re-enable AutoRefresh and/or AutoTrace as applicable
                if ((TraceViewModel as TracePrecedentsViewModel).AutoRefreshEnabled)
                {
                    (TraceViewModel as TracePrecedentsViewModel).EnableAutoRefresh();
                }
                if ((TraceViewModel as TracePrecedentsViewModel).AutoTraceEnabled)
                {
                    (TraceViewModel as TracePrecedentsViewModel).EnableAutoTrace();
                }
            }

            //resetting @goto address and ensuring focus
            (TraceViewModel as TracePrecedentsViewModel).UpdateKeyboardFocus(true);
        }
    }
}
