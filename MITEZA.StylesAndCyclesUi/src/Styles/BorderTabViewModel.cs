/*
 * Drives the border tab from four edge view models taken from the shared style, per-side checked
 * flags derived from the style's border line styles, and a current pen made of the SelectedItem
 * line style and Color. Side and preset commands go through the IsTopChecked-style setters. Each
 * setter either stamps the pen onto its edge through SetSingleBorderStyle or writes "None" to that
 * side's line style, and then sets the side's Enabled flag. ValueChanged handlers on the four line
 * styles re-raise the matching checked property so outside changes refresh the buttons, and
 * Dispose detaches them. RefreshDerivedProperties, run once from the constructor, resets the pen
 * and then adopts the colour and line style of enabled edges.
 */
namespace MITEZA.StylesAndCyclesUi.Styles
{
    using System;
    using System.Collections.Generic;
    using System.Collections.ObjectModel;
    using System.ComponentModel;
    using System.Windows.Input;
    using System.Windows.Media;
    using FENDALIO.Settings;
    using FENDALIO.Interfaces;
    using FENDALIO.Utilities;
    using MITEZA.OfficeToolsManagerBaseUi.SharedViewModels;
    using MITEZA.OfficeUi.Commands;
    using MITEZA.StylesAndCyclesUi.Shared;
    using MITEZA.OfficeUi.Utilities;

    /// <summary>
    /// A view model for the Editable Styles Border Tab
    /// </summary>
    public class BorderTabViewModel : StyleEditorTabViewModel, IDisposable
    {
        #region NonViewModelCommandBoundMethodsAndProperties

        /// <summary>
        /// Command for the None preset button; it is bound in the constructor to NoneClick, and the
        /// other five commands are bound to their matching click methods.
        /// </summary>
        public ICommand NoneClicked { get; private set; }
        
        public ICommand OutlineClicked { get; private set; }

        public ICommand TopClicked { get; private set; }

        public ICommand BottomClicked { get; private set; }

        public ICommand LeftClicked { get; private set; }

        public ICommand RightClicked { get; private set; }

        /// <summary>
        /// Edge view models obtained from the style in the constructor; each setter raises a change
        /// notification only when a different instance is assigned.
        /// </summary>
        private BorderEdgeViewModel _leftBorder;
        public BorderEdgeViewModel LeftBorder
        {
            get { return _leftBorder; }
            set 
            {
                if (this._leftBorder != value)
                {
                    this._leftBorder = value;
                    this.OnPropertyChanged(nameof(this.LeftBorder));
                }
            }
        }

        private BorderEdgeViewModel _topBorder;
        public BorderEdgeViewModel TopBorder
        {
            get 
            {
                return _topBorder;
            }
            set
            {
                if (this._topBorder != value)
                {
                    this._topBorder = value;
                    this.OnPropertyChanged(nameof(this.TopBorder));
                }
            }
        }

        private BorderEdgeViewModel _rightBorder;
        public BorderEdgeViewModel RightBorder
        {
            get { return _rightBorder; }
            set
            {
                if (this._rightBorder != value)
                {
                    this._rightBorder = value;
                    this.OnPropertyChanged(nameof(this.RightBorder));
                }
            }
        }

        private BorderEdgeViewModel _bottomBorder;
        public BorderEdgeViewModel BottomBorder
        {
            get { return _bottomBorder; }
            set
            {
                if (this._bottomBorder != value)
                {
                    this._bottomBorder = value;
                    this.OnPropertyChanged(nameof(this.BottomBorder));
                }
            }
        }

        /// <summary>
        /// Set to true whenever a side is styled or RefreshDerivedProperties finds an enabled edge;
        /// only ResetUI sets it back to false.
        /// </summary>
        private bool _isPresetBordersChecked;
        public bool IsPresetBordersChecked
        {
            get
            {
                return _isPresetBordersChecked;
            }
            set
            {
                _isPresetBordersChecked = value;
                OnPropertyChanged(nameof(this.IsPresetBordersChecked));
            }
        }
        /// <summary>
        /// Filled once in the constructor from the adapter's theme colours JSON; the setter raises
        /// no change notification.
        /// </summary>
        private ObservableCollection<ColorItem> themeColors = new ObservableCollection<ColorItem>();

        public ObservableCollection<ColorItem> ThemeColors
        {
            get
            {
                return themeColors;
            }
            set
            {
                themeColors = value;
            }
        }

        private bool _isNoneChecked;

        public bool IsNoneChecked
        {
            get
            {
                return _isNoneChecked;
            }
            set
            {
                _isNoneChecked = false;
                OnPropertyChanged(nameof(this.IsNoneChecked));
            }
        }
        private bool _isOutlineChecked;

        public bool IsOutlineChecked
        {
            get
            {
                return _isOutlineChecked;
            }
            set
            {
                if (_isOutlineChecked != value)
                {
                    _isOutlineChecked = false;
                    OnPropertyChanged(nameof(this.IsOutlineChecked));
                }
            }
        }

        /// <summary>
        /// A side counts as checked in two cases. The first is when it is enabled with a stored
        /// model value of "None", meaning it was switched on without a line. The second is when its
        /// preview value is anything other than "None". For example, model "None" with Enabled
        /// false and a preview of "Continuous" returns true through the second test.
        /// </summary>
        public bool IsTopChecked
        {
            get
            {
                if(StyleViewModel.BorderTopLineStyle.Model.Value == "None" && StyleViewModel.BorderTopLineStyle.Enabled)
                {
                    return true;
                }

                return StyleViewModel.BorderTopLineStyle.PreviewValue != "None";
            }
            // Turning the side on copies the current pen into TopBorder, and turning it off writes
            // "None" to the line style; Enabled is then set to the same flag in both cases.
            set
            {
                if (value)
                {
                    SetSingleBorderStyle(TopBorder);
                }
                else
                {
                    StyleViewModel.BorderTopLineStyle.Value = "None";
                }

                StyleViewModel.BorderTopLineStyle.Enabled = value;
                OnPropertyChanged(nameof(this.IsTopChecked));
            }
        }

        /// <summary>
        /// Same rules as IsTopChecked, applied to the bottom side and BottomBorder.
        /// </summary>
        public bool IsBottomChecked
        {
            get
            {
                if (StyleViewModel.BorderBottomLineStyle.Model.Value == "None" && StyleViewModel.BorderBottomLineStyle.Enabled)
                {
                    return true;
                }

                return StyleViewModel.BorderBottomLineStyle.PreviewValue != "None";
            }
            set
            {
                if (value)
                {
                    SetSingleBorderStyle(BottomBorder);
                }
                else
                {
                    StyleViewModel.BorderBottomLineStyle.Value = "None";
                }
                StyleViewModel.BorderBottomLineStyle.Enabled = value;
                OnPropertyChanged(nameof(this.IsBottomChecked));
            }
        }

        /// <summary>
        /// Same rules as IsTopChecked, applied to the left side and LeftBorder.
        /// </summary>
        public bool IsLeftChecked
        {
            get
            {
                if (StyleViewModel.BorderLeftLineStyle.Model.Value == "None" && StyleViewModel.BorderLeftLineStyle.Enabled)
                {
                    return true;
                }

                return StyleViewModel.BorderLeftLineStyle.PreviewValue != "None";
            }
            set
            {
                if (value)
                {
                    SetSingleBorderStyle(LeftBorder);
                }
                else
                {
                    StyleViewModel.BorderLeftLineStyle.Value = "None";
                }

                StyleViewModel.BorderLeftLineStyle.Enabled = value;
                OnPropertyChanged(nameof(this.IsLeftChecked));
                
            }
        }

        /// <summary>
        /// Same rules as IsTopChecked, applied to the right side and RightBorder.
        /// </summary>
        public bool IsRightChecked
        {

            get
            {
                if (StyleViewModel.BorderRightLineStyle.Model.Value == "None" && StyleViewModel.BorderRightLineStyle.Enabled)
                {
                    return true;
                }

                return StyleViewModel.BorderRightLineStyle.PreviewValue != "None";
            }

            set
            {
                if (value)
                {
                    SetSingleBorderStyle(RightBorder);
                }
                else
                {
                    StyleViewModel.BorderRightLineStyle.Value = "None";
                }

                StyleViewModel.BorderRightLineStyle.Enabled = value;
                OnPropertyChanged(nameof(this.IsRightChecked));
            }
        }

        private string _color;
        /// <summary>
        /// True only when the pen's line style is SlantDashDotMedium; the SelectedItem setter
        /// re-raises it because it derives from that property.
        /// </summary>
        public bool IsSlantDashDotStyle 
        {
            get
            {
                return SelectedItem.LineStyle == LineStyle.SlantDashDotMedium;
            }
        }

        /// <summary>
        /// Colour of the current pen, held as the string form of a WPF Color, such as
        /// Colors.Black.ToString() giving "#FF000000". It is passed unchanged to SetStyle and
        /// IsDifferentStyle.
        /// </summary>
        public string Color
        {
            get { return _color; }
            set
            {
                _color = value;
                OnPropertyChanged(nameof(this.Color));                
            }
        }

        /// <summary>
        /// Line style of the current pen. It starts as a new LineStyleColorAndWeight and is
        /// replaced by an item from ListBoxItems during refresh. SetSingleBorderStyle applies
        /// nothing while it is null.
        /// </summary>
        private LineStyleColorAndWeight _selectedItem = new LineStyleColorAndWeight();
        public LineStyleColorAndWeight SelectedItem
        {
            get { return _selectedItem; }
            set {
                if (this._selectedItem != value)
                {
                    this._selectedItem = value;
                    OnPropertyChanged(nameof(this.SelectedItem));
                    OnPropertyChanged(nameof(this.IsSlantDashDotStyle));
                }                
            }
        }

        /// <summary>
        /// Copied from AllAvailableStyles in the constructor; RefreshDerivedProperties searches it
        /// to match an edge's stored line style.
        /// </summary>
        public ObservableCollection<LineStyleColorAndWeight> ListBoxItems { get; set; }

        #endregion

        /// <summary>
        /// Construct this view model with the specified adapter and style
        /// </summary>
        /// <param name="adapter"></param>
        /// <param name="styleVM"></param>
        public BorderTabViewModel(IStylesAndCyclesAdapter adapter, EditableStyleViewModel styleVM) : base(adapter, styleVM)
        {
            // The edges must be fetched before RefreshDerivedProperties, which reads them through
            // Edges, and before any command can run SetSingleBorderStyle on them.
            this.LeftBorder = this.StyleViewModel.GetLeftEdge();
            this.TopBorder = this.StyleViewModel.GetTopEdge();
            this.RightBorder = this.StyleViewModel.GetRightEdge();
            this.BottomBorder = this.StyleViewModel.GetBottomEdge();

            NoneClicked = new RelayCommand<object>(NoneClick);
            OutlineClicked = new RelayCommand<object>(OutLineClick);
            TopClicked = new RelayCommand<object>(TopClick);
            BottomClicked = new RelayCommand<object>(BottomClick);
            LeftClicked = new RelayCommand<object>(LeftClick);
            RightClicked = new RelayCommand<object>(RightClick);
            // Must be filled before RefreshDerivedProperties, which looks up the selected item in
            // this collection.
            ListBoxItems = new ObservableCollection<LineStyleColorAndWeight>(LineStyleColorAndWeight.AllAvailableStyles);
            ThemeColors = new ObservableCollection<ColorItem>(JsonUtilities.ParseJson<List<ColorItem>>(Adapter.GetCachedOTMAdapter().GetThemeColors()));

            // Runs before the four ValueChanged subscriptions below, so the handlers only see
            // changes made after construction.
            RefreshDerivedProperties();
            StyleViewModel.BorderTopLineStyle.ValueChanged += TopLineStyleChanged;
            StyleViewModel.BorderBottomLineStyle.ValueChanged += BottomLineStyleChanged;
            StyleViewModel.BorderLeftLineStyle.ValueChanged += LeftLineStyleChanged;
            StyleViewModel.BorderRightLineStyle.ValueChanged += RightLineStyleChanged;
        }

        /// <summary>
        /// True when TopBorder's current style differs from the pen, according to IsDifferentStyle;
        /// TopClick uses it so that clicking an already checked side restyles it instead of turning
        /// it off.
        /// </summary>
        private bool StyleChangedAfterTopChecked
        {
            get
            {
                return TopBorder.IsDifferentStyle(SelectedItem, Color);
            }
        }

        private bool StyleChangedAfterBottomChecked
        {
            get
            {
                return BottomBorder.IsDifferentStyle(this.SelectedItem, Color);
            }
        }

        private bool StyleChangedAfterRightChecked
        {
            get
            {
                return RightBorder.IsDifferentStyle(this.SelectedItem, Color);
            }
        }

        private bool StyleChangedAfterLeftChecked
        {
            get
            {
                return LeftBorder.IsDifferentStyle(this.SelectedItem, Color);
            }
        }
        /// <summary>
        /// Detaches exactly the four ValueChanged handlers attached in the constructor.
        /// </summary>
        public void Dispose()
        {
            StyleViewModel.BorderTopLineStyle.ValueChanged -= TopLineStyleChanged;
            StyleViewModel.BorderBottomLineStyle.ValueChanged -= BottomLineStyleChanged;
            StyleViewModel.BorderLeftLineStyle.ValueChanged -= LeftLineStyleChanged;
            StyleViewModel.BorderRightLineStyle.ValueChanged -= RightLineStyleChanged;
        }

        /// <summary>
        /// Re-raises the top side's checked state when its line style changes; the three handlers
        /// below do the same for their sides.
        /// </summary>
        private void TopLineStyleChanged(object sender, PropertyChangedEventArgs e)
        {
            OnPropertyChanged(nameof(this.IsTopChecked));
        }

        private void BottomLineStyleChanged(object sender, PropertyChangedEventArgs e)
        {
            OnPropertyChanged(nameof(this.IsBottomChecked));
        }

        private void LeftLineStyleChanged(object sender, PropertyChangedEventArgs e)
        {
            OnPropertyChanged(nameof(this.IsLeftChecked));
        }

        private void RightLineStyleChanged(object sender, PropertyChangedEventArgs e)
        {
            OnPropertyChanged(nameof(this.IsRightChecked));
        }

        /// <summary>
        /// Turns all four sides off; each side gets "None" and Enabled false.
        /// </summary>
        private void NoneClick(object sender)
        {
            CheckUnCheckAllBorderSides(false);         
        }

        /// <summary>
        /// Outline
        /// </summary>
        /// <param name="sender"></param>
        private void OutLineClick(object sender)
        {
            // Turns all four sides on, stamping the current pen onto each edge.
            CheckUnCheckAllBorderSides(true);          
        }

        /// <summary>
        /// Toggles unless the pen differs. An unchecked side becomes checked, and a checked side
        /// with the same pen becomes unchecked. A checked side with a different pen stays checked
        /// and is restyled. Example: top is thin black and the user picks thick red, so
        /// StyleChangedAfterTopChecked is true and the setter receives true.
        /// </summary>
        private void TopClick(object sender)
        {          
            this.IsTopChecked = !(this.IsTopChecked) || StyleChangedAfterTopChecked;
        }

        /// <summary>
        /// Same toggle rule as TopClick, for the bottom side.
        /// </summary>
        private void BottomClick(object sender)
        {
            this.IsBottomChecked = this.IsBottomChecked == false || StyleChangedAfterBottomChecked;
        }

        /// <summary>
        /// Same toggle rule as TopClick, for the left side.
        /// </summary>
        private void LeftClick(object sender)
        {
            this.IsLeftChecked = this.IsLeftChecked == false || this.StyleChangedAfterLeftChecked;
        }

        /// <summary>
        /// Same toggle rule as TopClick, for the right side.
        /// </summary>
        private void RightClick(object sender)
        {
            this.IsRightChecked = this.IsRightChecked == false || this.StyleChangedAfterRightChecked;
           
        }

        /// <summary>
        /// Sets the sides in the order right, left, top, bottom; each setter styles or clears its
        /// own side and raises its own notification.
        /// </summary>
        public void CheckUnCheckAllBorderSides(bool checkedValue)
        {
            this.IsRightChecked = checkedValue;
            this.IsLeftChecked = checkedValue;
            this.IsTopChecked = checkedValue;
            this.IsBottomChecked = checkedValue;
        }

        /// <summary>
        /// Splits the pen's LineStyle into separate weight and line style values through
        /// LineStyleParser and applies them with Color to the given edge. IsPresetBordersChecked
        /// becomes true even when SelectedItem is null and nothing is applied.
        /// </summary>
        private void SetSingleBorderStyle(BorderEdgeViewModel border)
        {
            this.IsPresetBordersChecked = true;
            if (this.SelectedItem != null)
            {
                var borderWeight = LineStyleParser.GetBorderWeightStyle(this.SelectedItem.LineStyle);
                var borderLineStyle = LineStyleParser.GetBorderLineStyle(this.SelectedItem.LineStyle);

                border.SetStyle(borderWeight, borderLineStyle, Color);
            }
        }

        

        /// <summary>
        /// Built from the four edge properties on first access and cached after that. The order is
        /// left, top, right, bottom, which is the order RefreshDerivedProperties visits the edges.
        /// </summary>
        private List<BorderEdgeViewModel> _edges;
        public List<BorderEdgeViewModel> Edges
        {
            get
            {
                if (this._edges == null || this._edges.Count == 0)
                {
                    this._edges = new List<BorderEdgeViewModel>
                    {
                        LeftBorder,
                        TopBorder,
                        RightBorder,
                        BottomBorder,
                    };
                }
                return _edges;
            }
        }

        /// <summary>
        /// Restores the pen defaults (black, ContinuousHairLine) and clears the preset flag; unlike
        /// RefreshDerivedProperties it does not read the edges.
        /// </summary>
        public void ResetUI()
        {
            this.Color = Colors.Black.ToString();
            this.IsPresetBordersChecked = false;
            this.SelectedItem = LineStyleColorAndWeight.BorderStylesLookup[LineStyle.ContinuousHairLine];
        }

        /// <summary>
        /// Resets the pen to black hairline first, so edges that are not enabled leave these
        /// defaults in place.
        /// </summary>
        public override void RefreshDerivedProperties()
        {
            this.Color = Colors.Black.ToString();
            this.SelectedItem = LineStyleColorAndWeight.BorderStylesLookup[LineStyle.ContinuousHairLine];
            base.RefreshDerivedProperties();
            foreach (var edge in this.Edges)
            {
                // An edge counts only when both its colour and line style are enabled. Later
                // matches overwrite earlier ones, so left red thin and bottom blue thick end with
                // Color blue and the thick item selected.
                if (edge.Color.Enabled && edge.LineStyle.Enabled)
                {
                    this.IsPresetBordersChecked = true;
                    if (edge.LineStyle.Value == "None")
                    {
                        // A "None" edge gets its colour set to white and does not change the pen
                        // colour.
                        edge.Color.Value = Colors.White.ToString();
                    }
                    else
                    {
                        Color = edge.Color.Value;
                    }

                    // Maps the stored line style and weight back to a LineStyle and selects the
                    // first ListBoxItems entry that matches; if none matches, SelectedItem keeps
                    // its previous value.
                    var selectedLineStyle = LineStyleParser.GetLineStyle(edge.LineStyle.Value, edge.Weight.Value);
                    foreach (var item in ListBoxItems)
                    {
                        if (item.LineStyle == selectedLineStyle)
                        {
                            this.SelectedItem = item;
                            break;
                        }
                    }
                }
            }
        }
    }
}
