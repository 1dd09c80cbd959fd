/*
 * Holds the start-rank text parameter and keeps one Parameter instance in step with it. The
 * initial and default text both come from the TextBoxDisplay found through the parameter's control
 * display context. Every change, whether typed, populated, migrated or reset, passes through
 * SelectedStartRank. That setter updates the Parameter's DisplayValue in place and notifies
 * listeners of both the selection and Value.
 */
using System;
using LanbeLio.OfficeFormulas.Builder.Models;
using LanbeLio.OfficeFormulas.Builder.Models.Controls;
using LanbeLio.OfficeFormulas.Parameters;
using Microsoft.Practices.Prism.ViewModel;

namespace LanbeLio.OfficeFormulas.Builder.ViewModels.ParametersViewModels
{
    public class RankStartViewModel : NotificationObject, IRankStartViewModel, IParameterViewModel
    {
        private ParameterDisplay _parameterDisplay;
        private string _selectedStartRank;
        private string _defaultStartRank;

        private IParameter _selectedValue;

        public RankStartViewModel(ParameterDisplay display, ControlDisplayContextProvider controlContextProvider)
        {
			_parameterDisplay = display;

            _selectedStartRank = _defaultStartRank = (controlContextProvider.GetControlDisplay<TextBoxDisplay>(_parameterDisplay.ControlDisplayContextId, ControlDisplayId.GeneralText)).DefaultValue;

            _selectedValue = new Parameter(_selectedStartRank);
        }

        #region IRankStartViewModel Methods

        public string SelectedStartRank
        {
            get { return _selectedStartRank; }
            set
            {
                // Assigning text equal to the current selection is a no-op: no notices are raised
                // and Value is not rewritten.
                if (_selectedStartRank != value)
                {
                    _selectedStartRank = value;
                    RaisePropertyChanged(() => SelectedStartRank);
                    Value.DisplayValue = _selectedStartRank;
                    RaisePropertyChanged(() => Value);
                }
            }
        }

        #endregion IRankStartViewModel Methods

        #region IParameterViewModel Members
        public IParameter Value
        {
            get { return _selectedValue; }
        }

        public ParameterValueType ValueType
        {
            get { return ParameterValueType.General; }
			set { /* Do nothing; ValueType is always General */ }
		}

		public int ParameterId
		{
			get { return _parameterDisplay.ParameterId; }
		}

		public void Populate(IParameter parameterSource)
		{
			// When the source has no value, the default start rank is restored instead.
			if (parameterSource.IsValueSet)
			{
				SelectedStartRank = parameterSource.DisplayValue;
			}
			else
			{
				Reset();
			}
		}
		
		public void MigrateSelection(IParameterViewModel from)
		{
			// Only another start-rank view model supplies a selection; other kinds are ignored.
			var fromRevVm = from as IRankStartViewModel;
			if (fromRevVm != null)
			{
				SelectedStartRank = fromRevVm.SelectedStartRank;
			}
		}

        public void Reset(bool selectDefault = false)
        {
            SelectedStartRank = _defaultStartRank;
            // Needed for the case where the selection already equals the default, because the
            // setter then raises nothing.
            RaisePropertyChanged(() => Value);
        }
        #endregion
	}
}
