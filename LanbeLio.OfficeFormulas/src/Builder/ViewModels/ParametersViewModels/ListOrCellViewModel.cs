using System;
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
    /// Represents a view model that is backed by a <see cref="ListOrCellDisplay">ListOrCell display object</see>.
    /// </summary>
    public class ListOrCellViewModel : ListViewModel, IListOrCellViewModel
    {
        #region Fields

        /// <summary>
        /// The name of this class for logging purposes.
        /// </summary>
        public const string ClassName = "ListOrCellViewModel";

        private ICellReference _cellReference;

        private ParameterValueType _selectedValueType;

        #endregion

        #region Constructor

        /// <summary>
        /// Initializes a new instance of the ListOrCellViewModel class.
        /// </summary>
        /// <param name="display">The display settings for this model.</param>
        public ListOrCellViewModel(ParametersViewDisplay display, ControlDisplayContextProvider controlContextProvider)
            : base(display, controlContextProvider)
        {
            // The model starts Unset, so no Value is produced until a list item or reference is
            // chosen.
            this._selectedValueType = ParameterValueType.Unset;
        }

        #endregion

        #region Implementation of IListOrCellViewModel

        /// <summary>
        /// Gets or sets the selected cell reference to be passed as a parameter.
        /// </summary>
        public ICellReference CellReference
        {
            get { return _cellReference; }
            set
            {
                _cellReference = value;
                // A null reference still sets the type to Reference and clears Value.
                ValueType = ParameterValueType.Reference;

                RaisePropertyChanged(() => CellReference); // Raised after ValueType to ensure ViewModel is in correct state when firing 
                OnSelectedParameterValueChanged();
            }
        }

        #endregion

        #region Overrides of ListViewModel

        /// <summary>
        /// Gets or sets the selected value to be passed as a parameter.
        /// </summary>
        public override ListBoxItem SelectedValue
        {
            get { return base.SelectedValue; }
            set
            {
                // The type is switched to General before the base stores the item, so the base's
                // change handling already sees the list mode.
                ValueType = ParameterValueType.General;
                base.SelectedValue = value;
            }
        }

        /// <summary>
        /// Gets or sets the selected value type for this view model.
        /// </summary>
        /// <exception cref="ArgumentException">Thrown when an attempt is made to set the value to a non-supported value</exception>
        public override ParameterValueType ValueType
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

        #endregion

        #region Overrides of BaseSelectionViewModel

        /// <summary>
        /// Populates the selection control with the value from the parameter Value.
        /// </summary>
        /// <param name="parameterSource">The parameter whose value will be set in the list.</param>
        public override void Populate(IParameter parameterSource)
        {
            if (parameterSource.IsValueSet)
            {
                StringWrapper inputValue = new StringWrapper(parameterSource.DisplayValue);

                // Quoted text is a list literal handled by the base; anything else is tried as a
                // cell reference.
                if (inputValue.IsDoubleQuoted)
                {
                    ValueType = ParameterValueType.General;
                    base.Populate(parameterSource);
                }
                else
                {
                    // The list selection is cleared before a reference is parsed. If parsing
                    // fails, the list stays cleared and the type is not changed.
                    base.Reset();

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
        public override void MigrateSelection(IParameterViewModel from)
        {
            var fromVm = from as IListOrCellViewModel;

            if (fromVm != null)
            {
                SuspendPropertyChanges();
                try
                {
                    if (fromVm.ValueType == ParameterValueType.Unset)
                    {
                        // An Unset source is mirrored by resetting, since the setters cannot hold Unset.
                        Reset(false);
                        return;
                    }

                    // The reference is copied first and switches the type to Reference; the base
                    // then copies the list item, and the source's type is restored last.
                    CellReference = fromVm.CellReference;

                    base.MigrateSelection(from);

                    // Set after selection so property change isn't flooded (OnSelectedParameterValueChanged)
                    ValueType = fromVm.ValueType;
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
        public override void Reset(bool selectDefault = false)
        {
            // The reference field is cleared directly so no Reference notification or Value
            // rebuild happens during reset.
            _cellReference = null;
            base.Reset(selectDefault);

            if (selectDefault)
            {
                ValueType = ParameterValueType.General;
            }
            else
            {
                // The field is written directly because the setter would call
                // OnSelectedParameterValueChanged, which throws for Unset.
                _selectedValueType = ParameterValueType.Unset;

                RaisePropertyChanged(() => ValueType);
            }
        }

        #endregion

        #region Protecded Methods

        /// <summary>
        /// Called when the Value property has changed.
        /// </summary>
        protected override void OnSelectedParameterValueChanged()
        {
            // General hands off to the list base and Reference writes the cell address; Unset and
            // any other type throw.
            switch (ValueType)
            {
                case ParameterValueType.General:
                    base.OnSelectedParameterValueChanged();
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
    }
}
