/*
 * Manages one text parameter that holds either a literal string typed by the user or a worksheet
 * cell reference, and keeps a single IParameter value in step with whichever mode is active.
 * Setting InputText or CellReference switches ValueType and then rebuilds Value through
 * OnSelectedParameterValueChanged, which quotes literal text or writes the reference's text.
 * Populate reads an existing parameter back into these fields. MigrateSelection copies another
 * text view model's state with property changes suspended. Reset restores the default text in
 * either Unset or General mode.
 */
namespace LanbeLio.OfficeFormulas.Builder.ViewModels.ParametersViewModels
{
    #region using
    using System;
    using System.ComponentModel;
    using System.Collections.Generic;
    using FENDALIO.OfficeWrappers;
    using LanbeLio.OfficeFormula.UI.Windows.Behaviors;
    using LanbeLio.OfficeFormulas.Builder;
    using LanbeLio.OfficeFormulas.Builder.Models;
    using LanbeLio.OfficeFormulas.Builder.Models.Controls;
    using LanbeLio.OfficeFormulas.Parameters;
    using Microsoft.Practices.Prism.Commands;
    using Microsoft.Practices.ServiceLocation;
    using FENDALIO.Logging;
    using MITEZA.OfficeUi;
    #endregion

    /// <summary>
    /// View Model for Text parameters.
    /// </summary>
    public class TextViewModel : BaseParametersViewModel, ITextViewModel
    {
        #region private fields
        /// <summary>
        /// Class name.
        /// </summary>
        public const string ClassName = "TextViewModel";
        //
        private List<IParameterViewModel> _parameters;
        //
        private ParameterDisplay _parameterDisplay;
        // 
        private string _defaultValue;
        //
        private string _inputText;
        //
        private IParameter _selectedValue;
        //
        private ICellReference _cellReference;
        //
        private ParameterValueType _selectedValueType;
        #endregion

        #region ctor
        /// <summary>
        /// Initializes a new instance of the <see cref="TextViewModel"/> class.
        /// </summary>
        /// <param name="display">A <see cref="ParametersViewDisplay"/> object.</param>
        /// <param name="controlContextProvider">The control display context provider.</param>
        public TextViewModel(ParametersViewDisplay display, ControlDisplayContextProvider controlContextProvider) :
            base(display, controlContextProvider)
        {
            try
            {
                // GetParameterDisplay throws ArgumentException when no General display exists; the
                // catch below only logs it, leaving _parameterDisplay and the default text null.
                _parameterDisplay = this.GetParameterDisplay(ParameterDisplayId.General);
                // The control's default text seeds both the current input and the value that Reset
                // restores.
                _inputText = _defaultValue = this.ContextProvider.GetControlDisplay<TextBoxDisplay>(_parameterDisplay.ControlDisplayContextId, ControlDisplayId.GeneralText).DefaultValue;
            }
            catch (Exception ex)
            {
                ServiceLocator.Current.GetInstance<ILogger>().Error(ex);
            }

            // These run after the try block, so Value is still created in Unset mode even when the
            // display lookup fails.
            _selectedValueType = ParameterValueType.Unset;
            _selectedValue = new Parameter();
        }
        #endregion

        #region public properties
        /// <summary>
        /// Gets or sets the input text.
        /// </summary>
        public string InputText
        {
            get { return _inputText; }
            set
            {
                // The mode check means entering unchanged text still switches the model into
                // General mode, for example retyping the current text while a cell reference is
                // selected.
                if (_inputText != value || this.ValueType != ParameterValueType.General)
                {
                    // The text is stored before the type changes, because the ValueType setter may
                    // itself rebuild Value and must see the new text.
                    _inputText = value;
                    this.ValueType = ParameterValueType.General;
                    this.RaisePropertyChanged<string>(() => this.InputText);
                    this.OnSelectedParameterValueChanged();
                }
            }
        }

        /// <summary>
        /// Gets or sets the cell reference.
        /// </summary>
        public ICellReference CellReference
        {
            get { return _cellReference; }
            set
            {
                // There is no equality check, so every assignment, including null, forces
                // Reference mode and rebuilds Value; with null, Value is cleared.
                _cellReference = value;
                this.ValueType = ParameterValueType.Reference;
                this.RaisePropertyChanged<ICellReference>(() => this.CellReference);
                this.OnSelectedParameterValueChanged();
            }
        }

        /// <summary>
        /// Gets a list containing itself.
        /// </summary>
        public override List<IParameterViewModel> Parameters
        {
            get 
            {
                if (_parameters == null)
                {
                    // Built once on first access and holds only this instance.
                    _parameters = new List<IParameterViewModel>() { this };
                }

                return _parameters;
            }
        }

        /// <summary>
        /// Gets a IParamater instance that represents the ViewModel's value. 
        /// </summary>
        public IParameter Value
        {
            // The same IParameter instance is changed in place for the model's lifetime, so anyone
            // holding it sees later edits.
            get { return _selectedValue; }
        }

        /// <summary>
        /// Gets or sets an <see cref="ParameterValueType"/> instance.
        /// </summary>
        public ParameterValueType ValueType
        {
            get { return _selectedValueType; }
            set
            {
                // Only a real change acts: Unset clears Value, and any other type rebuilds it from
                // the current text or reference.
                if (_selectedValueType != value)
                {
                    _selectedValueType = value;
                    this.RaisePropertyChanged<ParameterValueType>(() => this.ValueType);
                    if (value == ParameterValueType.Unset)
                    {
                        this.Value.ClearValue();
                        this.RaisePropertyChanged<IParameter>(() => this.Value);
                    }
                    else
                    {
                        this.OnSelectedParameterValueChanged();
                    }
                }
            }
        }

        /// <summary>
        /// Gets the parameter id.
        /// </summary>
        public Int32 ParameterId
        {
            get { return _parameterDisplay.ParameterId; }
        }
        #endregion

        #region public methods
        /// <summary>
        /// Populates the view model with the parameter source.
        /// </summary>
        /// <param name="parameterSource">The paramter source.</param>
        public void Populate(IParameter parameterSource)
        {
            // A source with no value set falls through to Reset.
            if (parameterSource.IsValueSet)
            {
                StringWrapper sw = new StringWrapper(parameterSource.DisplayValue);
                if (sw.IsDoubleQuoted)
                {
                    // A value shown as "abc" puts abc into InputText and selects General mode.
                    this.InputText = sw.ToString(StringDisplayFormat.Unquoted);
                    return;
                }

                ICellReference cellReference;
                // Unquoted values are tried as a cell reference through the registered
                // ICellReferenceProvider; text that is neither quoted nor a reference resets the
                // model.
                if (ServiceLocator.Current.GetInstance<ICellReferenceProvider>().TryParse(parameterSource.DisplayValue, out cellReference))
                {
                    this.CellReference = cellReference;
                    return;
                }
            }

            this.Reset();
        }

        /// <summary>
        /// Migrates the selection.
        /// </summary>
        /// <param name="from">The from.</param>
        public void MigrateSelection(IParameterViewModel from)
        {
            ITextViewModel fromVm = from as ITextViewModel;
            if (fromVm != null)
            {
                this.SuspendPropertyChanges();

                // The finally block makes sure ResumePropertyChanges runs even if one of the
                // setters throws.
                try
                {
                    // The order matters: CellReference selects Reference mode and InputText then
                    // selects General, so both fields are copied; the last line restores the
                    // source's actual mode, and an Unset source clears Value.
                    this.CellReference = fromVm.CellReference;
                    this.InputText = fromVm.InputText;
                    this.ValueType = fromVm.ValueType;
                }
                finally
                {
                    this.ResumePropertyChanges();
                }
            }
        }

        /// <summary>
        /// Clears the current value and/or selection.
        /// </summary>
        /// <param name="selectDefault">[Optional] True if the default value should be selected after the model is cleared.</param>
        public void Reset(Boolean selectDefault = false)
        {
            // The fields are written directly, so no mode switch or notification happens until the
            // ValueType handling below.
            _cellReference = null;
            _inputText = _defaultValue;
            if (selectDefault)
            {
                // When the mode is already General, the ValueType setter would do nothing, so
                // Value is rebuilt explicitly from the restored default text.
                if (this.ValueType == ParameterValueType.General)
                {
                    this.OnSelectedParameterValueChanged();
                }
                else
                {
                    this.ValueType = ParameterValueType.General;
                }
            }
            else
            {
                // If the mode is already Unset, the ValueType setter does nothing and
                // Value stays cleared.
                this.ValueType = ParameterValueType.Unset;
            }
        }
        #endregion

        #region protected methods
        /// <summary>
        /// Invoked when the selected <see cref="ParameterValueType"/> and/or <see cref="CellReference"/> changes.
        /// </summary>
        protected virtual void OnSelectedParameterValueChanged()
        {
            // Within this class, every caller selects General or Reference before calling this
            // method, so the default branch is not reached through the members shown.
            switch (this.ValueType)
            {
                case ParameterValueType.General:
                    // Literal text is stored double-quoted, so abc becomes "abc", which Populate
                    // later recognizes as text rather than a cell reference.
                    this.Value.DisplayValue = new StringWrapper(this.InputText, StringDisplayFormat.DoubleQuoted).ToString();
                    break;
                case ParameterValueType.Reference:
                    if (this.CellReference == null)
                    {
                        // Reference mode with no reference leaves Value cleared instead of keeping
                        // the previous text.
                        this.Value.ClearValue();
                    }
                    else
                    {
                        this.Value.DisplayValue = this.CellReference.ToString();
                    }
                    break;
                default:
                    // Any other value type is rejected with ArgumentException, naming the type in
                    // the message.
                    throw new ArgumentException("ValueType = " + this.ValueType.ToString() + " is not supported.");
            }

            // Raised once for either branch, so listeners re-read Value after its DisplayValue or
            // cleared state changes.
            this.RaisePropertyChanged<IParameter>(() => this.Value);
        }
        #endregion
    }
}
