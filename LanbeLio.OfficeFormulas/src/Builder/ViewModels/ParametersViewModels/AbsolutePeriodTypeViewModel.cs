using System;
using System.Collections.Generic;
using System.Linq;

using Microsoft.Practices.ServiceLocation;

using FENDALIO.Logging;
using FENDALIO.OfficeWrappers;

using LanbeLio.OfficeFormula.UI.Windows.Behaviors;
using LanbeLio.OfficeFormulas.Parameters;

using LanbeLio.OfficeFormulas.Builder.Models;
using LanbeLio.OfficeFormulas.Builder.Models.Controls;

namespace LanbeLio.OfficeFormulas.Builder.ViewModels.ParametersViewModels
{
    /// <summary>
    /// A period made of a prefix chosen from one list and a four-character year from another, or a
    /// cell reference instead. Value holds the formula text: a double-quoted prefix+year, or the
    /// cell address.
    /// </summary>
    public class AbsolutePeriodTypeViewModel : BaseParametersViewModel, IAbsolutePeriodTypeViewModel
    {
        #region Fields
        /// <summary>
        /// The name of this class for logging purposes.
        /// </summary>
        public const string ClassName = "AbsolutePeriodTypeViewModel";

        private List<IParameterViewModel> _parameters;

        private List<ListBoxItem> _absoluatePeriodPrefixes;
        private List<ListBoxItem> _absoluatePeriodYears;

        private ListBoxItem _selectedAbsolutePeriodPrefix;
        private ListBoxItem _selectedAbsolutePeriodYear;

        private ListBoxItem _defaultAbsolutePeriodPrefix;
        private ListBoxItem _defaultAbsolutePeriodYear;

        private ICellReference _cellReference;

        private ParameterValueType _selectedValueType;
        private IParameter _selectedValue;

        private int _parameterId;

        private ParameterDisplay _parameterDisplay;

        #endregion

        #region Constructor
        /// <summary>
        /// Initializes a new instance of the AbsolutePeriodTypeViewModel class.
        /// </summary>
        /// <param name="display">The display settings for this model.</param>
        public AbsolutePeriodTypeViewModel(ParametersViewDisplay display, ControlDisplayContextProvider controlContextProvider)
            : this(display, ParameterDisplayId.General, controlContextProvider) // forward to alternate constructor, passing in ParameterDisplayId.General
        {
        }

        /// <summary>
        /// Initializes a new instance of the AbsolutePeriodTypeViewModel class.
        /// </summary>
        /// <param name="display">The display settings for this model.</param>
        /// <param name="parameterDisplayId">The display settings identifier for this model.</param>
        public AbsolutePeriodTypeViewModel(ParametersViewDisplay display, ParameterDisplayId parameterDisplayId, ControlDisplayContextProvider controlContextProvider)
            : base(display,  controlContextProvider)
        {
            try
            {
                // If this or the list lookups throw, the error is logged and the lists and
                // defaults stay null; the fields after the catch are still set, so Value is never
                // null.
                _parameterDisplay = this.GetParameterDisplay(parameterDisplayId); 
                _parameterId = _parameterDisplay.ParameterId;

                // Both lists come from the context provider under this parameter's context id; the
                // default items become both the first selection and what Reset returns to.
                var _absolutePeriodPrefixes = this.ContextProvider.GetControlDisplay<ListBoxDisplay>(ParameterDisplay.ControlDisplayContextId,
                ControlDisplayId.AbsolutePeriodPrefixList);
                this._absoluatePeriodPrefixes = _absolutePeriodPrefixes.Items;

                this._selectedAbsolutePeriodPrefix = this._defaultAbsolutePeriodPrefix = _absolutePeriodPrefixes.DefaultItem;

                var _absolutePeriodYears = this.ContextProvider.GetControlDisplay<ListBoxDisplay>(ParameterDisplay.ControlDisplayContextId,
                                                                                       ControlDisplayId.AbsolutePeriodYearList);
                this._absoluatePeriodYears = _absolutePeriodYears.Items;

                this._selectedAbsolutePeriodYear = this._defaultAbsolutePeriodYear = _absolutePeriodYears.DefaultItem;
            }
            catch (Exception e)
            {
                Microsoft.Practices.ServiceLocation.ServiceLocator.Current.GetInstance<ILogger>().Error(e);
            }

            // These are set outside the try so the model starts Unset with an empty parameter even
            // when list setup fails.
            this._selectedValueType = ParameterValueType.Unset;
            this._selectedValue = new Parameter();
        }
        #endregion

        #region Implementation of BaseViewModel

        /// <summary>
        /// Gets the collection of parameter view models created on behalf of this view model. Returns a collection 
        /// containing the currrent view model 
        /// </summary>
        public override List<IParameterViewModel> Parameters
        {
            get
            {
                if (_parameters == null)
                {
                    _parameters = new List<IParameterViewModel>() { this };
                }
                return _parameters;
            }
        }

        #endregion    

        #region Implementation of IAbsolutePeriodTypeViewModel

        /// <summary>
        /// Gets the Value for the current Parameter
        /// </summary>
        public virtual IParameter Value { get { return _selectedValue; } }

        /// <summary>
        /// Gets or sets the selected value type for this view model.
        /// </summary>
        /// <exception cref="ArgumentException">Thrown when an attempt is made to set the value to a non-supported value</exception>
        public virtual ParameterValueType ValueType
        {
            get { return _selectedValueType; }
            set
            {
                // Setting the same type again is a no-op: no notification and no rebuild of Value.
                if (_selectedValueType != value)
                {
                    _selectedValueType = value;
                    RaisePropertyChanged(() => ValueType);

                    // Rebuilds Value for the new type; setting Unset here throws ArgumentException
                    // from OnSelectedValueChanged.
                    OnSelectedValueChanged();
                }
            }
        }

        /// <summary>
        /// Gets the parameter ID for the current view model.
        /// </summary>
        /// <remarks><see cref="ParameterDisplay.ParameterId">Learn more by reading about the ParameterDisplay.ParameterId Property.</see></remarks>
        public virtual int ParameterId
        {
            get { return _parameterId; }
        }
        #endregion

        #region Implementation of IAbsolutePeriodTypeViewModel

        /// <summary>
        /// Gets the AbsolutePeriodPrefixes referencing this parameter.
        /// </summary>
        public List<ListBoxItem> AbsolutePeriodPrefixes
        {
            get { return _absoluatePeriodPrefixes; }
        }

        /// <summary>
        /// Gets or sets the selected absolute period prefix.
        /// </summary>
        public ListBoxItem SelectedAbsolutePeriodPrefix
        {
            get
            {
                return _selectedAbsolutePeriodPrefix;
            }
            set
            {
                // Any selection, including null, switches the model to Absolute. With a null
                // prefix, Value becomes an empty string.
                _selectedAbsolutePeriodPrefix = value;
                // If the type actually changes, Value is rebuilt here and then again just below,
                // so listeners may see Value change twice.
                ValueType = ParameterValueType.Absolute;

                RaisePropertyChanged(() => SelectedAbsolutePeriodPrefix); // Raised after ValueType to ensure ViewModel is in correct state when firing 
                OnSelectedValueChanged();
            }
        }

        /// <summary>
        /// Gets the AbsolutePeriodYears referencing this parameter.
        /// </summary>
        public List<ListBoxItem> AbsolutePeriodYears
        {
            get { return _absoluatePeriodYears; }
        }

        /// <summary>
        /// Gets or sets the selected Value to be passed as a parameter.
        /// </summary>
        public ListBoxItem SelectedAbsolutePeriodYear
        {
            get
            {
                return _selectedAbsolutePeriodYear;
            }
            set
            {
                _selectedAbsolutePeriodYear = value;
                ValueType = ParameterValueType.Absolute;

                RaisePropertyChanged(() => SelectedAbsolutePeriodYear); // Raised after ValueType to ensure ViewModel is in correct state when firing 
                OnSelectedValueChanged();
            }
        }

        /// <summary>
        /// Gets the Cell Reference Address for the Cell whose contents have been selected.
        /// </summary>
        public ICellReference CellReference
        {
            get { return _cellReference; }
            set
            {
                // Assigning null still sets the type to Reference, and Value is then cleared
                // rather than left with the old text.
                _cellReference = value;
                ValueType = ParameterValueType.Reference;

                RaisePropertyChanged(() => CellReference); // Raised after ValueType to ensure ViewModel is in correct state when firing 
                OnSelectedValueChanged();
            }
        }

        /// <summary>
        /// Populates the Absolute Period Range Prefix comboBox and Absolute Period Range Years comboBox set with the value from the parameter Value.
        /// </summary>
        /// <param name="parameterSource">The parameter whose value will be set in the comboBox.</param>
        public virtual void Populate(IParameter parameterSource)
        {
            // A set value is parsed; an unset source resets to the defaults with the type Unset.
            if (parameterSource.IsValueSet)
            {
                StringWrapper inputValue = new StringWrapper(parameterSource.DisplayValue);

                // Quoted text is read as a literal period such as "Q12024": the last four
                // characters are the year ("2024") and the rest is the prefix ("Q1"). Text shorter
                // than four characters leaves the selections and Value as they were.
                if (inputValue.IsDoubleQuoted)
                {
                    string parameterValue = inputValue.ToString(StringDisplayFormat.Unquoted).Trim();
                    if (parameterValue.Length < 4) { return; }

                    string parameterYearValue = parameterValue.Substring(parameterValue.Length - 4, 4);
                    string parameterPrefixType = parameterValue.Substring(0, (parameterValue.Length - 4));

                    // The prefix match ignores case; the year match is exact ordinal. If either is
                    // missing, that selection is left as it was.
                    ListBoxItem absolutePeriodTypePrefix = AbsolutePeriodPrefixes.FirstOrDefault(prefixes => string.Compare(prefixes.Value, parameterPrefixType, true) == 0);
                    ListBoxItem absolutePeriodYear = AbsolutePeriodYears.FirstOrDefault(years => years.Value == parameterYearValue);

                    if (absolutePeriodTypePrefix != null)
                    {
                        // Each setter switches to Absolute and rebuilds Value, so Value ends up
                        // from the current pair even if only one part matched.
                        SelectedAbsolutePeriodPrefix = absolutePeriodTypePrefix;
                    }

                    if (absolutePeriodYear != null)
                    {
                        SelectedAbsolutePeriodYear = absolutePeriodYear;
                    }
                }
                else
                {
                    // Unquoted text is treated as a cell address. If it does not parse, nothing
                    // changes and the previous state and Value remain.
                    ICellReference cellReference = null;
                    if (ServiceLocator.Current.GetInstance<ICellReferenceProvider>().TryParse(parameterSource.DisplayValue, out cellReference))
                    {
                        CellReference = cellReference;
                    }
                }
            }
            else
            {
                Reset(false);
            }
        }

        /// <summary>
        /// Migrates the selected value from another view model to this view model.
        /// </summary>
        /// <param name="from">The view model containing the selected value to be migrated.</param>
        public virtual void MigrateSelection(IParameterViewModel from)
        {
            // Any model implementing the period interface is accepted, including start and end
            // variants.
            var fromVm = from as IAbsolutePeriodTypeViewModel;

            if (fromVm != null)
            {
                SuspendPropertyChanges();
                try
                {
                    // The year and prefix are copied only when an equal item exists in this
                    // model's own lists, so items from other lists are not adopted.
                    var fromYearValue = AbsolutePeriodYears.FirstOrDefault(i => i.Equals(fromVm.SelectedAbsolutePeriodYear));
                    var fromPrefixValue = AbsolutePeriodPrefixes.FirstOrDefault(i => i.Equals(fromVm.SelectedAbsolutePeriodPrefix));

                    if (fromYearValue != null)
                    {
                        SelectedAbsolutePeriodYear = fromYearValue;
                    }

                    if (fromPrefixValue != null)
                    {
                        SelectedAbsolutePeriodPrefix = fromPrefixValue;
                    }

                    // The reference is always copied, even when null, which sets ValueType to
                    // Reference for the moment; the lines after restore the real type.
                    CellReference = fromVm.CellReference;

                    // An Unset source is mapped to Absolute, because Unset would make
                    // OnSelectedValueChanged throw.
                    if (fromVm.ValueType == ParameterValueType.Absolute ||
                            fromVm.ValueType == ParameterValueType.Reference)
                    {
                        ValueType = fromVm.ValueType;
                    }
                    else
                    {
                        ValueType = ParameterValueType.Absolute;
                    }
                }
                finally
                {
                    ResumePropertyChanges();
                }
            }
        }

        /// <summary>
        /// Resets the model by resetting the Selected Parameters to its default value.
        /// </summary>
        /// <param name="selectDefault">Bool indicating the default value</param>
        public virtual void Reset(bool selectDefault = false)
        {
            // Restoring the defaults through the setters flips the type to Absolute and fills
            // Value as a side effect.
            SelectedAbsolutePeriodPrefix = _defaultAbsolutePeriodPrefix;
            SelectedAbsolutePeriodYear = _defaultAbsolutePeriodYear;

            if (selectDefault)
            {
                ValueType = ParameterValueType.Absolute;
            }
            else
            {
                // The field is written directly to skip the ValueType setter, which would throw
                // for Unset, and Value is then emptied by hand.
                _selectedValueType = ParameterValueType.Unset;

                Value.ClearValue();

                RaisePropertyChanged(() => Value);
                RaisePropertyChanged(() => ValueType);
            }
        }

        #endregion

        #region Properties

        /// <summary>
        /// Gets the ParameterDisplay for the current view model; donates definition to set of protected methods.
        /// </summary>        
        protected ParameterDisplay ParameterDisplay
        {
            get
            {
                return this._parameterDisplay;
            }
        }

        #endregion

        #region Protecded Methods

        /// <summary>
        /// Rebuilds Value from the current type. Only Absolute and Reference are handled; any other
        /// type, including Unset, throws.
        /// </summary>
        protected virtual void OnSelectedValueChanged()
        {
            switch (ValueType)
            {
                case ParameterValueType.Absolute:
                    // Set the selected value for the ViewModel's Value 
                    Value.DisplayValue = GetAbsolutePeriodValue();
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

        #region Private Methods

        private string GetAbsolutePeriodValue()
        {
            // An incomplete pair gives an empty string instead of a half-built period.
            if (SelectedAbsolutePeriodPrefix == null || SelectedAbsolutePeriodYear == null) { return string.Empty; }

            // The prefix and year are joined and double-quoted, e.g. prefix "Q1" and year "2024"
            // give "Q12024" in quotes; this is the form Populate parses back.
            var value = new StringWrapper(SelectedAbsolutePeriodPrefix.Value + SelectedAbsolutePeriodYear.Value, StringDisplayFormat.DoubleQuoted);
            return value.ToString();
        }

        #endregion
    }
}
