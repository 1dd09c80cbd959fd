/*
 * Groups the colour, line style and weight settings of one border side into a view model whose
 * computed properties drive a border preview. The StyleVM_Extender methods build one for a chosen
 * side of a StyleViewModel, making a new instance on each call. The constructor subscribes to each
 * setting's PreviewValueChanged, so a preview change re-raises PropertyChanged for Preview,
 * IsDoubleLine and SingleLineWeight. Dispose removes the same handlers; an instance that is never
 * disposed stays subscribed to the settings it wraps. SetStyle writes committed values, not
 * preview values.
 */
using System;
using System.Windows;
using MITEZA.OfficeUi;
using System.ComponentModel;
using MITEZA.OfficeToolsManagerBaseUi.SharedViewModels;
using System.Windows.Media;

namespace MITEZA.StylesAndCyclesUi.Shared
{
    public static class StyleVM_Extender
    {
        /// <summary>
        /// Each call makes a fresh BorderEdgeViewModel that subscribes to the settings, so the
        /// caller owns it and should dispose it.
        /// </summary>
        public static BorderEdgeViewModel GetTopEdge(this StyleViewModel styleVM)
        {
            return new BorderEdgeViewModel(styleVM.BorderTopColor, styleVM.BorderTopLineStyle, styleVM.BorderTopWeight);
        }

        public static BorderEdgeViewModel GetBottomEdge(this StyleViewModel styleVM)
        {
            return new BorderEdgeViewModel(styleVM.BorderBottomColor, styleVM.BorderBottomLineStyle, styleVM.BorderBottomWeight);
        }

        public static BorderEdgeViewModel GetLeftEdge(this StyleViewModel styleVM)
        {
            return new BorderEdgeViewModel(styleVM.BorderLeftColor, styleVM.BorderLeftLineStyle, styleVM.BorderLeftWeight);
        }

        public static BorderEdgeViewModel GetRightEdge(this StyleViewModel styleVM)
        {
            return new BorderEdgeViewModel(styleVM.BorderRightColor, styleVM.BorderRightLineStyle, styleVM.BorderRightWeight);
        }
    }

    public class BorderEdgeViewModel : BaseViewModel, IDisposable
    {
        #region properties
        public StyleSettingViewModel Color { get; set; }
        public StyleSettingViewModel LineStyle { get; set; }
        public StyleSettingViewModel Weight { get; set; }
        #endregion

        #region constructors
        public BorderEdgeViewModel(StyleSettingViewModel color,
            StyleSettingViewModel style,
            StyleSettingViewModel weight)
        {
            Color = color;
            LineStyle = style;
            Weight = weight;
            // All three settings refresh Preview. LineStyle and Weight get extra handlers for the
            // values derived from them. A null setting throws NullReferenceException here.
            Color.PreviewValueChanged += SettingChanged;
            LineStyle.PreviewValueChanged += SettingChanged;
            Weight.PreviewValueChanged += SettingChanged;
            LineStyle.PreviewValueChanged += LineStyleChanged;
            Weight.PreviewValueChanged += WeightChanged;
        }
        #endregion


        #region event handlers
        public void Dispose()
        {
            Color.PreviewValueChanged -= SettingChanged;
            LineStyle.PreviewValueChanged -= SettingChanged;
            Weight.PreviewValueChanged -= SettingChanged;
            LineStyle.PreviewValueChanged -= LineStyleChanged;
            Weight.PreviewValueChanged -= WeightChanged;
        }

        private void SettingChanged(object sender, PropertyChangedEventArgs e)
        {
            OnPropertyChanged("Preview");
        }

        private void LineStyleChanged(object sender, PropertyChangedEventArgs e)
        {
            OnPropertyChanged("IsDoubleLine");
            OnPropertyChanged("SingleLineWeight");
        }

        private void WeightChanged(object sender, PropertyChangedEventArgs e)
        {
            OnPropertyChanged("SingleLineWeight");
        }
        #endregion

        #region calculated properties
        public LineStyleColorAndWeight Preview
        {
            get
            {
                // Built from preview values, so it shows edits that are not yet committed.
                return LineStyleColorAndWeight.LinePreviewFactory(LineStyle.PreviewValue, Weight.PreviewValue, Color.PreviewValue);
            }
        }

        public bool IsDifferentStyle(LineStyleColorAndWeight style, string color)
        {
            // LineStyleParser combines the edited line style and weight before the comparison.
            // Colours are compared as plain strings, so "#ff000000" and "#FF000000" count as
            // different.
            var editStyle = LineStyleParser.GetLineStyle(LineStyle.PreviewValue, Weight.PreviewValue);
            return (style.LineStyle != editStyle || color != Color.PreviewValue); 

        }

        public bool IsDoubleLine
        {
            get
            {
                return LineStyle.PreviewValue == "Double";
            }
        }

        public string SingleLineWeight
        {
            get
            {
                // A double line is previewed with Hairline strokes whatever weight is chosen,
                // which is why LineStyleChanged also raises SingleLineWeight.
                if (IsDoubleLine)
                {
                    return "Hairline";
                }
                return Weight.PreviewValue;
            }
        }

        public void SetStyle(string borderWeightStyle, string borderLineStyle, string Color)
        {
            // Line style and weight are written first; the colour is then picked based on the line
            // style.
            this.LineStyle.Value = borderLineStyle;
            this.Weight.Value = borderWeightStyle;

            if (borderLineStyle == "None")
            {
                // With no line style, the colour is forced to this fixed value, whatever Color was
                // passed.
                this.Color.Value = "#FFFFFFF";
            }
            else if (borderLineStyle != "None" && Color == "#FFFFFFF")
            {
                // A visible line that arrives with that same fixed value gets black instead, which
                // Colors.Black.ToString() writes as "#FF000000".
                this.Color.Value = Colors.Black.ToString();
            }
            else
            {
                this.Color.Value = Color;
            }

        }
        #endregion
    }
}
