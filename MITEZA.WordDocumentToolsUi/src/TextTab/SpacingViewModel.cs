/*
 * Keeps the line spacing rule, the line spacing value and the paragraph before and after spacing
 * of the current selection in step with the document, through the adapter. The constructor builds
 * the menu tools and a table of spacing options keyed by rule, loads the selection once and then
 * listens to SelectionChanged; Dispose removes that handler. Setters push user edits to the
 * document. UpdateSpacing and its helpers write the backing fields directly, so reading the
 * selection never writes back. Choosing a rule resets the value from that option, and typing a
 * value may switch the rule to Multiple.
 */
using System;
using System.Collections.Generic;
using FENDALIO.Interfaces;
using FENDALIO.OfficeWrappers;
using FENDALIO.OfficeWrappers.OfficeWrapperEnums;
using FENDALIO.Utilities;
using MITEZA.Localization;
using MITEZA.OfficeUi.Commands;
using MITEZA.WordDocumentToolsUi.Shared;

namespace MITEZA.WordDocumentToolsUi.TextTab
{
    public class SpacingViewModel : ExpanderContentViewModel, IDisposable
    {
        /// <summary>
        /// Filled directly by UpdateSpacing's TryGetValue. If the document's rule has no entry in
        /// SpacingOptions, it becomes null.
        /// </summary>
        private SpacingOption _selectedSpacingOption = null;
        private double _spacingValue = 0;
        /// <summary>
        /// Null when the document reports a value above 90000; see UpdateBefore.
        /// </summary>
        private double? _beforeValue = null;
        private double? _afterValue = null;

        public SpacingViewModel()
            : this(new Designer.MockDocumentToolsAdapter())
        {
        }

        public SpacingViewModel(IDocumentToolsAdapter adapter)
            : base(adapter)
        {
            IsExpanded = true;

            LineSpacingIconDropdownTool = new WordToolViewModel()
            {
                Caption = ResourceStrings.Word_DocumentTools_LineSpacing,
                ImageSourceUrl = WordImageSourceUrls.LineSpacing32x32
            };
            OneLineSpacingTool = new WordToolViewModel()
            {
                Caption = ResourceStrings.Word_DocumentTools_OneLineSpacing,
                Command = new RelayCommand<object>(OneLineSpacing)
            };
            OnePointFiveLineSpacingTool = new WordToolViewModel()
            {
                Caption = ResourceStrings.Word_DocumentTools_OnePointFiveLineSpacing,
                Command = new RelayCommand<object>(OnePointFiveSpacing)
            };
            TwoLineSpacingTool = new WordToolViewModel()
            {
                Caption = ResourceStrings.Word_DocumentTools_TwoLineSpacing,
                Command = new RelayCommand<object>(TwoLineSpacing)
            };
            TwoPointFiveLineSpacingTool = new WordToolViewModel()
            {
                Caption = ResourceStrings.Word_DocumentTools_TwoPointFiveLineSpacing,
                Command = new RelayCommand<object>(TwoPointFiveLineSpacing)
            };
            ThreeLineSpacingTool = new WordToolViewModel()
            {
                Caption = ResourceStrings.Word_DocumentTools_ThreeLineSpacing,
                Command = new RelayCommand<object>(ThreeLineSpacing)
            };

            // Each option gets its rule, a caption, a starting value and the adapter. AtLeast and
            // Exactly are built with 12 and Multiple with 3.
            SpacingOptions = new Dictionary<WordLineSpacing, SpacingOption> {
				{ WordLineSpacing.Single, new SpacingOption(WordLineSpacing.Single, ResourceStrings.Word_DocumentTools_Single, 1f, adapter) },
				{ WordLineSpacing.OnePointFive, new SpacingOption(WordLineSpacing.OnePointFive, ResourceStrings.Word_DocumentTools_1p5Lines, 1.5f, adapter) },
				{ WordLineSpacing.Double, new SpacingOption(WordLineSpacing.Double, ResourceStrings.Word_DocumentTools_Double, 2f, adapter) },
				{ WordLineSpacing.AtLeast, new SpacingOption(WordLineSpacing.AtLeast, ResourceStrings.Word_DocumentTools_AtLeast, 12f, adapter) },
				{ WordLineSpacing.Exactly, new SpacingOption(WordLineSpacing.Exactly, ResourceStrings.Word_DocumentTools_Exactly, 12f, adapter) },
				{ WordLineSpacing.Multiple, new SpacingOption(WordLineSpacing.Multiple, ResourceStrings.Word_DocumentTools_Multiple, 3f, adapter) },
			};
            // Runs after the table is built, since UpdateSpacing looks the document's rule up in
            // it. It runs before subscribing, so the view starts with the current selection.
            UpdateSpacing(null, null);
            Adapter.SelectionChanged += UpdateSpacing;
        }

        public Dictionary<WordLineSpacing, SpacingOption> SpacingOptions
        {
            get;set;
        }
        public SpacingOption SelectedSpacingOption
        {
            get
            {
                return _selectedSpacingOption;
            }
            set
            {
                _selectedSpacingOption = value;
                OnSpacingRuleChanged();
            }
        }

        private void OnSpacingRuleChanged()
        {
            // Writes the field rather than going through the SpacingValue setter, so picking a
            // rule skips OnSpacingValueChanged and its switch to Multiple. An option value of
            // 1.499 would show as 1.5.
            _spacingValue = Math.Round(SelectedSpacingOption.SpacingValue, 2);
            OnPropertyChanged("SpacingValue");
            SelectedSpacingOption.RunCommand();
            OnPropertyChanged("SelectedSpacingOption");
        }

        public double SpacingValue
        {
            get
            {
                return _spacingValue;
            }
            set
            {
                // Rounded to two decimals before it is sent, so 1.256 becomes 1.26.
                _spacingValue = Math.Round(value, 2);
                OnSpacingValueChanged();
            }
        }

        private void OnSpacingValueChanged()
        {
            // If the current option has ChangeToMultipleOnCustomValue set, the selection moves to
            // Multiple first. The adapter then receives the Multiple rule with the typed value,
            // e.g. 2.5.
            if (_selectedSpacingOption.ChangeToMultipleOnCustomValue)
            {
                _selectedSpacingOption = SpacingOptions[WordLineSpacing.Multiple];
                OnPropertyChanged("SelectedSpacingOption");
            }

            Adapter.SetLineSpacingValue(_selectedSpacingOption.Rule, (float)_spacingValue);
            OnPropertyChanged("SpacingValue");
        }

        public double? BeforeValue
        {
            get
            {
                return _beforeValue;
            }
            set
            {

                // A null value compares false here and takes the else branch, where it is stored
                // but not sent. Negative input is clamped to 0 and 0 is sent, so -3 becomes 0.
                if (value < 0)
                {
                    _beforeValue = 0;
                    Adapter.SetParagraphBeforeValue((float)(_beforeValue ?? 0));
                }
                else
                {
                    _beforeValue = value != null ? Math.Round((double)value, 2) : (double?)null;
                    if (_beforeValue != null)
                        Adapter.SetParagraphBeforeValue((float)_beforeValue.Value);
                }

                OnPropertyChanged("BeforeValue");
            }
        }

        public double? AfterValue
        {
            get
            {
                return _afterValue;
            }
            set
            {
                // Same rules as BeforeValue: negatives become 0, null is stored without reaching
                // the adapter, and other values are rounded to two decimals.
                if (value < 0)
                {
                    _afterValue = 0;
                    Adapter.SetParagraphAfterValue((float)(_afterValue ?? 0));
                }
                else
                {
                    _afterValue = value != null ? Math.Round((double)value, 2) : (double?)null;
                    if (_afterValue != null)
                        Adapter.SetParagraphAfterValue((float)_afterValue.Value);
                }

                OnPropertyChanged("AfterValue");
            }
        }

        public WordToolViewModel LineSpacingIconDropdownTool
        {
            get;
            set;
        }
        public WordToolViewModel OneLineSpacingTool
        {
            get;
            set;
        }
        public WordToolViewModel OnePointFiveLineSpacingTool
        {
            get;
            set;
        }
        public WordToolViewModel TwoLineSpacingTool
        {
            get;
            set;
        }
        public WordToolViewModel TwoPointFiveLineSpacingTool
        {
            get;
            set;
        }
        public WordToolViewModel ThreeLineSpacingTool
        {
            get;
            set;
        }

        private void OneLineSpacing(object param)
        {
            SelectedSpacingOption = SpacingOptions[WordLineSpacing.Single];
        }

        private void OnePointFiveSpacing(object param)
        {
            SelectedSpacingOption = SpacingOptions[WordLineSpacing.OnePointFive];
        }

        private void TwoLineSpacing(object param)
        {
            SelectedSpacingOption = SpacingOptions[WordLineSpacing.Double];
        }

        private void TwoPointFiveLineSpacing(object param)
        {
            // Selecting Multiple first takes the value from that option, which was constructed
            // with 3f. The SpacingValue setter then sends 2.5 with the Multiple rule.
            SelectedSpacingOption = SpacingOptions[WordLineSpacing.Multiple];
            SpacingValue = 2.5;
        }
        private void ThreeLineSpacing(object param)
        {
            // Relies on the Multiple option, constructed with 3f, to supply the value; nothing
            // here sets 3 directly.
            SelectedSpacingOption = SpacingOptions[WordLineSpacing.Multiple];
        }

        public void Dispose()
        {
            // Unsubscribing stops the adapter's event from holding and calling this view model
            // after it is disposed.
            if (Adapter != null)
            {
                Adapter.SelectionChanged -= UpdateSpacing;
            }
        }

        private void UpdateSpacing(object sender, EventArgs e)
        {
            var rule = Adapter.GetLineSpacingRule();
            // TryGetValue writes the field even on a miss. In that case nothing is announced,
            // though the before and after spacing are still refreshed below.
            if (SpacingOptions.TryGetValue(rule, out _selectedSpacingOption))
            {
                // These rules carry a value set in the document, so it is read back and rounded.
                // The other rules take the value held by their option.
                if (rule == WordLineSpacing.Exactly || rule == WordLineSpacing.Multiple || rule == WordLineSpacing.AtLeast)
                {
                    _spacingValue = Math.Round(Adapter.GetLineSpacing(), 2);
                }
                else
                {
                    _spacingValue = _selectedSpacingOption.SpacingValue;
                }
                OnPropertyChanged("SelectedSpacingOption");
                OnPropertyChanged("SpacingValue");
            }

            UpdateBefore(sender, e);
            UpdateAfter(sender, e);
        }

        private void UpdateBefore(object sender, EventArgs e)
        {
            var val = Adapter.GetParagraphBeforeValue();
            // Readings above 90000 are stored as null. Others are rounded to two decimals, so
            // 6.004 becomes 6.
            if (val > 90000)
            {
                _beforeValue = null;
            }
            else
            {
                _beforeValue = Math.Round(val, 2);
            }
            OnPropertyChanged("BeforeValue");
        }

        private void UpdateAfter(object sender, EventArgs e)
        {
            // Same threshold and rounding as UpdateBefore.
            var val = Adapter.GetParagraphAfterValue();
            if (val > 90000)
            {
                _afterValue = null;
            }
            else
            {
                _afterValue = Math.Round(val, 2);
            }
            OnPropertyChanged("AfterValue");
        }
    }
}
