/*
 * Holds the alignment part of a cell style, with each property kept in a StyleSettingViewModel
 * that carries a value and a checked flag, exposed through bindable properties that raise change
 * notifications. The constructor builds the settings with defaults and can load a list of
 * FormatChange entries, and CaptureCellProperties later applies another list while skipping
 * entries equal to what is held. Setters keep properties consistent: picking a value ticks its
 * setting, wrap text clears shrink-to-fit, and horizontal alignment and indent adjust each other.
 */
using System.Collections.Generic;
using MITEZA.OfficeUi;
using MITEZA.StylesAndCyclesUi.Styles.Validators;
using FENDALIO.OfficeWrappers.OfficeWrapperEnums;
using MITEZA.OfficeToolsManagerBaseUi.SharedViewModels;
using FENDALIO.Interfaces;
using FENDALIO.Settings;
using FENDALIO.Utilities;
using FENDALIO.OfficeWrappers;

namespace MITEZA.StylesAndCyclesUi.Styles
{
    public class AlignmentViewModel : BaseViewModel
    {
        private IStylesAndCyclesAdapter _adapter;
        /// <summary>
        /// Indent value treated as no indent; it is compared as text, so only the exact string "0"
        /// counts as zero.
        /// </summary>
        private const string _defaultIndent = "0";
        public StyleSettingViewModel HorizontalAlignment { get; set; }
        public StyleSettingViewModel VerticalAlignment { get; set; }
        public StyleSettingViewModel Indent { get; set; }
        public StyleSettingViewModel WrapText { get; set; }
        public StyleSettingViewModel ShrinkToFit { get; set; }
        public StyleSettingViewModel Orientation { get; set; }
        public StyleSettingViewModel MergeCells { get; set; }
        public StyleSettingViewModel ReadingOrder { get; set; }
        public StyleSettingViewModel IndentLevel { get; set; }
        public Dictionary<string, string> HorizontalAlignmentList { get; set; }
        public Dictionary<string, string> VerticalAlignmentList { get; set; }
        /// <summary>
        /// Keys are ExcelConstants members, read from the JSON text the adapter returns;
        /// SelectedTextDirection stores its choice as a string.
        /// </summary>
        public Dictionary<ExcelConstants, string> TextDirectionList { get; set; }
        /// <summary>
        /// A null or empty list leaves every setting at the defaults set in
        /// InitializeStyleSettingModelObjects.
        /// </summary>
        public AlignmentViewModel(IStylesAndCyclesAdapter adapter, List<FormatChange> formatChangesList = null)
        {
            this._adapter = adapter;
            HorizontalAlignmentList = QuickKeyCycleDefaultOptions.HorizontalAlignmentStyles;
            VerticalAlignmentList = QuickKeyCycleDefaultOptions.VerticalAlignmentStyles;
            Validator = new AlignmentTabValidator(this._adapter);
            // Starts with validation off; since the field already defaults to false, no change
            // notification is raised here.
            ValidationEnabled = false;
            // ParseJson runs on the adapter's text in the constructor, so a failure to parse
            // surfaces while the view model is being built.
            TextDirectionList = FENDALIO.Utilities.JsonUtilities.ParseJson<Dictionary<ExcelConstants,string>>(this._adapter.GetTextDirectionList());

            // Must run before the list is applied, because every property setter dereferences
            // these setting objects and would throw on null.
            InitializeStyleSettingModelObjects();
            if (formatChangesList != null)
            {
                InitializeStyleSettingModelObjectsWithFormatChangesList(formatChangesList);
            }
        }

        /// <summary>
        /// Each setting gets its property name, its default value and the shared adapter; these
        /// defaults are what an empty list leaves in place.
        /// </summary>
        private void InitializeStyleSettingModelObjects()
        {
            HorizontalAlignment = new StyleSettingViewModel("HorizontalAlignment", "AlignLeft",_adapter);
            VerticalAlignment = new StyleSettingViewModel("VerticalAlignment", "Top", _adapter);
            WrapText = new StyleSettingViewModel("WrapText", "false", _adapter);
            ShrinkToFit = new StyleSettingViewModel("ShrinkToFit", "false", _adapter);
            MergeCells = new StyleSettingViewModel("MergeCells", "false", _adapter);
            Orientation = new StyleSettingViewModel("Orientation", "0",_adapter);
            Indent = new StyleSettingViewModel("Indent", "0", _adapter);
            IndentLevel = new StyleSettingViewModel("IndentLevel", "0", _adapter);
            // Stored as the enum member's name, matching the string form that
            // SelectedTextDirection takes.
            ReadingOrder = new StyleSettingViewModel("ReadingOrder", ExcelConstants.xlContext.ToString(), _adapter);
        }

        /// <summary>
        /// Entries are applied in list order, so a later entry for the same property overwrites an
        /// earlier one.
        /// </summary>
        public void InitializeStyleSettingModelObjectsWithFormatChangesList(List<FormatChange> formatChangesList)
        {
            if (formatChangesList != null && formatChangesList.Count > 0)
            {
                foreach (var singleFormatChange in formatChangesList)
                {
                    // Property names not listed here fall through the switch and are ignored.
                    switch (singleFormatChange.Property)
                    {
                        case "HorizontalAlignment":
                            // "General" has no entry of its own here and is stored as "AlignLeft"
                            // instead.
                            if(singleFormatChange.Value=="General")
                            {
                                SelectedHorizontalAlignment = "AlignLeft";
                            }
                            else
                            {
                                SelectedHorizontalAlignment = singleFormatChange.Value;
                            }
                            // The Selected setter has just ticked the setting; assigning Enabled
                            // afterwards lets the entry's own flag win.
                            IsHorizontalAlignmentChecked = singleFormatChange.Enabled;
                            break;
                        case "VerticalAlignment":
                            SelectedVerticalAlignment = singleFormatChange.Value;
                            IsVerticalAlignmentChecked = singleFormatChange.Enabled;
                            break;
                        // For the three boolean settings only Enabled is read; the setter writes
                        // the stored value from it, so the entry's Value is not used.
                        case "WrapText":
                            IsWrapTextChecked = singleFormatChange.Enabled;
                            break;
                        case "ShrinkToFit":
                            IsShrinkToFitChecked = singleFormatChange.Enabled;
                            break;
                        case "MergeCells":
                            IsMergeCellsChecked = singleFormatChange.Enabled;
                            break;
                        case "Orientation":
                            SpinBoxOrientation = singleFormatChange.Value;
                            IsSpinBoxOrientationChecked = singleFormatChange.Enabled;
                            break;
                        // Order against the HorizontalAlignment entry matters: a non-zero indent
                        // coming after "Center" switches alignment to AlignLeft, while "Center"
                        // coming after an indent resets the indent to "0" and unticks it.
                        case "Indent":
                            SpinBoxIndentLevel = singleFormatChange.Value;
                            IsSpinBoxIndentLevelChecked = singleFormatChange.Enabled;
                            break;
                        case "ReadingOrder":
                            SelectedTextDirection = singleFormatChange.Value;
                            IsTextDirectionChecked = singleFormatChange.Enabled;
                            break;
    }
                }
            }
        }

        /// <summary>
        /// Picking an alignment ticks it and may reset the indent, which is why ResetIndentLevel
        /// reads the new value before the notification goes out.
        /// </summary>
        public string SelectedHorizontalAlignment
        {
            get { return HorizontalAlignment.Value; }
            set
            {
                HorizontalAlignment.Value = value;
                IsHorizontalAlignmentChecked = true;
                ResetIndentLevel(SelectedHorizontalAlignment);
                OnPropertyChanged("SelectedHorizontalAlignment");
            }
        }

        public bool IsHorizontalAlignmentChecked
        {
            get { return HorizontalAlignment.IsChecked; }
            set
            {
                HorizontalAlignment.IsChecked = value;
                OnPropertyChanged("IsHorizontalAlignmentChecked");
            }
        }

        public string SelectedVerticalAlignment
        {
            get { return VerticalAlignment.Value; }
            set
            {
                VerticalAlignment.Value = value;
                IsVerticalAlignmentChecked = true;
                OnPropertyChanged("SelectedVerticalAlignment");
            }
        }
        public bool IsVerticalAlignmentChecked
        {
            get { return VerticalAlignment.IsChecked; }
            set
            {
                VerticalAlignment.IsChecked = value;
                OnPropertyChanged("IsVerticalAlignmentChecked");
            }
        }
        public string SelectedTextDirection
        {
            get { return ReadingOrder.Value; }
            set
            {
                ReadingOrder.Value = value;
                IsTextDirectionChecked = true;
                OnPropertyChanged("SelectedTextDirection");
            }
        }
        public bool IsTextDirectionChecked
        {
            get { return ReadingOrder.IsChecked; }
            set
            {
                ReadingOrder.IsChecked = value;
                OnPropertyChanged("IsTextDirectionChecked");
            }
        }
        public bool IsWrapTextChecked
        {
            get { return WrapText.IsChecked; }
            set
            {
                WrapText.IsChecked = value;
                // bool.ToString writes "True" or "False", so after this the stored text no longer
                // matches the lowercase default "false"; readers use bool.Parse, which accepts
                // both.
                WrapText.Value = value.ToString();
                // Turning wrap on clears shrink-to-fit and its value, so the two are never
                // both enabled from here; turning it off leaves shrink-to-fit as it is.
                if (value)
                {
                    // Value is cleared before IsChecked, because setting Value ticks the setting
                    // again; the change for IsShrinkToFitChecked lets a bound checkbox follow.
                    ShrinkToFit.Value = false.ToString();
                    ShrinkToFit.IsChecked = false;
                    OnPropertyChanged("IsShrinkToFitChecked");
                }
                OnPropertyChanged("IsWrapTextChecked");
            }
        }
        public bool IsShrinkToFitChecked
        {
            get { return ShrinkToFit.IsChecked; }
            set
            {
                ShrinkToFit.IsChecked = value;
                ShrinkToFit.Value = value.ToString();
                OnPropertyChanged("IsShrinkToFitChecked");
            }
        }
        /// <summary>
        /// Unlike wrap text, merging has no effect on any other setting.
        /// </summary>
        public bool IsMergeCellsChecked
        {
            get { return MergeCells.IsChecked; }
            set
            {
                MergeCells.IsChecked = value;
                MergeCells.Value = value.ToString();
                OnPropertyChanged("IsMergeCellsChecked");
            }
        }
        /// <summary>
        /// Setting a non-zero indent forces a compatible alignment: with "Center" selected, setting
        /// "2" switches alignment to AlignLeft and keeps indent at "2", ticked.
        /// </summary>
        public string SpinBoxIndentLevel
        {
            get { return Indent.Value; }
            set
            {
                Indent.Value = value;
                // The recursion ends: AlignLeft passes ResetIndentLevel's check, so that call
                // leaves the indent alone.
                if (Indent.Value != _defaultIndent && SelectedHorizontalAlignment != "AlignLeft" && SelectedHorizontalAlignment != "AlignRight" && SelectedHorizontalAlignment != "Distributed")
                {
                    SelectedHorizontalAlignment = "AlignLeft";
                }
                // Ticking happens after any alignment switch, so the indent ends up ticked even
                // though ResetIndentLevel may have run in between.
                IsSpinBoxIndentLevelChecked = true;
                OnPropertyChanged("SpinBoxIndentLevel");
            }
        }
        public bool IsSpinBoxIndentLevelChecked
        {
            get { return Indent.IsChecked; }
            set
            {
                Indent.IsChecked = value;
                OnPropertyChanged("IsSpinBoxIndentLevelChecked");
            }
        }
        /// <summary>
        /// The value is stored exactly as given; no range is enforced in this setter.
        /// </summary>
        public string SpinBoxOrientation
        {
            get { return Orientation.Value; }
            set
            {
                Orientation.Value = value;
                IsSpinBoxOrientationChecked = true;
                OnPropertyChanged("SpinBoxOrientation");
            }
        }
        public bool IsSpinBoxOrientationChecked
        {
            get { return Orientation.IsChecked; }
            set
            {
                Orientation.IsChecked = value;
                OnPropertyChanged("IsSpinBoxOrientationChecked");
            }
        }

        private bool _validationEnabled;
        /// <summary>
        /// Notifies only on a real change, so assigning the same value twice raises nothing.
        /// </summary>
        public bool ValidationEnabled
        {
            get { return _validationEnabled; }
            set { if (_validationEnabled != value) { _validationEnabled = value; OnPropertyChanged("ValidationEnabled"); } }
        }

        /// <summary>
        /// Only AlignLeft, AlignRight and Distributed keep an indent; for any other alignment, e.g.
        /// "Top"-style or "Center", the indent goes back to "0" and is unticked. Setting "0"
        /// through SpinBoxIndentLevel does not trigger its alignment switch, so this cannot loop.
        /// </summary>
        private void ResetIndentLevel(string selectedHorizontalAlignmentValue)
        {
            if (selectedHorizontalAlignmentValue != "AlignLeft" && selectedHorizontalAlignmentValue != "AlignRight" && selectedHorizontalAlignmentValue != "Distributed")
            {
                SpinBoxIndentLevel = _defaultIndent;
                // Runs after SpinBoxIndentLevel has ticked the indent, so the final state is
                // unticked.
                IsSpinBoxIndentLevelChecked = false;
            }
        }

        /// <summary>
        /// Like the initial load, but each entry is applied only when its value differs from the
        /// current one, so settings that already match keep their checked state.
        /// </summary>
        public void CaptureCellProperties(List<FormatChange> formatChangesList)
        {
            if (formatChangesList != null && formatChangesList.Count > 0)
            {
                foreach (var singleFormatChange in formatChangesList)
                {
                    switch (singleFormatChange.Property)
                    {
                        case "HorizontalAlignment":
                            // Compared before "General" is mapped, so an incoming "General"
                            // differs from a held "AlignLeft" and is applied again as AlignLeft
                            // with the entry's Enabled flag.
                            if(singleFormatChange.Value!=SelectedHorizontalAlignment)
                            {
                                if (singleFormatChange.Value == "General")
                                {
                                    SelectedHorizontalAlignment = "AlignLeft";
                                }
                                else
                                {
                                    SelectedHorizontalAlignment = singleFormatChange.Value;
                                }
                                IsHorizontalAlignmentChecked = singleFormatChange.Enabled;
                            }
                            break;
                        case "VerticalAlignment":
                            if (singleFormatChange.Value != SelectedVerticalAlignment)
                            {
                                SelectedVerticalAlignment = singleFormatChange.Value;
                                IsVerticalAlignmentChecked = singleFormatChange.Enabled;
                            }
                            break;
                        case "WrapText":
                            // bool.Parse ignores case, so "True" and "false" compare correctly;
                            // text that is not a boolean, or null, throws instead of being
                            // skipped.
                            if (bool.Parse(singleFormatChange.Value) != bool.Parse(WrapText.Value))
                            {
                                // When the values differ, the checked state, and with it the
                                // stored value, comes from Enabled, not from the incoming Value.
                                IsWrapTextChecked = singleFormatChange.Enabled;
                            }
                            break;
                        case "ShrinkToFit":
                            if (bool.Parse(singleFormatChange.Value) != bool.Parse(ShrinkToFit.Value))
                            {
                                IsShrinkToFitChecked = singleFormatChange.Enabled;
                            }
                            break;
                        case "MergeCells":
                            if (bool.Parse(singleFormatChange.Value) != bool.Parse(MergeCells.Value))
                            {
                                IsMergeCellsChecked = singleFormatChange.Enabled;
                            }
                            break;
                        case "Orientation":
                            // int.Parse runs first, so non-numeric text throws even when the
                            // current orientation is non-zero. A value below -90 is applied only
                            // if the current orientation is not "0": incoming "-100" is skipped
                            // when "0" is held but taken when "45" is held.
                            if(int.Parse(singleFormatChange.Value) >= -90 || SpinBoxOrientation != "0")
                            {
                                if (singleFormatChange.Value != SpinBoxOrientation)
                                {
                                    SpinBoxOrientation = singleFormatChange.Value;
                                    IsSpinBoxOrientationChecked = singleFormatChange.Enabled;
                                }
                            }
                            break;
                        case "Indent":
                            // Applying a non-zero indent here can also switch the horizontal
                            // alignment to AlignLeft, through the SpinBoxIndentLevel setter.
                            if (singleFormatChange.Value != SpinBoxIndentLevel)
                            {
                                SpinBoxIndentLevel = singleFormatChange.Value;
                                IsSpinBoxIndentLevelChecked = singleFormatChange.Enabled;
                            }
                            break;
                        case "ReadingOrder":
                            if (singleFormatChange.Value != SelectedTextDirection)
                            {
                                SelectedTextDirection = singleFormatChange.Value;
                                IsTextDirectionChecked = singleFormatChange.Enabled;
                            }
                            break;
                    }
                }
            }
        }
    }
}
