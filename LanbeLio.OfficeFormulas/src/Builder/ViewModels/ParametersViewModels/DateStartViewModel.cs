/*
 * Extends the date parameter view model so a start date can also be given as a relative value
 * built from an offset list item and a unit list item. Picking an offset or unit switches
 * ValueType to Relative and rewrites Value as the quoted concatenation of both item values.
 * Absolute dates and cell references are left to DateViewModel. Populate sends quoted parsable
 * dates and unquoted text to the base and splits other quoted text into offset and unit.
 * MigrateSelection and Reset set the relative selections first and then call the base, whose later
 * ValueType handling decides the final type.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Text.RegularExpressions;
using Microsoft.Practices.ServiceLocation;

namespace LanbeLio.OfficeFormulas.Builder.ViewModels.ParametersViewModels
{
    using Parameters;

    using LanbeLio.OfficeFormulas.Builder.Models;
    using LanbeLio.OfficeFormulas.Builder.Models.Controls;

    public class DateStartViewModel : DateViewModel, IDateStartViewModel
    {
        /// <summary>
        /// Created by the first Populate that needs it and shared by every instance; for the
        /// whitespace-free text -1Month the greedy offset group takes -1 and the unit group takes
        /// Month.
        /// </summary>
        private static Regex _populateRelativeStartDateRegex;

        private List<IParameterViewModel> _parameters;

        /// <summary>
        /// Items of the offset list box from the control display; stays null if the constructor's
        /// lookup throws.
        /// </summary>
        private List<ListBoxItem> _relativeDateOffsets;

        private List<ListBoxItem> _relativeDateUnits;

        private ListBoxItem _selectedOffset;

        private ListBoxItem _selectedUnit;

        /// <summary>
        /// Defaults are kept apart from the selections so Reset can restore them after the user
        /// changes the lists.
        /// </summary>
        private ListBoxItem _defaultOffset;

        private ListBoxItem _defaultUnit;

        /// <summary>
        /// Initializes a new instance of the <see cref="DateStartViewModel"/> class.
        /// </summary>
        /// <param name="display">The display.</param>
        public DateStartViewModel(ParametersViewDisplay display, ControlDisplayContextProvider controlContextProvider) : 
            base (display, ParameterDisplayId.Start, controlContextProvider)
        {
            // The base constructor has already run, so ParameterDisplay holds the Start parameter
            // display, and its context id is used for both list lookups.
            try
            {
                // Offset ListBox
                var relativeDateOffsetDisplay =
                    ContextProvider.GetControlDisplay<ListBoxDisplay>(ParameterDisplay.ControlDisplayContextId,
                        ControlDisplayId.StartDateOffsetList);
                _relativeDateOffsets = relativeDateOffsetDisplay.Items;
                // Fields are written directly rather than through the setters, so construction
                // neither switches ValueType to Relative nor writes Value; ValueType stays Unset
                // as the base constructor left it.
                _selectedOffset = _defaultOffset = relativeDateOffsetDisplay.DefaultItem;

                // Unit ListBox
                var relativeDateUnitDisplay =
                    ContextProvider.GetControlDisplay<ListBoxDisplay>(ParameterDisplay.ControlDisplayContextId,
                        ControlDisplayId.StartDateUnitsList);
                _relativeDateUnits = relativeDateUnitDisplay.Items;
                _selectedUnit = _defaultUnit = relativeDateUnitDisplay.DefaultItem;
            }
            catch (Exception instantiationDisplayException)
            {
                // A failed lookup is logged and swallowed, leaving any list and default fields not
                // yet assigned at null.
                var logger = ServiceLocator.Current.GetInstance<FENDALIO.Logging.ILogger>();
                logger.Error(instantiationDisplayException);
            }
        }

        /// <summary>
        /// Gets the parameter.
        /// </summary>
        /// <value>The parameters collection.</value>
        public override List<IParameterViewModel> Parameters
        {
            get { return _parameters ?? (_parameters = new List<IParameterViewModel> {this}); }
        }

        public List<ListBoxItem> RelativeDateOffsets
        {
            get
            {
                return _relativeDateOffsets;
            }
        }

        public ListBoxItem SelectedRelativeDateOffset
        {
            get { return _selectedOffset; }
            set
            {
                _selectedOffset = value;

                // The type is set before the explicit call because the ValueType setter recomputes
                // Value only when the type changes; the call below covers the case where it was
                // already Relative.
                ValueType = ParameterValueType.Relative;
                RaisePropertyChanged(() => SelectedRelativeDateOffset);

                OnSelectedValueChanged();
            }
        }

        public List<ListBoxItem> RelativeDateUnits
        {
            get
            {
                return _relativeDateUnits;
            }
        }

        public ListBoxItem SelectedRelativeDateUnit
        {
            get { return _selectedUnit; }
            set
            {
                _selectedUnit = value;

                // Same order as the offset setter: switch to Relative first, then recompute Value
                // from both selections.
                ValueType = ParameterValueType.Relative;
                RaisePropertyChanged(() => SelectedRelativeDateUnit);

                OnSelectedValueChanged();
            }
        }

        public override void Populate(IParameter parameterSource)
        {
            DateTime startDate;

            // Parse the value of the parameter, and update the UI.
            if (parameterSource.IsValueSet)
            {
                // Quoted text is either an absolute date or a relative value; unquoted text goes
                // to the base, which tries it as a cell reference.
                var value = new StringWrapper(parameterSource.DisplayValue);
                if (value.IsDoubleQuoted)
                {
                    var unquotedValue = value.ToString(StringDisplayFormat.Unquoted);

                    // A parsable date is handed to the base, which stores the unquoted text in
                    // InputDate and so selects the General type.
                    if (DateTime.TryParse(unquotedValue, out startDate))
                    {
                        base.Populate(parameterSource);
                        return;
                    }

                    string possibleRelativeDateValue = unquotedValue.StripWhitespace();

                    // Create a regex to pull out the integer offset and units from a string date.
                    if (_populateRelativeStartDateRegex == null)
                    {
                        _populateRelativeStartDateRegex =
                            new Regex(@"(?<offset>^[-+0-9]*)(?<unit>\w+$)");
                    }

                    Match populateRelativeStartDateMatch = _populateRelativeStartDateRegex.Match(possibleRelativeDateValue);

                    if (populateRelativeStartDateMatch.Success)
                    {
                        string possibleOffset = populateRelativeStartDateMatch.Groups["offset"].ToString();
                        string possibleUnit = populateRelativeStartDateMatch.Groups["unit"].ToString();
                        // Both groups are matched case-insensitively against list item values, so
                        // -1month finds items whose values are -1 and Month if such items exist.
                        ListBoxItem newStartOffset = RelativeDateOffsets.FirstOrDefault(i => String.Compare(i.Value, possibleOffset, true) == 0);
                        ListBoxItem newStartUnit = RelativeDateUnits.FirstOrDefault(i => String.Compare(i.Value, possibleUnit, true) == 0);

                        // Only found items are applied, and each assignment switches to Relative
                        // and rewrites Value; if neither is found, the earlier state stays as it
                        // was.
                        if (newStartOffset != null)
                            SelectedRelativeDateOffset = newStartOffset;
                        if (newStartUnit != null)
                            SelectedRelativeDateUnit = newStartUnit;
                    }
                    else
                    {
                        // The double-quoted string was not parsed.
                        Reset();
                        // Quoted text that is neither a date nor an offset and unit pair returns
                        // to the defaults with an Unset, cleared Value.
                        return;
                    }
                } 
                else
                {
                    base.Populate(parameterSource);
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
        public override void MigrateSelection(IParameterViewModel from)
        {
            // Only another start-date view model can supply relative selections; any other source
            // leaves this instance untouched.
            var fromVm = from as IDateStartViewModel;
            if (fromVm != null)
            {
                // Notifications stay suspended until the finally block, so a throwing setter still
                // resumes them; the base call suspends again inside this bracket.
                SuspendPropertyChanges();
                try
                {
                    // Unit ListBox
                    ListBoxItem newStartUnit = RelativeDateUnits.FirstOrDefault(i => i.Equals(fromVm.SelectedRelativeDateUnit));
                    // Items are matched with Equals against the source's selections, so a
                    // selection missing from this list is skipped and the current one kept.
                    ListBoxItem newStartOffset = RelativeDateOffsets.FirstOrDefault(i => i.Equals(fromVm.SelectedRelativeDateOffset));

                    // The relative selections are applied before the base call because the base
                    // copies the source's ValueType last, replacing the Relative type these
                    // setters select.
                    if (newStartUnit != null)
                    {
                        SelectedRelativeDateUnit = newStartUnit;
                    }

                    // Offset ListBox
                    if (newStartOffset != null)
                    {
                        SelectedRelativeDateOffset = newStartOffset;
                    }

                    // Inherited from the DateViewModel.
                    base.MigrateSelection(from);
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
        /// <param name="selectDefault">
        /// A value indicating whether to reset to default values, or to clear selections.
        /// </param>
        public override void Reset(bool selectDefault = false)
        {
            // Restoring the defaults computes a relative value, but base.Reset then sets InputDate
            // and forces Unset with a cleared Value, so only the list selections survive.
            SelectedRelativeDateOffset = _defaultOffset;
            SelectedRelativeDateUnit = _defaultUnit;
            base.Reset(selectDefault);
        }

        protected override void OnSelectedValueChanged()
        {
            // Relative is handled here because the base switch throws for every type other than
            // General and Reference.
            if (ValueType == ParameterValueType.Relative)
            {
                Value.DisplayValue = GetRelativeDateValue();
                RaisePropertyChanged(() => Value);
            }
            else
            {
                base.OnSelectedValueChanged();
            }
        }

        private string GetRelativeDateValue()
        {
            // Gives an empty string when either part is missing, for example when a list had no
            // default item.
            if (SelectedRelativeDateOffset == null || SelectedRelativeDateUnit == null)
                return String.Empty;

            // Joins the two item values and wraps them double-quoted, so offset -1 and unit Month
            // give a quoted -1Month that Populate can split back.
            return
                (new StringWrapper(SelectedRelativeDateOffset.Value + SelectedRelativeDateUnit.Value,
                    StringDisplayFormat.DoubleQuoted)).ToString();
        }
    }
}
