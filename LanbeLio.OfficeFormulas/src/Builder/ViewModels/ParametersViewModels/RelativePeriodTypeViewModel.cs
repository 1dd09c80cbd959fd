/*
 * A view model for a single parameter whose value is either a relative period, optionally shifted
 * by an offset, or a spreadsheet cell reference. The constructor loads the period and offset
 * choices and their defaults from two ListBoxDisplay controls, then starts with ValueType Unset
 * and an empty Parameter. Each selection setter forces the mode and calls OnSelectedValueChanged,
 * which rebuilds the text of the single Value instance. Populate parses such text back into
 * selections, MigrateSelection copies from a peer, and Reset restores the defaults.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using LanbeLio.OfficeFormula.UI.Windows.Behaviors;
using LanbeLio.OfficeFormulas.Builder.Models;
using LanbeLio.OfficeFormulas.Builder.Models.Controls;
using LanbeLio.OfficeFormulas.Parameters;
using FENDALIO.Logging;
using FENDALIO.OfficeWrappers;
using Microsoft.Practices.Prism.ViewModel;
using Microsoft.Practices.ServiceLocation;
using Microsoft.Practices.Unity;

namespace LanbeLio.OfficeFormulas.Builder.ViewModels.ParametersViewModels
{
	public class RelativePeriodTypeViewModel : BaseParametersViewModel, IRelativePeriodTypeViewModel
    {
        public const string ClassName = "RelativePeriodTypeViewModel";

		#region Fields
		private List<IParameterViewModel> _parameters;

		private List<ListBoxItem> _relativePeriods;
		private List<ListBoxItem> _relativePeriodOffsets;

		private ListBoxItem _selectedRelativePeriod;
		private ListBoxItem _selectedRelativePeriodOffset;

		private ListBoxItem _defaultRelativePeriod;
		private ListBoxItem _defaultRelativePeriodOffset;

		private ICellReference _cellReference;

		private ParameterValueType _selectedValueType;
		private IParameter _selectedValue;

		private int _parameterId;
		private ParameterDisplay _parameterDisplay;
		#endregion fields

		#region ctor
		public RelativePeriodTypeViewModel(ParametersViewDisplay display, ControlDisplayContextProvider controlContextProvider) : base(display, controlContextProvider)
		{
		    // A failure loading either list is logged and swallowed; the lists and defaults then
		    // stay null, and the lines after the try still give an unset Value.
		    try
		    {
				_parameterDisplay = GetParameterDisplay(ParameterDisplayId.General);
				_parameterId = _parameterDisplay.ParameterId;

				var listBoxDisplayRP = controlContextProvider.GetControlDisplay<ListBoxDisplay>(_parameterDisplay.ControlDisplayContextId, ControlDisplayId.RelativePeriodList);
				_relativePeriods = listBoxDisplayRP.Items;
				_selectedRelativePeriod = _defaultRelativePeriod = listBoxDisplayRP.DefaultItem;

				var listBoxDisplayRPO = controlContextProvider.GetControlDisplay<ListBoxDisplay>(_parameterDisplay.ControlDisplayContextId, ControlDisplayId.RelativePeriodOffsetList);
				_relativePeriodOffsets = listBoxDisplayRPO.Items;
				_selectedRelativePeriodOffset = _defaultRelativePeriodOffset = listBoxDisplayRPO.DefaultItem;
			}
			catch(Exception e)
			{
				ServiceLocator.Current.GetInstance<ILogger>().Error(e);
			}

			_selectedValueType = ParameterValueType.Unset;
			_selectedValue = new Parameter();
		}
		#endregion 

		#region IParametersViewModel Methods

		/// <summary>
		/// Created on first read and cached: this view model acts as its own and only parameter.
		/// </summary>
		public override List<IParameterViewModel> Parameters
        {
            get 
            {
				if(_parameters == null)
				{
					_parameters = new List<IParameterViewModel>{this};
				}

				return _parameters; 
			}
        }

		#endregion IParametersViewModel Methods

		#region IParameterViewModel Members
		public virtual IParameter Value
		{
			get { return _selectedValue; }
		}

		public virtual ParameterValueType ValueType
		{
			get { return _selectedValueType; }
			set
			{
				// OnSelectedValueChanged runs only when the mode actually changes; it throws for
				// any mode other than Relative or Reference, so this setter must not be given
				// Unset.
				if (_selectedValueType != value)
				{
					_selectedValueType = value;
					RaisePropertyChanged(() => ValueType);
					OnSelectedValueChanged();
				}
			}
		}

		public virtual int ParameterId
		{
			get { return _parameterId; }
		}
		#endregion IParameterViewModel Members

		#region IRelativePeriodTypeViewModel Methods
		public List<ListBoxItem> RelativePeriods
		{
			get { return _relativePeriods; }
		}

		public ListBoxItem SelectedRelativePeriod
		{
			get { return _selectedRelativePeriod; }
			set
			{ 
				_selectedRelativePeriod = value;
				// Switching to Relative recomputes Value if the mode changed; the call below
				// recomputes it again so that a new period shows even when the mode was already
				// Relative.
				ValueType = ParameterValueType.Relative;

				RaisePropertyChanged(() => SelectedRelativePeriod);
				OnSelectedValueChanged();
			}
		}


		public List<ListBoxItem> RelativePeriodOffsets
		{
			get { return _relativePeriodOffsets; }
		}

		public ListBoxItem SelectedRelativePeriodOffset
		{
			get { return _selectedRelativePeriodOffset; }
			set
			{ 
				_selectedRelativePeriodOffset = value; 
				ValueType = ParameterValueType.Relative;

				RaisePropertyChanged(() => SelectedRelativePeriodOffset);
				OnSelectedValueChanged();
			}
		}

		public ICellReference CellReference
		{
			get { return _cellReference; }
			set
			{ 
				_cellReference = value;
				// Any assignment, including null, switches the mode to Reference; with a null
				// reference, OnSelectedValueChanged clears Value.
				ValueType = ParameterValueType.Reference;
				
				RaisePropertyChanged(() => CellReference);
				OnSelectedValueChanged();
			}
		}

		public virtual void Populate(IParameter parameterSource)
		{
			if(parameterSource.IsValueSet)
			{
				var displayValue = parameterSource.DisplayValue;
				string possiblePeriod = null;
				string possiblePeriodOffset = null;
				ListBoxItem periodOffset = null;
				
				// The text is split at the first '+' or '-'; for example, "Month + 1" gives period
				// text "Month" and offset text "+ 1". The offset text is matched against offset
				// values, ignoring case, after StripWhitespace is applied to both sides.
				int possibleOffsetIndex = displayValue.IndexOfAny(new[]{'-', '+'});
				if(possibleOffsetIndex == -1)
				{
					possiblePeriod = displayValue.Trim();
				}
				else
				{
					possiblePeriod = displayValue.Substring(0, possibleOffsetIndex).Trim();
					possiblePeriodOffset = displayValue.Substring(possibleOffsetIndex, displayValue.Length - possibleOffsetIndex);
					periodOffset = RelativePeriodOffsets.FirstOrDefault(po => po.Value != null && string.Compare(po.Value.StripWhitespace(), possiblePeriodOffset.StripWhitespace(), ignoreCase: true) == 0);
				}

				// Only a matched period makes the text count as relative; a matched offset without
				// a matched period goes to the cell reference branch.
				var period = RelativePeriods.FirstOrDefault(p => string.Compare(p.Value, possiblePeriod, ignoreCase: true) == 0);

				if (period != null)
				{
					SelectedRelativePeriod = period;

					if (periodOffset != null)
					{
						SelectedRelativePeriodOffset = periodOffset;
					}
					else
					{
						// With no recognised offset, the first offset that IsZeroOffset accepts is
						// chosen, or null if none does.
						SelectedRelativePeriodOffset = RelativePeriodOffsets.FirstOrDefault(rpo => IsZeroOffset(rpo));
					}
				}
				else
				{
					ICellReference possibleCellReference = null;
					// The whole original text is parsed, not the split parts, so a reference that
					// contains '-' or '+' can still be recognised; if parsing fails, the selection
					// and Value stay unchanged.
					if (ServiceLocator.Current.GetInstance<ICellReferenceProvider>().TryParse(parameterSource.DisplayValue, out possibleCellReference))
					{
						CellReference = possibleCellReference;
					}
				}
			}
			else
			{
				Reset();
			}
		}

		public virtual void MigrateSelection(IParameterViewModel from)
		{
			var fromVm = from as IRelativePeriodTypeViewModel;
			if (fromVm != null)
			{
				// Suspend the notification of property changes as some other instance is working on the ViewModel.
				base.SuspendPropertyChanges();

				try
				{
				    // Items are matched by Equals against this view model's own lists so that its
				    // own ListBoxItem instances become selected; no match leaves that selection
				    // unchanged.
				    var period = RelativePeriods.FirstOrDefault(i => i.Equals(fromVm.SelectedRelativePeriod));
					var offset = RelativePeriodOffsets.FirstOrDefault(i => i.Equals(fromVm.SelectedRelativePeriodOffset));
					if (period != null)
					{
						SelectedRelativePeriod = period;
					}
					if (offset != null)
					{
						SelectedRelativePeriodOffset = offset;
					}
					// Copied even when null, and this forces the mode to Reference, so the
					// ValueType assignment that follows decides the final mode.
					CellReference = fromVm.CellReference;
					if (fromVm.ValueType == ParameterValueType.Relative || fromVm.ValueType == ParameterValueType.Reference)
					{
						ValueType = fromVm.ValueType;
					}
					else
					{
						// Unset or any other source mode maps to Relative, because
						// OnSelectedValueChanged throws for any mode other than Relative and
						// Reference.
						ValueType = ParameterValueType.Relative;
					}
				}
				finally
				{
					// Resume the notification of property changes.
					base.ResumePropertyChanges();
				}
			}
		}

		public virtual void Reset(bool selectDefault = false)
        {
            // The defaults are restored through the fields, which bypasses the selection setters
            // and their mode switch.
            _selectedRelativePeriod = _defaultRelativePeriod;
            _selectedRelativePeriodOffset = _defaultRelativePeriodOffset;
            
            if (selectDefault)
            {
                ValueType = ParameterValueType.Relative;
                // Called explicitly because the setter above does nothing when the mode was
                // already Relative, yet Value must still be rebuilt from the defaults.
                OnSelectedValueChanged();
            }
            else
            {
                // The field is set directly because passing Unset through the ValueType setter
                // would reach OnSelectedValueChanged and throw.
                _selectedValueType = ParameterValueType.Unset;
                Value.ClearValue();
                RaisePropertyChanged(() => Value);
                RaisePropertyChanged(() => ValueType);
            }
        }
        #endregion IRelativePeriodTypeViewModel Methods

        #region Protected Methods
        protected ParameterDisplay ParameterDisplay
        {
            get { return _parameterDisplay; }
        }

        protected virtual void OnSelectedValueChanged()
		{
			switch (ValueType)
			{
				case ParameterValueType.Relative:
					Value.DisplayValue = GetRelativePeriodValue();
					break;
				case ParameterValueType.Reference:
					if (CellReference == null)
					{
						Value.ClearValue();
					}
					else
					{
						Value.DisplayValue = CellReference.ToString();
					}
					break;
				default:
					throw new ArgumentException("ValueType = " + ValueType + " is not supported.");
			}

            RaisePropertyChanged(() => Value);
        }
        #endregion

        #region Private Members
        private string GetRelativePeriodValue()
		{
			if (SelectedRelativePeriod == null)
			{
				return string.Empty;
			}
			else
			{
				string relativePeriodOffset = string.Empty;
				// The offset is appended only when it has a non-empty value that is not a zero
				// offset; for example, period "Month" with offset "-1" gives "Month-1", but with
				// offset "+/-" gives "Month".
				if (SelectedRelativePeriodOffset != null && !String.IsNullOrEmpty(SelectedRelativePeriodOffset.Value) && !IsZeroOffset(SelectedRelativePeriodOffset))
				{
					relativePeriodOffset = SelectedRelativePeriodOffset.Value;
				}

				return SelectedRelativePeriod.Value + relativePeriodOffset;
			}
		}

		private bool IsZeroOffset(ListBoxItem i)
        {
            if (i.Value != null)
            {
                var whiteSpaceStrippedValue = i.Value.StripWhitespace();
                return whiteSpaceStrippedValue == "+/-" || whiteSpaceStrippedValue == "0";
            }

            // An item with no value counts as a zero offset, so it is never appended and can be
            // picked as the fallback in Populate.
            return true;
        }
        #endregion
	}
}
