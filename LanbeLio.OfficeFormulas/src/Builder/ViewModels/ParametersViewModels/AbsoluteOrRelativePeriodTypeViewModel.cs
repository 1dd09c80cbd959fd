namespace LanbeLio.OfficeFormulas.Builder.ViewModels.ParametersViewModels
{
    #region using
    using System;
    using System.Collections.Generic;
    using System.Linq;
    using LanbeLio.OfficeFormulas.Parameters;
    using LanbeLio.OfficeFormulas.Builder.Models;
    using LanbeLio.OfficeFormulas.Builder.Models.Controls;
    using Microsoft.Practices.Prism.Commands;
    using Microsoft.Practices.ServiceLocation;
    using FENDALIO.Logging;
    using MITEZA.OfficeUi;
    #endregion

    /// <summary>
    /// View Model for AbsoluteOrRelativePeriodType parameters.
    /// </summary>
    public class AbsoluteOrRelativePeriodTypeViewModel : RelativePeriodTypeViewModel, IAbsoluteOrRelativePeriodTypeViewModel
    {
        #region private fields
        /// <summary>
        /// Class name.
        /// </summary>
        public new const string ClassName = "AbsoluteOrRelativePeriodTypeViewModel";
        //
        private List<IParameterViewModel> _parameters;
        //
        private List<ListBoxItem> _absoluatePeriodPrefixes;
        //
        private List<ListBoxItem> _absoluatePeriodYears;
        //
        private ListBoxItem _selectedAbsolutePeriodPrefix;
        //
        private ListBoxItem _selectedAbsolutePeriodYear;
        //
        private ListBoxItem _defaultAbsolutePeriodPrefix;
        //
        private ListBoxItem _defaultAbsolutePeriodYear;
        #endregion

        #region ctor
        /// <summary>
        /// Initializes a new instance of the <see cref="AbsoluteOrRelativePeriodTypeViewModel"/> class.
        /// </summary>
        /// <param name="display">A <see cref="ParametersViewDisplay"/> object.</param>
        /// <param name="controlContextProvider">The control display context provider.</param>
        public AbsoluteOrRelativePeriodTypeViewModel(ParametersViewDisplay display, ControlDisplayContextProvider controlContextProvider) :
            base(display, controlContextProvider)
        {
            // Both lists come from the display context; on failure the error is logged and lists
            // and defaults stay null.
            try
            {
                ListBoxDisplay lbDisplay = this.ContextProvider.GetControlDisplay<ListBoxDisplay>(this.ParameterDisplay.ControlDisplayContextId, ControlDisplayId.AbsolutePeriodPrefixList);
                _absoluatePeriodPrefixes = lbDisplay.Items;
                _selectedAbsolutePeriodPrefix = _defaultAbsolutePeriodPrefix = lbDisplay.DefaultItem;

                lbDisplay = this.ContextProvider.GetControlDisplay<ListBoxDisplay>(this.ParameterDisplay.ControlDisplayContextId, ControlDisplayId.AbsolutePeriodYearList);
                _absoluatePeriodYears = lbDisplay.Items;
                _selectedAbsolutePeriodYear = _defaultAbsolutePeriodYear = lbDisplay.DefaultItem;
            }
            catch (Exception ex)
            {
                ServiceLocator.Current.GetInstance<ILogger>().Error(ex);
            }
        }
        #endregion

        #region public properties
        /// <summary>
        /// Gets a list containing itself.
        /// </summary>
        public override List<IParameterViewModel> Parameters
        {
            get
            {
                if (_parameters == null)
                {
                    // this is a collection of one.
                    _parameters = new List<IParameterViewModel>() { this };
                }

                return _parameters;
            }
        }

        /// <summary>
        /// Gets the list of prefixes available for Absolute period.
        /// </summary>
        public List<ListBoxItem> AbsolutePeriodPrefixes
        {
            get { return _absoluatePeriodPrefixes; }
        }

        /// <summary>
        /// Gets or sets the selected prefix.
        /// </summary>
        public ListBoxItem SelectedAbsolutePeriodPrefix
        {
            get { return _selectedAbsolutePeriodPrefix; }
            set
            {
                _selectedAbsolutePeriodPrefix = value;
                // Picking either part switches the mode to Absolute, including when Reset assigns
                // the defaults.
                this.ValueType = ParameterValueType.Absolute;
                this.RaisePropertyChanged<ListBoxItem>(() => this.SelectedAbsolutePeriodPrefix);
                this.OnSelectedValueChanged();
            }
        }

        /// <summary>
        /// Gets the list of years available for selection.
        /// </summary>
        public List<ListBoxItem> AbsolutePeriodYears
        {
            get { return _absoluatePeriodYears; }
        }

        /// <summary>
        /// Gets or sets the selected year.
        /// </summary>
        public ListBoxItem SelectedAbsolutePeriodYear
        {
            get { return _selectedAbsolutePeriodYear; }
            set
            {
                _selectedAbsolutePeriodYear = value;
                this.ValueType = ParameterValueType.Absolute;
                this.RaisePropertyChanged<ListBoxItem>(() => this.SelectedAbsolutePeriodYear);
                this.OnSelectedValueChanged();
            }
        }
        #endregion

        #region public methods
        /// <summary>
        /// Populates the view model with the parameter source.
        /// </summary>
        /// <param name="parameterSource">The paramter source.</param>
        public override void Populate(IParameter parameterSource)
        {
            if (parameterSource.IsValueSet)
            {
                StringWrapper sw = new StringWrapper(parameterSource.DisplayValue);
                if (sw.IsDoubleQuoted)
                {
                    // The last four characters are taken as the year and the rest as the prefix,
                    // so "FY2023" gives prefix FY and year 2023; values with fewer than four
                    // characters are ignored.
                    string displayValue = sw.ToString(StringDisplayFormat.Unquoted).Trim();
                    if (displayValue.Length < 4)
                    {
                        return;
                    }
                    string year = displayValue.Substring(displayValue.Length - 4, 4);
                    string prefix = displayValue.Substring(0, displayValue.Length - 4);

                    // Prefixes match ignoring case; years must match exactly. Parts without a
                    // match keep their current selection.
                    ListBoxItem prefixItem = this.AbsolutePeriodPrefixes.FirstOrDefault(prefixes => string.Compare(prefixes.Value, prefix, true) == 0);
                    ListBoxItem yearItem = this.AbsolutePeriodYears.FirstOrDefault(years => years.Value == year);

                    if (prefixItem != null)
                    {
                        this.SelectedAbsolutePeriodPrefix = prefixItem;
                    }
                    if (yearItem != null)
                    {
                        this.SelectedAbsolutePeriodYear = yearItem;
                    }
                }
                else
                {
                    // Try to populate the view model as relative period.
                    base.Populate(parameterSource);
                }
            }
            else
            {
                this.Reset();
            }
        }

        /// <summary>
        /// Migrates the selection.
        /// </summary>
        /// <param name="from">The from.</param>
        public override void MigrateSelection(IParameterViewModel from)
        {
            IAbsoluteOrRelativePeriodTypeViewModel fromVm = from as IAbsoluteOrRelativePeriodTypeViewModel;
            if (fromVm != null)
            {
                this.SuspendPropertyChanges();

                try
                {
                    // Items are matched by Equals so this view model's own list instances are
                    // selected rather than the source's.
                    ListBoxItem fromYear = this.AbsolutePeriodYears.FirstOrDefault(i => i.Equals(fromVm.SelectedAbsolutePeriodYear));
                    ListBoxItem fromPrefix = this.AbsolutePeriodPrefixes.FirstOrDefault(i => i.Equals(fromVm.SelectedAbsolutePeriodPrefix));

                    if (fromYear != null)
                    {
                        this.SelectedAbsolutePeriodYear = fromYear;
                    }
                    if (fromPrefix != null)
                    {
                        this.SelectedAbsolutePeriodPrefix = fromPrefix;
                    }

                    // Runs after the absolute parts so the base class can apply the source's mode
                    // over the Absolute mode these setters imply.
                    base.MigrateSelection(from);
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
        public override void Reset(Boolean selectDefault = false)
        {
            // These setters force Absolute mode; base.Reset then sets the final mode.
            this.SelectedAbsolutePeriodPrefix = _defaultAbsolutePeriodPrefix;
            this.SelectedAbsolutePeriodYear = _defaultAbsolutePeriodYear;
            base.Reset(selectDefault);
        }

        /// <summary>
        /// Invoked when the selected <see cref="ParameterValueType"/> and/or <see cref="CellReference"/> changes.
        /// </summary>
        protected override void OnSelectedValueChanged()
        {
            // Only Absolute is handled here; every other mode goes to the relative-period logic.
            if (this.ValueType == ParameterValueType.Absolute)
            {
                this.Value.DisplayValue = this.GetAbsolutePeriodValue();
                this.RaisePropertyChanged<IParameter>(() => this.Value);
            }
            else
            {
                base.OnSelectedValueChanged();
            }
        }        
        #endregion

        #region private methods
        private string GetAbsolutePeriodValue()
        {
            // Without both parts the argument is empty rather than half a period.
            if (this.SelectedAbsolutePeriodPrefix == null || this.SelectedAbsolutePeriodYear == null)
            {
                return string.Empty;
            }

            // Prefix and year are joined and quoted, so FY and 2023 give "FY2023", the form
            // Populate reads back.
            return new StringWrapper(this.SelectedAbsolutePeriodPrefix.Value + this.SelectedAbsolutePeriodYear.Value, StringDisplayFormat.DoubleQuoted).ToString();
        }
        #endregion
    }
}
