/*
 * Wraps a TextFormat model for binding: every value property reads and writes the model directly,
 * then notifies. Assigning Model keeps the previous model's name, rebuilds Enabledness from the
 * new model's options and re-announces every property. The preview properties substitute fixed
 * fallbacks when the matching option is disabled and cap the displayed font size.
 */
using System;
using System.Drawing;
using System.Windows;

using FENDALIO.OfficeWrappers.OfficeWrapperEnums;
using FENDALIO.Interfaces;

using MITEZA.OfficeUi;
using System.Runtime.CompilerServices;

namespace MITEZA.WordDocumentToolsUi.TextTab
{
    public class TextFormatViewModel : BaseViewModel
    {       
        private TextFormat _model;
        /// <summary>
        /// Once a model exists, the incoming model's own name is overwritten on that object. For
        /// example, an existing "Heading" plus a captured "Untitled" gives a model named "Heading".
        /// On the first assignment the new model's name is kept. Null throws on either path.
        /// </summary>
        public TextFormat Model {
            get {
                return _model;
            }
            set {
                if(_model != null)
                {
                    string name = _model.Name;
                    _model = value;
                    _model.Name = name;
                }
                else
                    _model = value;

                // A fresh options view model is created each time, so an override of Enabledness
                // sees a replacement and must move its handlers to it.
                Enabledness = new PasteFormatOptionsViewModel(value.EnabledOptions);
                // Every property reads through Model, so all bindings are told their values may
                // have changed.
                AllPropertyChanged();
            }
        }

        /// <summary>
        /// Leaves Model and Enabledness null; the value and preview properties throw until Model is
        /// assigned.
        /// </summary>
        public TextFormatViewModel() : base() { }

        public TextFormatViewModel(TextFormat model)
        {
            Model = model;
        }

        /// <summary>
        /// Stored on the model, so the Model setter's name preservation is what keeps a format's
        /// name across a capture.
        /// </summary>
        public string Name
        {
            get
            {
                return Model.Name;
            }
            set
            {
                Model.Name = value;
                OnPropertyChanged();
            }
        }

        /// <summary>
        /// Protected field: a subclass that writes to it directly skips the notification and any
        /// handler wiring.
        /// </summary>
        protected PasteFormatOptionsViewModel _enabledness;
        public virtual PasteFormatOptionsViewModel Enabledness
        {
            get { return _enabledness; }
            set
            {
                _enabledness = value;
                OnPropertyChanged();
            }
        }

       

        /// <summary>
        /// Indent and the other numeric values pass straight to the model without range checks.
        /// </summary>
        public float LeftIndent
        {
            get
            {
                return Model.LeftIndent;
            }
            set
            {
                Model.LeftIndent = value;
                OnPropertyChanged();
            }
        }

        public float RightIndent
        {
            get
            {
                return Model.RightIndent;
            }
            set
            {
                Model.RightIndent = value;
                OnPropertyChanged();
            }
        }

        public WordParagraphAlignment Alignment
        {
            get
            {
                return Model.Alignment;
            }
            set
            {
                Model.Alignment = value;
                OnPropertyChanged();
            }
        }

        public float FontSize
        {
            get
            {
                return Model.FontSize;
            }
            set
            {
                Model.FontSize = value;
                OnPropertyChanged();
            }
        }

        public string Font
        {
            get
            {
                return Model.Font;
            }
            set
            {
                Model.Font = value;
                OnPropertyChanged();
            }
        }
            
        /// <summary>
        /// The model stores an OLE color integer with red in the low byte, so OLE 0x123456 means
        /// red 0x56, green 0x34, blue 0x12. The setter accepts any string FromHtml parses and
        /// throws on one it cannot parse.
        /// </summary>
        public string Color
        {
            get
            {
                return ColorTranslator.ToHtml(ColorTranslator.FromOle(Model.Color));
            }
            set
            {
                Model.Color = ColorTranslator.ToOle(ColorTranslator.FromHtml(value));
                OnPropertyChanged();
            }
        }

        public float LineSpacing
        {
            get
            {
                return Model.LineSpacing;
            }
            set
            {
                Model.LineSpacing = value;
                OnPropertyChanged();
            }
        }

        public WordLineSpacing LineSpacingRule
        {
            get
            {
                return Model.LineSpacingRule;
            }
            set
            {
                Model.LineSpacingRule = value;
                OnPropertyChanged();
            }
        }

        public bool Bold
        {
            get
            {
                return Model.Bold;
            }
            set
            {
                Model.Bold = value;
                OnPropertyChanged();
            }
        }

        public bool Italic
        {
            get
            {
                return Model.Italic;
            }
            set
            {
                Model.Italic = value;
                OnPropertyChanged();
            }
        }

        public bool Underline
        {
            get
            {
                return Model.Underline;
            }
            set
            {
                Model.Underline = value;
                OnPropertyChanged();
            }
        }

        // Preview Properties
        public HorizontalAlignment PreviewAlignment
        {
            get
            {
                // A disabled alignment previews as left, the same as the default branch.
                if(!Enabledness.Alignment)
                    return HorizontalAlignment.Left;
                switch (Alignment)
                {
                    
                    case WordParagraphAlignment.WordParagraphAlignmentCenter:
                        return HorizontalAlignment.Center;
                    case WordParagraphAlignment.WordParagraphAlignmentRight:
                        return HorizontalAlignment.Right;
                    case WordParagraphAlignment.WordParagraphAlignmentJustify:
                        // Justify has no matching HorizontalAlignment here, so it previews as
                        // Stretch.
                        return HorizontalAlignment.Stretch;
                    default:
                        return HorizontalAlignment.Left;
                }
            }
        }

        public string PreviewFont
        {
            get
            {
                // A disabled font previews as Arial rather than the stored font.
                if(!Enabledness.Font)
                    return "Arial";
                return Font;
            }
        }

        public float PreviewFontSize
        {
            get
            {
                if (!Enabledness.FontSize)
                    return 11;
                // Worked case: 72 previews as 20 and 12 stays 12; a disabled size previews as 11.
                return Math.Min(FontSize, 20);

            }
        }
        public string PreviewColor
        {
            get
            {
                // A disabled color previews as "Black" instead of the stored HTML string.
                if (!Enabledness.Color)
                    return "Black";
                return Color;
            }
        }

       
    }
}
