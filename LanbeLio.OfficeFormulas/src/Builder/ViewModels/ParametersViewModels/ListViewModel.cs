using System;
using System.Collections.Generic;
using System.Linq;
using Microsoft.Practices.ServiceLocation;

namespace LanbeLio.OfficeFormulas.Builder.ViewModels.ParametersViewModels
{
    using Parameters;

    using LanbeLio.OfficeFormulas.Builder.Models.Controls;
    using LanbeLio.OfficeFormulas.Builder.Models;

    /// <summary>
    /// Represents a <see cref="IListViewModel"/>.
    /// </summary>
    public class ListViewModel : BaseParametersViewModel, IListViewModel
    {
        /// <summary>
        /// name of the ListViewModel class
        /// </summary>
        public const string ClassName = "ListViewModel";

        /// <summary>
        /// Collection of <see cref="IParameterViewModel"/> objects.
        /// </summary>
        private List<IParameterViewModel> _parameters;

        private List<ListBoxItem> _availableValues;

        private ListBoxItem _selectedAvailableValue;

        private ListBoxItem _defaultAvailableValue;

        private IParameter _selectedParameterValue;

        private int _parameterId;

        /// <summary>
        /// Initializes a new instance of the <see cref="ListViewModel"/> class.
        /// </summary>
        /// <param name="display">The display.</param>
        public ListViewModel(ParametersViewDisplay display, ControlDisplayContextProvider controlContextProvider) : 
            base(display, controlContextProvider)
        {
            // As in the other view models, display errors are logged and swallowed, and the item
            // lists may stay null.
            try
            {
                var parameterDisplay = GetParameterDisplay(ParameterDisplayId.General);

                _parameterId = parameterDisplay.ParameterId;

                var availableValuesListBoxDisplay =
                    ContextProvider.GetControlDisplay<ListBoxDisplay>(parameterDisplay.ControlDisplayContextId,
                        ControlDisplayId.GeneralList);

                _availableValues = availableValuesListBoxDisplay.Items;
                _selectedAvailableValue = _defaultAvailableValue = availableValuesListBoxDisplay.DefaultItem;
            }
            catch (Exception instantiationDisplayException)
            {
                var logger = ServiceLocator.Current.GetInstance<FENDALIO.Logging.ILogger>();
                logger.Error(instantiationDisplayException);
            }

            _selectedParameterValue = new Parameter();
        }

        /// <summary>
        /// Gets the parameter.
        /// </summary>
        /// <value>
        /// The parameters collection.
        /// </value>
        public override List<IParameterViewModel> Parameters
        {
            get { return _parameters ?? (_parameters = new List<IParameterViewModel> { this }); }
        }

        /// <summary>
        /// Gets the value.
        /// </summary>
        /// <value>
        /// The value.
        /// </value>
        public IParameter Value
        {
            get { return _selectedParameterValue; }
        }

        /// <summary>
        /// Gets or sets the type of the value.
        /// </summary>
        /// <value>
        /// The type of the value.
        /// </value>
        public virtual ParameterValueType ValueType
        {
            // The type is fixed to General and assignments are ignored.
            get { return ParameterValueType.General; }
            set {}
        }

        public int ParameterId
        {
            get { return _parameterId; }
        }

        public virtual void Populate(IParameter parameterSource)
        {

            // Parse the value of the parameter, and update the UI.
            if (parameterSource.IsValueSet)
            {
                var sw = new StringWrapper(parameterSource.DisplayValue);
                if (sw.IsDoubleQuoted)
                {
                    // The quoted text is trimmed and compared case-insensitively; an unknown value
                    // leaves the current selection unchanged.
                    ListBoxItem match = AvailableValues.FirstOrDefault(lbi => String.Compare(lbi.Value, sw.ToString(StringDisplayFormat.Unquoted).Trim(), true) == 0);

                    if (match != null)
                    {
                        SelectedValue = match;
                    }
                }

            }
            else
            {
                // There is no value, so reset the UI control.
                Reset();
            }
        }

        /// <summary>
        /// Migrates the selection.
        /// </summary>
        /// <param name="from">From.</param>
        public virtual void MigrateSelection(IParameterViewModel from)
        {
            var fromVm = from as IListViewModel;
            if (fromVm != null)
            {
                // Update the UI state
                ListBoxItem newSelection = AvailableValues.FirstOrDefault(i => i.Equals(fromVm.SelectedValue));
                if (newSelection != null)
                {
                    // The migrated selection is used only if an equal item exists in this list.
                    SelectedValue = newSelection;
                }
            }
        }

        /// <summary>
        /// Resets the view model state.
        /// </summary>
        /// <param name="selectDefault">A value indicating whether to select the default values.</param>
        public virtual void Reset(bool selectDefault = false)
        {
            // The setter fills Value from the default item, and unless selectDefault is true the
            // value is cleared afterwards.
            SelectedValue = _defaultAvailableValue;

            if (!selectDefault)
            {
                Value.ClearValue();
            }

            RaisePropertyChanged(() => Value);
        }

        /// <summary>
        /// Gets the available values.
        /// </summary>
        /// <value>The available values.</value>
        public List<ListBoxItem> AvailableValues
        {
            get { return _availableValues; }
        }

        /// <summary>
        /// Gets or sets the selected value.
        /// </summary>
        /// <value>The selected value.</value>
        public virtual ListBoxItem SelectedValue
        {
            get { return _selectedAvailableValue; }
            set
            {
                _selectedAvailableValue = value;

                RaisePropertyChanged(() => SelectedValue);

                OnSelectedParameterValueChanged();
            }
        }

        protected virtual void OnSelectedParameterValueChanged()
        {
            switch (ValueType)
            {
                case ParameterValueType.General:
                    // A null SelectedValue, for example when there is no default item, clears the
                    // value.
                    if (SelectedValue == null)
                    {
                        Value.ClearValue();
                    }
                    else
                    {
                        Value.DisplayValue = (new StringWrapper(SelectedValue.Value, StringDisplayFormat.DoubleQuoted)).ToString();
                    }
                    break;
                default:
                    throw new ArgumentException("ValueType = " + ValueType + " is not supported.");
            }

            RaisePropertyChanged(() => Value);
        }
    }
}
