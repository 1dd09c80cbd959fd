using System;
using System.Collections.Generic;
using System.Linq;

using Microsoft.Practices.ServiceLocation;

using FENDALIO.Logging;
using FENDALIO.OfficeWrappers;

using LanbeLio.OfficeFormula.UI.Windows.Behaviors;
using LanbeLio.OfficeFormulas.Parameters;

using LanbeLio.OfficeFormulas.Functions;

using LanbeLio.OfficeFormulas.Builder.Models;
using LanbeLio.OfficeFormulas.Builder.Models.Controls;

namespace LanbeLio.OfficeFormulas.Builder.ViewModels.ParametersViewModels
{
    /// <summary>
    /// Represents a view model that is backed by a <see cref="RangeReferenceDisplay">RangeReference display object</see>.
    /// </summary>
    public class RangeReferenceViewModel : BaseParametersViewModel, IRangeReferenceViewModel
    {
        #region Fields

        /// <summary>
        /// The name of this class for logging purposes.
        /// </summary>
        public const string ClassName = "RangeReferenceViewModel";

        /// <summary>
        /// A single range reference; Value holds the address produced by
        /// RelativeAddressToString(false).
        /// </summary>
        private List<IParameterViewModel> _parameters;
        private ParameterDisplay _parameterDisplay;

        private IParameter _selectedValue;

        private ICellReference _cellReference;

        private ParameterValueType _selectedValueType;

        #endregion

        #region Constructor

        /// <summary>
        /// Initializes a new instance of the RangeReferenceViewModel class.
        /// </summary>
        /// <param name="display">The display settings for this model.</param>
        public RangeReferenceViewModel(ParametersViewDisplay display, ControlDisplayContextProvider controlContextProvider)
            : base(display,  controlContextProvider)
        {
            // If the display lookup fails, _parameterDisplay stays null and ParameterId will throw
            // NullReferenceException later.
            try
            {
                this._parameterDisplay = this.GetParameterDisplay(ParameterDisplayId.General);
            }
            catch (Exception e)
            {
                Microsoft.Practices.ServiceLocation.ServiceLocator.Current.GetInstance<ILogger>().Error(e);
            }

            this._selectedValueType = ParameterValueType.Unset;
            this._selectedValue = new Parameter();
        }

        #endregion

        #region Implementation of IRangeReferenceViewModel

        /// <summary>
        /// Gets or sets the selected Range reference to be passed as a parameter.
        /// </summary>
        public ICellReference RangeReference
        {
            get { return _cellReference; }
            set
            {
                _cellReference = value;
                // Null is accepted and ends up clearing Value instead of leaving stale text.
                ValueType = ParameterValueType.Reference;

                RaisePropertyChanged(() => RangeReference); // Raised after ValueType to ensure ViewModel is in correct state when firing 
                OnSelectedParameterValueChanged();
            }
        }

        #endregion

        #region Implementation of BaseParametersViewModel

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

        #region Implementation of IParameterViewModel

        /// <summary>
        /// Gets the Value for the current Parameter
        /// </summary>
        public IParameter Value { get { return _selectedValue; } }

        /// <summary>
        /// Gets or sets the selected value type for this view model.
        /// </summary>
        /// <exception cref="ArgumentException">Thrown when an attempt is made to set the value to a non-supported value</exception>
        public ParameterValueType ValueType
        {
            get { return _selectedValueType; }
            set
            {
                if (_selectedValueType != value)
                {
                    _selectedValueType = value;
                    RaisePropertyChanged(() => ValueType);

                    OnSelectedParameterValueChanged();
                }
            }
        }

        /// <summary>
        /// Gets the parameter ID for the current view model.
        /// </summary>
        /// <remarks><see cref="ParameterDisplay.ParameterId">Learn more by reading about the ParameterDisplay.ParameterId Property.</see></remarks>
        public int ParameterId
        {
            // This reads through the display on each call instead of caching the id, so it depends
            // on the constructor having found a display.
            get { return _parameterDisplay.ParameterId; }
        }

        /// <summary>
        /// Populates the Range Reference->text box set with the value from the parameter Value.
        /// </summary>
        /// <param name="parameterSource">The parameter whose value will be set in the textbox.</param>
        public void Populate(IParameter parameterSource)
        {
            if (parameterSource.IsValueSet)
            {
                StringWrapper inputValue = new StringWrapper(parameterSource.DisplayValue);

                // Quoted text is ignored and leaves the current state unchanged; only unquoted
                // text is parsed as a range.
                if (!inputValue.IsDoubleQuoted)
                {
                    ICellReference rangeReference = null;
                    if (ServiceLocator.Current.GetInstance<IRangeReferenceProvider>().TryParse(parameterSource.DisplayValue, out rangeReference))
                    {
                        RangeReference = rangeReference;
                    }
                    else
                    {
                        // Unparseable text resets the model to Unset, unlike the cell models,
                        // which keep their previous value.
                        Reset(false);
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
        public void MigrateSelection(IParameterViewModel from)
        {
            var fromVm = from as IRangeReferenceViewModel;

            if (fromVm != null)
            {
                SuspendPropertyChanges();
                try
                {
                    // This sets the type to Reference even when the source is Unset; the next line
                    // then copies the source type.
                    RangeReference = fromVm.RangeReference;

                    // Set after selection so property change isn't flooded (OnSelectedParameterValueChanged)
                    if (fromVm.ValueType == ParameterValueType.Unset)
                    {
                        Reset(false);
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
        /// Resets the model by resetting the Selected Parameter to its default value.
        /// </summary>
        /// <param name="selectDefault">Set to true to select a default for this view model.</param>
        public void Reset(bool selectDefault = false)
        {
            // Only Reference is valid here, so selecting a default means an empty Reference with a
            // cleared Value.
            _cellReference = null;

            if (selectDefault)
            {
                ValueType = ParameterValueType.Reference;
                OnSelectedParameterValueChanged();
            }
            else
            {
                // The field is written directly because the setter would throw for Unset.
                _selectedValueType = ParameterValueType.Unset;

                Value.ClearValue();

                RaisePropertyChanged(() => Value);
                RaisePropertyChanged(() => ValueType);
            }
        }

        #endregion

        #region Protected Methods

        /// <summary>
        /// Called when the Value property has changed.
        /// </summary>
        protected virtual void OnSelectedParameterValueChanged()
        {
            // Reference is the only type supported; Unset and all others throw ArgumentException.
            switch (ValueType)
            {
                case ParameterValueType.Reference:
                    // Set the selected Cell Reference for the ViewModel's Value 
                    if (RangeReference == null)
                    {
                        Value.ClearValue();
                    }
                    else
                    {
                        Value.DisplayValue = RangeReference.RelativeAddressToString(false);
                    }
                    break;
                default:
                    throw new ArgumentException("ValueType = " + ValueType + " is not supported.");
            }

            RaisePropertyChanged(() => Value);
        }

        #endregion
    }
}
