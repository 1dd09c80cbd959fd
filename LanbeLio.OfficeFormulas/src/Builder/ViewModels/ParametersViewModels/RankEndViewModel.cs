/*
 * A view model for the end-rank text parameter. The constructor reads the default text from the
 * TextBoxDisplay under the parameter's control display context. It seeds both the selection and a
 * single Parameter instance with that text. SelectedEndRank writes each later change into that
 * same instance's DisplayValue and raises change notices for both properties. Populate,
 * MigrateSelection and Reset all go through this setter.
 */
using System;
using LanbeLio.OfficeFormulas.Builder.Models;
using LanbeLio.OfficeFormulas.Builder.Models.Controls;
using LanbeLio.OfficeFormulas.Parameters;
using Microsoft.Practices.Prism.ViewModel;

namespace LanbeLio.OfficeFormulas.Builder.ViewModels.ParametersViewModels
{
    public class RankEndViewModel : NotificationObject, IRankEndViewModel, IParameterViewModel
    {
        private ParameterDisplay _parameterDisplay;
        private string _selectedEndRank;
        private string _defaultEndRank;

        private IParameter _selectedValue;

        public RankEndViewModel(ParameterDisplay display, ControlDisplayContextProvider controlContextProvider)
        {
            _parameterDisplay = display;

            _selectedEndRank = _defaultEndRank = (controlContextProvider.GetControlDisplay<TextBoxDisplay>(_parameterDisplay.ControlDisplayContextId, ControlDisplayId.GeneralText)).DefaultValue;

            _selectedValue = new Parameter(_selectedEndRank);
        }

        #region IRankEndViewModel Methods

        public string SelectedEndRank
        {
            get { return _selectedEndRank; }
            set
            {
                // Because of this equality guard, assigning the current text raises no notices and
                // leaves Value untouched.
                if (_selectedEndRank != value)
                {
                    _selectedEndRank = value;
                    RaisePropertyChanged(() => SelectedEndRank);
                    Value.DisplayValue = _selectedEndRank;
                    RaisePropertyChanged(() => Value);
                }
            }
        }

        #endregion IRankEndViewModel Methods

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
            // A source with no value set falls back to the default rather than copying its
            // DisplayValue.
            if (parameterSource.IsValueSet)
            {
                SelectedEndRank = parameterSource.DisplayValue;
            }
            else
            {
                Reset();
            }
        }
        
        public void MigrateSelection(IParameterViewModel from)
        {
            // Values are copied only from another end-rank view model; any other view model leaves
            // the selection as it is.
            var fromRevVm = from as IRankEndViewModel;
            if (fromRevVm != null)
            {
                SelectedEndRank = fromRevVm.SelectedEndRank;
            }
        }

        public void Reset(bool selectDefault = false)
        {
            SelectedEndRank = _defaultEndRank;
            // Raised explicitly because the setter stays silent when the selection already equals
            // the default.
            RaisePropertyChanged(() => Value);
        }
        #endregion
    }
}
