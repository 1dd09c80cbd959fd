/*
 * Adds preview-only values on top of StyleViewModel for drawing a style sample. These include a
 * combined font style model, one BorderEdgeViewModel per side, underline visibility, colour and
 * alignment, margins, and the effective font size, all derived from the settings' preview values.
 * The font style and border models are created on first read, and the same instance is returned
 * after that. Apart from DisplayIndex, these getters raise no notifications themselves;
 * EditableStyleViewModel raises them when the underlying settings change. Static comparison
 * factories give ascending or descending orderings by Name or Type for sorting styles.
 */
using FENDALIO.Interfaces;
using MITEZA.OfficeToolsManagerBaseUi.SharedViewModels;
using System;
using System.Windows;
using System.Windows.Documents;
using System.Windows.Media;

namespace MITEZA.StylesAndCyclesUi.Shared
{
    public class PreviewableStyleViewModel : StyleViewModel
    {

        #region fields

        private FontStyleViewModel _fontStyle;
        private BorderEdgeViewModel _leftBorder;
        private BorderEdgeViewModel _topBorder;
        private BorderEdgeViewModel _rightBorder;
        private BorderEdgeViewModel _bottomBorder;
        private int _displayIndex;

        #endregion

        public PreviewableStyleViewModel(FormatCycleStep model, IStylesAndCyclesAdapter adapter) : base(model, adapter)
        {           
            // Grid mode is the default here; EditableStyleViewModel turns it off after this
            // constructor runs.
            FontSize.IsGridMode = true;
        }

        protected override void InitializeSettingsDictionaryFromModel()
        {
            base.InitializeSettingsDictionaryFromModel();
        }

        #region bindables
        public FontStyleViewModel FontStyle
        {
            get
            {
                if(_fontStyle == null)
                {
                    // Created once from the four style settings and the adapter, then cached.
                    _fontStyle = new FontStyleViewModel(Regular, Bold, Italic, BoldItalic, Adapter);
                }
                return _fontStyle;
            }
        }

        public BorderEdgeViewModel LeftBorder
        {
            get
            {
                if (_leftBorder == null)
                {
                    // Built lazily and kept for the object's lifetime, together with its
                    // subscriptions to the three left-border settings.
                    _leftBorder = new BorderEdgeViewModel(BorderLeftColor, BorderLeftLineStyle, BorderLeftWeight);
                }
                return _leftBorder;
            }
        }

        public BorderEdgeViewModel TopBorder
        {
            get
            {
                if (_topBorder == null)
                {
                    _topBorder = new BorderEdgeViewModel(BorderTopColor, BorderTopLineStyle, BorderTopWeight);
                }
                return _topBorder;
            }
        }

        public BorderEdgeViewModel RightBorder
        {
            get
            {
                if (_rightBorder == null)
                {
                    _rightBorder = new BorderEdgeViewModel(BorderRightColor, BorderRightLineStyle, BorderRightWeight);
                }
                return _rightBorder;
            }
        }

        public BorderEdgeViewModel BottomBorder
        {
            get
            {
                if (_bottomBorder == null)
                {
                    _bottomBorder = new BorderEdgeViewModel(BorderBottomColor, BorderBottomLineStyle, BorderBottomWeight);
                }
                return _bottomBorder;
            }
        }

        public bool IsUnderlineStretched
        {
            get
            {
                // The underline stretches only when it is an accounting underline and the preview
                // text is a date.
                return IsUnderlineAccounting && NumberFormat.PreviewTextIsDate; 
            }
        }

        public string UnderlineHorizontalAlignment
        {
            get
            {
                return IsUnderlineAccounting && NumberFormat.PreviewTextIsDate ? "Stretch" : HorizontalAlignment.PreviewValue;
            }
        }

        public string SingleUnderlineColor
        {
            get
            {
                // Any underline other than "None" draws the single line in the font colour, so a
                // double underline shows this line as well.
                return Underline.PreviewValue == "None" ? Colors.Transparent.ToString() : FontColor.PreviewValue;
            }
        }

        public string DoubleUnderlineColor
        {
            get
            {
                string underlineValue = Underline.PreviewValue;

                // Only "Double" and "DoubleAccounting" show the second line.
                return (underlineValue == "DoubleAccounting" || underlineValue == "Double") ? FontColor.PreviewValue : Colors.Transparent.ToString();
            }
        }

        public bool IsUnderlineAccounting
        {
            get
            {
                string underlineValue = Underline.PreviewValue;
                if(underlineValue == "DoubleAccounting" || underlineValue == "SingleAccounting")
                {
                    return true;
                }
                return false;
            }
        }

        public Thickness UnderlineMargin
        {
            get
            {
                string actualFontSizeStr = FontSize.PreviewValue;
                double bottomMargin = -2;
                double actualFontSize;
                // A size that doesn't parse keeps the -2 default.
                if (double.TryParse(actualFontSizeStr, out actualFontSize))
                {
                    // The offset grows with the size: "11" gives -ceil(11/6)+1 = -1, and "24"
                    // gives -4+1 = -3.
                    bottomMargin = -1 * Math.Ceiling(actualFontSize / 6) + 1;
                }
                 
                // The value goes into Thickness's top slot; accounting underlines get no offset at
                // all.
                if (!IsUnderlineAccounting)
                {
                    return new Thickness(0, bottomMargin, 0, 0);
                }

                return new Thickness(0, 0, 0, 0);
                
            }
        }

        public Thickness FontTopNegativeMargin
        {
            get
            {
                string actualFontSizeStr = FontSize.PreviewValue;
                double topMargin = -3;
                double actualFontSize;
                if (double.TryParse(actualFontSizeStr, out actualFontSize))
                {
                    // Uses the same formula as UnderlineMargin, with a -3 default and a fixed
                    // bottom of 1, so "12" gives -2+1 = -1.
                    topMargin = -1 * Math.Ceiling(actualFontSize / 6) + 1;
                }

                return new Thickness(0, topMargin, 0, 1);
            }
        }

        public string FontColorPreview 
        {
            get
            {
                // An empty style draws its text in a fixed placeholder colour instead of the font
                // colour.
                return IsEmpty ? "#BCBCBC" : FontColor.PreviewValue;
            }
        }

        public double ActualFontSize
        {
            get
            {
                double fontSizeValue;
                if (double.TryParse(FontSize.PreviewValue, out fontSizeValue))
                {
                    if (Superscript.Enabled || Subscript.Enabled)
                    {
                        // Subscript and superscript shrink the size by 1.4 and round it, so 11
                        // gives 7.857, which rounds to 8.
                        return Math.Round(fontSizeValue / 1.4);
                    }
                    return fontSizeValue;
                }

                // A font size that doesn't parse throws, so reading this requires
                // FontSize.PreviewValue to hold a number.
                throw new Exception("FontSize isCorrupted");

            }
        }
        #endregion

        #region isdisplayed properties

        public int DisplayIndex
        {
            get
            {
                return _displayIndex;
            }
            set
            {
                // Every set raises DisplayIndex, even when the value is unchanged.
                _displayIndex = value;
                OnPropertyChanged("DisplayIndex");
            }
        }
        #endregion

        public static Comparison<PreviewableStyleViewModel> GetNameComparison(bool reverse)
        {
            return new Comparison<PreviewableStyleViewModel>((PreviewableStyleViewModel a, PreviewableStyleViewModel b) => 
            { 
                // reverse only swaps which style is compared to which, so the descending order
                // exactly mirrors the ascending one.
                if (!reverse)
                {
                    return a.Name.CompareTo(b.Name);
                }
                else
                {
                    return b.Name.CompareTo(a.Name);
                }
            });
        }

        public static Comparison<PreviewableStyleViewModel> GetTypeComparison(bool reverse)
        {
            return new Comparison<PreviewableStyleViewModel>((PreviewableStyleViewModel a, PreviewableStyleViewModel b) =>
            {
                if (!reverse)
                {
                    // Same pattern as the name comparison, using Type's own CompareTo.
                    return a.Type.CompareTo(b.Type);
                }
                else
                {
                    return b.Type.CompareTo(a.Type);
                }
            });
        }
    }
}
