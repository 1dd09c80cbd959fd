/*
 * Exposes the horizontal alignment and indent of the shared EditableStyleViewModel to the
 * alignment tab, along with option lists for horizontal alignment, vertical alignment and text
 * direction. The constructor subscribes to ValueChanged on HorizontalAlignment and Indent, so
 * changes made elsewhere re-raise HorizontalAlignmentValue and IndentValue. The two setters keep
 * the pair consistent. Choosing an alignment for which IsSpecialAlignment is true resets the
 * indent, and entering an indent other than "0" while such an alignment is set resets the
 * alignment.
 */
namespace MITEZA.StylesAndCyclesUi.Styles
{
    using FENDALIO.Interfaces;
    using FENDALIO.OfficeWrappers;
    using OfficeWrapperEnums = FENDALIO.OfficeWrappers.OfficeWrapperEnums;
    using FENDALIO.Settings;
    using FENDALIO.Utilities;
    using System.Collections.Generic;
    using System.ComponentModel;

    /// <summary>
    /// A view model for the Editable Styles Alignment Tab
    /// </summary>
    public class AlignmentTabViewModel : StyleEditorTabViewModel
    {
        public Dictionary<string, string> HorizontalAlignmentList { get; set; }

        public Dictionary<string, string> VerticalAlignmentList { get; set; }

        /// <summary>
        /// Indent text treated as no indent; the comparison is an exact string match, so "0.0" or "
        /// 0" count as non-default.
        /// </summary>
        private const string _defaultIndent = "0";

        public Dictionary<OfficeWrapperEnums.ExcelConstants, string> TextDirectionList { get; set; }        
        public AlignmentTabViewModel(IStylesAndCyclesAdapter adapter, MITEZA.StylesAndCyclesUi.Shared.EditableStyleViewModel vm) : base(adapter, vm)
        {
            StyleViewModel.HorizontalAlignment.ValueChanged += HorizontalAlignment_PropertyChanged;
            StyleViewModel.Indent.ValueChanged += Indent_PropertyChanged;
            this.HorizontalAlignmentList = QuickKeyCycleDefaultOptions.HorizontalAlignmentStyles;
            this.VerticalAlignmentList = QuickKeyCycleDefaultOptions.VerticalAlignmentStyles;
            // Text direction options arrive from the adapter as a JSON string and are parsed into
            // a map keyed by ExcelConstants.
            this.TextDirectionList = JsonUtilities.ParseJson<Dictionary<OfficeWrapperEnums.ExcelConstants, string>>(Adapter.GetTextDirectionList()); ;
        }

        /// <summary>
        /// Re-raises the bound property so the view picks up alignment changes made outside this
        /// tab.
        /// </summary>
        private void HorizontalAlignment_PropertyChanged(object sender, PropertyChangedEventArgs e)
        {
            this.OnPropertyChanged(nameof(this.HorizontalAlignmentValue));
        }

        /// <summary>
        /// Same as above, for indent changes.
        /// </summary>
        private void Indent_PropertyChanged(object sender, PropertyChangedEventArgs e)
        {
            this.OnPropertyChanged(nameof(this.IndentValue));
        }

        public string HorizontalAlignmentValue
        {
            get
            {
                return StyleViewModel.HorizontalAlignment.Value;
            }
            set
            {
                var HorizontalAlignment = StyleViewModel.HorizontalAlignment;
                HorizontalAlignment.Value = value;
                // Checked after the new value is stored, so IsSpecialAlignment tests the new
                // alignment; for such alignments the indent is reset.
                if (HorizontalAlignment.IsSpecialAlignment())
                {
                    StyleViewModel.Indent.Reset();
                }

                this.OnPropertyChanged(nameof(this.HorizontalAlignmentValue));
            }
        }

        public string IndentValue
        {
            get
            {
                return StyleViewModel.Indent.Value;
            }
            set
            {
                StyleViewModel.Indent.Value = value;
                var HorizontalAlignment = StyleViewModel.HorizontalAlignment;
                // Only a non-default indent conflicts: entering "0" keeps a special alignment,
                // while entering "2" with a special alignment set resets the alignment.
                if (value != _defaultIndent && HorizontalAlignment.IsSpecialAlignment())
                {
                    HorizontalAlignment.Reset();
                }

                this.OnPropertyChanged(nameof(this.IndentValue));
            }
        }
    }
}
