/*
 * Backs a date parameter input that holds either a typed date or a cell reference and keeps an
 * IParameter Value in step with that choice. Setting InputDate or CellReference selects the
 * General or Reference type, and each change ends in OnSelectedValueChanged, which writes the
 * quoted date or the reference text into Value. Populate reads a parameter's display text back
 * into these properties, MigrateSelection copies state from another date view model, and Reset
 * returns to the default date with an Unset, cleared Value. The picker limits and default date
 * come from control display settings read at construction.
 */
using System;
using System.Collections.Generic;
using FENDALIO.OfficeWrappers;
using Microsoft.Practices.ServiceLocation;

namespace LanbeLio.OfficeFormulas.Builder.ViewModels.ParametersViewModels
{
    using Parameters;

    using OfficeFormula.UI.Windows.Behaviors;
    using LanbeLio.OfficeFormulas.Builder.Models;
    using LanbeLio.OfficeFormulas.Builder.Models.Controls;

    /// <summary>
    /// Represents a parameters view model that include a date value.
    /// </summary>
    public class DateViewModel : BaseParametersViewModel, IDateViewModel
    {
        /// <summary>
        /// The name of the <see cref="DateViewModel"/> class.
        /// </summary>
        public const string ClassName = "DateViewModel";

        /// <summary>
        /// A collection of <see cref="IParameterViewModel"/> objects.
        /// </summary>
        private List<IParameterViewModel> _parameters;

        /// <summary>
        /// Id of the parameter display chosen at construction; stays 0 if that lookup throws.
        /// </summary>
        private int _parameterId;

        /// <summary>
        /// The selected value.
        /// </summary>
        private IParameter _selectedValue;

        /// <summary>
        /// The selected value type
        /// </summary>
        private ParameterValueType _selectedValueType;

        /// <summary>
        /// The cell reference value.
        /// </summary>
        private ICellReference _cellReference;

        /// <summary>
        /// The date as text, starting at the default date; the setter stores whatever text it is
        /// given.
        /// </summary>
        private string _inputDate;

        /// <summary>
        /// Short date text, format "d" in the current culture, of the configured default date, or
        /// of the construction time when none is configured.
        /// </summary>
        private string _defaultDate;

        private ParameterDisplay _parameterDisplay;

        private DatePickerDisplay _dateDisplay;

        public DateViewModel(ParametersViewDisplay display, ControlDisplayContextProvider controlContextProvider) : 
            this (display, ParameterDisplayId.General, controlContextProvider)
        {
        }


        public DateViewModel(ParametersViewDisplay display, ParameterDisplayId parameterDisplayId, ControlDisplayContextProvider controlContextProvider) : base(display, controlContextProvider)
        {
            try
            {
                // The id picks which of the view's parameter displays supplies the context; the
                // plain constructor passes General and DateStartViewModel passes Start.
                _parameterDisplay = GetParameterDisplay(parameterDisplayId);

                _parameterId = _parameterDisplay.ParameterId;

                _dateDisplay =
                    ContextProvider.GetControlDisplay<DatePickerDisplay>(_parameterDisplay.ControlDisplayContextId,
                        ControlDisplayId.DatePicker);

                // At this point, the default date should be either set, or the current date.
                if (_dateDisplay.DefaultDate != null)
                {
                    _defaultDate = _dateDisplay.DefaultDate.Value.ToString("d");
                }
                else
                {
                    _defaultDate = DateTime.Now.ToString("d");
                }

                _inputDate = _defaultDate;
            }
            catch (Exception instantiationDisplayException)
            {
                // A failed lookup is logged and swallowed, and construction goes on with the
                // fields not yet assigned left at their defaults.
                var logger = ServiceLocator.Current.GetInstance<FENDALIO.Logging.ILogger>();
                logger.Error(instantiationDisplayException);
            }

            // Placed after the try block so every instance starts Unset with an empty Value, even
            // when the display lookup failed.
            _selectedValueType = ParameterValueType.Unset;
            _selectedValue = new Parameter();
        }

        public string InputDate
        {
            get { return _inputDate; }
            set
            {
                _inputDate = value;

                // The ValueType setter recomputes Value only on a real change, so the explicit
                // call below keeps Value current when the type was already General.
                ValueType = ParameterValueType.General;
                RaisePropertyChanged(() => InputDate);

                OnSelectedValueChanged();
            }
        }

        public DateTime DisplayStartDate
        {
            get
            {
                // An unset bound maps to the widest DateTime value, leaving the picker unlimited
                // on that side.
                if (_dateDisplay.StartDate != null)
                {
                    return _dateDisplay.StartDate.Value;
                }
                return DateTime.MinValue;
            }
        }

        public DateTime DisplayEndDate
        {
            get
            {
                if (_dateDisplay.EndDate != null)
                {
                    return _dateDisplay.EndDate.Value;
                }
                return DateTime.MaxValue;
            }
        }

        public ICellReference CellReference
        {
            get { return _cellReference; }
            set
            {
                _cellReference = value;
                // Any assignment, null included, selects Reference; a null reference then clears
                // Value in OnSelectedValueChanged.
                ValueType = ParameterValueType.Reference;
                RaisePropertyChanged(() => CellReference);

                OnSelectedValueChanged();
            }
        }

        /// <summary>
        /// Gets the parameter.
        /// </summary>
        /// <value>The parameters collection.</value>
        public override List<IParameterViewModel> Parameters
        {
            // Created on first read as a one-element list holding this view model.
            get { return _parameters ?? (_parameters = new List<IParameterViewModel> { this }); }
        }

        public IParameter Value
        {
            get { return _selectedValue; }
        }

        public ParameterValueType ValueType
        {
            get { return _selectedValueType; }
            set
            {
                // Notifications and a Value rewrite happen only when the type actually changes.
                if (_selectedValueType != value)
                {
                    _selectedValueType = value;
                    RaisePropertyChanged(() => ValueType);

                    OnSelectedValueChanged();
                }
            }
        }

        public int ParameterId
        {
            get { return _parameterId; }
        }

        public virtual void Populate(IParameter parameterSource)
        {
            if (parameterSource.IsValueSet)
            {
                var value = new StringWrapper(parameterSource.DisplayValue);
                // Quoted text becomes InputDate without its quotes; unquoted text is parsed by the
                // ICellReferenceProvider from the service locator, and text it cannot parse leaves
                // the state unchanged.
                if (value.IsDoubleQuoted)
                {
                    InputDate = value.ToString(StringDisplayFormat.Unquoted);
                }
                else
                {
                    ICellReference cellReference;
                    var cellRefBehavior = ServiceLocator.Current.GetInstance<ICellReferenceProvider>();
                    if (cellRefBehavior.TryParse(parameterSource.DisplayValue, out cellReference))
                    {
                        CellReference = cellReference;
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
            var fromVm = from as IDateViewModel;
            if (fromVm != null)
            {
                SuspendPropertyChanges();
                try
                {
                    // Each of these two setters switches ValueType, leaving General after both, so
                    // the source's type is applied afterwards to make the final type match the
                    // source.
                    CellReference = fromVm.CellReference;
                    InputDate = fromVm.InputDate;
                    if (fromVm.ValueType == ParameterValueType.Unset)
                    {
                        // Unset is written to the field directly because setting it through
                        // ValueType would reach the default branch of OnSelectedValueChanged,
                        // which throws.
                        _selectedValueType = ParameterValueType.Unset;
                        Value.ClearValue();
                        RaisePropertyChanged(() => Value);
                        RaisePropertyChanged(() => ValueType);
                    }
                    else
                    {
                        ValueType = fromVm.ValueType;
                    }
                }
                finally
                {
                    ResumePropertyChanges();
                }
            }
        }

        /// <summary>
        /// Resets the model state.
        /// </summary>
        /// <param name="selectDefault">A value indicating whether to reset to default values, or to clear selections.</param>
        public virtual void Reset(bool selectDefault = false)
        {
            // InputDate is set first, under the General type, and only then is the type forced to
            // Unset and Value cleared, so InputDate keeps the default while Value is empty.
            InputDate = _defaultDate;
            _selectedValueType = ParameterValueType.Unset;
            Value.ClearValue();
            RaisePropertyChanged(() => Value);
            RaisePropertyChanged(() => ValueType);
        }

        protected ParameterDisplay ParameterDisplay
        {
            get { return _parameterDisplay; }
        }

        /// <summary>
        /// General gives InputDate double-quoted, and Reference gives the reference's text or
        /// clears Value when it is null. Any other type throws, so subclasses that add types, such
        /// as Relative, override this method.
        /// </summary>
        protected virtual void OnSelectedValueChanged()
        {
            switch (ValueType)
            {
                case ParameterValueType.General:
                    Value.DisplayValue = (new StringWrapper(InputDate, StringDisplayFormat.DoubleQuoted)).ToString();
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
    }
}
