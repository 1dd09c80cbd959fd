namespace MITEZA.StylesAndCyclesUi.Styles
{
    using System;
    using System.Collections.Generic;
    using System.Collections.ObjectModel;
    using System.Linq;
    using System.Windows.Input;
    using System.Windows.Media;
    using FENDALIO.Interfaces;
    using FENDALIO.Utilities;
    using MITEZA.OfficeToolsManagerBaseUi.SharedViewModels;
    using OfficeUi;
    using OfficeUi.Commands;
    using OfficeUi.Utilities;
    using MITEZA.StylesAndCyclesUi.Shared;

    #region BorderViewModel Class

    /* Class for BorderModel view. Used for creating/editing borders */
    public class BorderViewModel : BaseViewModel
    {
        #region Properties

        #region Private member variables

        private FENDALIO.Interfaces.IStylesAndCyclesAdapter _adapter;
        private bool _isTopCheckedAfterStyleChanged;
        private bool _isBottomCheckedAfterStyleChanged;
        private bool _isRightCheckedAfterStyleChanged;
        private bool _isLeftCheckedAfterStyleChanged;
        private bool _isEdit;
        private bool _isPresetBordersChecked;
        private bool _isTopDoubleSelected;
        private bool _isBottomDoubleSelected;
        private bool _isLeftDoubleSelected;
        private bool _isRightDoubleSelected;
        private bool _isNoneChecked;
        private bool _isOutlineChecked;
        private bool _isTopChecked;
        private bool _isBottomChecked;
        private bool _isLeftChecked;
        private bool _isRightChecked;
        private bool _isColorChecked;
        private bool _isSlantDashDotStyle;
        private double _strokeThicknessTop = 1;
        private DoubleCollection _strokeDashArrayTop = new DoubleCollection(new[] { 1.0, 0.0 });
        private double _strokeThicknessBottom = 1;
        private DoubleCollection _strokeDashArrayBottom = new DoubleCollection(new[] { 1.0, 0.0 });
        private double _strokeThicknessRight = 1;
        private DoubleCollection _strokeDashArrayRight = new DoubleCollection(new[] { 1.0, 0.0 });
        private double _strokeThicknessLeft = 1;
        private DoubleCollection _strokeDashArrayLeft = new DoubleCollection(new[] { 1.0, 0.0 });
        private LineStyleColorAndWeight _selectedItem = new LineStyleColorAndWeight();
        private ObservableCollection<LineStyleColorAndWeight> listBoxItems = new ObservableCollection<LineStyleColorAndWeight>();
        private string _color;
        private ObservableCollection<ColorItem> themeColors = new ObservableCollection<ColorItem>();

        #endregion

        #region Exposed properties

        public StyleSettingViewModel TopWeight { get; set; }

        public StyleSettingViewModel BottomWeight { get; set; }

        public StyleSettingViewModel LeftWeight { get; set; }

        public StyleSettingViewModel RightWeight { get; set; }

        public StyleSettingViewModel TopLineStyle { get; set; }

        public StyleSettingViewModel BottomLineStyle { get; set; }

        public StyleSettingViewModel RightLineStyle { get; set; }

        public StyleSettingViewModel LeftLineStyle { get; set; }

        public StyleSettingViewModel BorderTopColor { get; set; }

        public StyleSettingViewModel BorderLeftColor { get; set; }

        public StyleSettingViewModel BorderRightColor { get; set; }

        public StyleSettingViewModel BorderBottomColor { get; set; }

        #region Commands

        public ICommand NoneClicked { get; private set; }

        public ICommand OutlineClicked { get; private set; }

        public ICommand TopClicked { get; private set; }

        public ICommand BottomClicked { get; private set; }

        public ICommand LeftClicked { get; private set; }

        public ICommand RightClicked { get; private set; }

        #endregion

        /// <summary>
        /// Gets or sets a value indicating whether IsPresetBordersChecked.
        /// </summary>
        /// <remarks>
        /// If preset borders are selected all other styles models are enabled/disabled using this property.
        /// This is set when we come edit page and featch 'No Edit Mode'  switch values from xml
        /// </remarks>
        public bool IsPresetBordersChecked
        {
            get
            {
                return _isPresetBordersChecked;
            }

            set
            {
                // Besides notifying, this sets IsChecked on all twelve setting models. That step
                // is skipped while _isEdit is true.
                _isPresetBordersChecked = value;
                OnPropertyChanged("IsPresetBordersChecked");
                SetStyleModelObjectsEnabledProperty();
            }
        }

        /// <summary>
        /// Gets or sets ThemeColors
        /// </summary>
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

        /// <summary>
        /// Gets or sets a value indicating whether IsTopDoubleSelected
        /// </summary>
        public bool IsTopDoubleSelected
        {
            get
            {
                return _isTopDoubleSelected;
            }

            set
            {
                if (_isTopDoubleSelected != value)
                {
                    _isTopDoubleSelected = value;
                    OnPropertyChanged("IsTopDoubleSelected");
                }
            }
        }

        /// <summary>
        /// Gets or sets a value indicating whether IsBottomDoubleSelected
        /// </summary>
        public bool IsBottomDoubleSelected
        {
            get
            {
                return _isBottomDoubleSelected;
            }

            set
            {
                if (_isBottomDoubleSelected != value)
                {
                    _isBottomDoubleSelected = value;
                    OnPropertyChanged("IsBottomDoubleSelected");
                }
            }
        }

        /// <summary>
        /// Gets or sets a value indicating whether IsLeftDoubleSelected
        /// </summary>
        public bool IsLeftDoubleSelected
        {
            get
            {
                return _isLeftDoubleSelected;
            }

            set
            {
                if (_isLeftDoubleSelected != value)
                {
                    _isLeftDoubleSelected = value;
                    OnPropertyChanged("IsLeftDoubleSelected");
                }
            }
        }

        /// <summary>
        /// Gets or sets a value indicating whether IsRightDoubleSelected.
        /// </summary>
        public bool IsRightDoubleSelected
        {
            get
            {
                return _isRightDoubleSelected;
            }

            set
            {
                if (_isRightDoubleSelected != value)
                {
                    _isRightDoubleSelected = value;
                    OnPropertyChanged("IsRightDoubleSelected");
                }
            }
        }

        /// <summary>
        /// Gets or sets a value indicating whether Is None checkbox is checked
        /// </summary>
        /// <remarks>
        /// As we always want to display only outline or none selection as checked in user view, we are setting this as false always.
        /// </remarks>
        public bool IsNoneChecked
        {
            get
            {
                return _isNoneChecked;
            }

            set
            {
                // Whatever value is assigned, the stored value is always false. The change
                // notification still fires so the bound control resets.
                _isNoneChecked = false;
                OnPropertyChanged("IsNoneChecked");
            }
        }

        /// <summary>
        /// Gets or sets a value indicating whether Is Outline checkbox is checked
        /// </summary>
        /// <remarks>
        /// As we always want to display only individual sides  or none selection as checked in user view, we are setting this as false always.
        /// </remarks>
        public bool IsOutlineChecked
        {
            get
            {
                return _isOutlineChecked;
            }

            set
            {
                // Assigning true stores false and notifies. Assigning false to a field already
                // false does nothing.
                if (_isOutlineChecked != value)
                {
                    _isOutlineChecked = false;
                    OnPropertyChanged("IsOutlineChecked");
                }
            }
        }

        /// <summary>
        /// Gets or sets a value indicating whether Is Top checkbox is checked
        /// </summary>
        /// <remarks>
        ///  if Selected weight style is None then all sides should be unchecked. This is set in fact it order to make it happen.
        ///  If checked After style type is changed then call same setter again to update clicked side value, checked values are set back to false.
        ///  if Top value is none then top line style should be none in format config xml
        ///  The properties 'IsTopCheckedAfterStyleChanged' is used to make set the value of IsTopChecked after style is changed.
        /// </remarks>
        public bool IsTopChecked
        {
            get
            {
                return _isTopChecked;
            }

            set
            {
                // A style of None always leaves the side unchecked, whatever value is passed, so
                // no side can show as checked without a visible line.
                if (SelectedItem.LineStyle != LineStyle.None)
                {
                    _isTopChecked = value;
                }
                else
                {
                    _isTopChecked = false;
                }

                // An unchecked side writes "None" to its line-style setting; a checked side copies
                // the selected list item's weight, line style and colour.
                if (!_isTopChecked)
                {
                    this.TopLineStyle.Value = "None";
                }
                else
                {
                    this.SetLineWeightAndStyleBasedOnSelection(Border.Top);
                }

                // Re-entry guard. When the flag is false (after a style or colour change, or
                // Outline), the setter sets it and calls itself once with true. A click after a
                // style change therefore always checks the side with the new style instead of
                // toggling it off. The inner call finds the flag set, so the recursion stops after
                // one level and OnPropertyChanged is raised twice.
                if (!this._isTopCheckedAfterStyleChanged)
                {
                    this._isTopCheckedAfterStyleChanged = true;
                    this.IsTopChecked = true;
                }

                OnPropertyChanged("IsTopChecked");
            }
        }

        /// <summary>
        /// Gets or sets a value indicating whether Is Bottom CheckBox is checked
        /// </summary>
        /// <remarks>
        ///  if Selected weight style is None then all sides should be unchecked. This is set in fact it order to make it happen.
        ///  If checked After style type is changed then call same setter again to update clicked side value, checked values are set back to false.
        ///  if Bottom value is none then bottom line style should be none in format config xml
        ///  The properties 'IsBottomCheckedAfterStyleChanged' is used to make set the value of IsBottomChecked after style is changed.
        /// </remarks>
        public bool IsBottomChecked
        {
            get
            {
                return _isBottomChecked;
            }

            set
            {
                // Same rule as the top side: a None style forces the bottom side unchecked.
                if (SelectedItem.LineStyle != LineStyle.None)
                {
                    _isBottomChecked = value;
                }
                else
                {
                    _isBottomChecked = false;
                }

                if (!_isBottomChecked)
                {
                    this.BottomLineStyle.Value = "None";
                }
                else
                {
                    this.SetLineWeightAndStyleBasedOnSelection(Border.Bottom);
                }

                // Same one-level re-entry as the top side: once the flag is cleared, the next
                // assignment ends with the bottom side checked.
                if (!this._isBottomCheckedAfterStyleChanged)
                {
                    this._isBottomCheckedAfterStyleChanged = true;
                    this.IsBottomChecked = true;
                }

                OnPropertyChanged("IsBottomChecked");
            }
        }

        /// <summary>
        /// Gets or sets a value indicating whether Is Left checkbox is checked
        /// </summary>
        /// <remarks>
        ///  if Selected weight style is None then all sides should be unchecked. This is set in fact it order to make it happen.
        ///  If checked After style type is changed then call same setter again to update clicked side value, checked values are set back to false.
        ///  if Left value is none then left line style should be none in format config xml
        ///  The properties 'IsLeftCheckedAfterStyleChanged' is used to make set the value of IsLeftChecked after style is changed.
        /// </remarks>
        public bool IsLeftChecked
        {
            get
            {
                return _isLeftChecked;
            }

            set
            {
                // Same rule as the top side: a None style forces the left side unchecked.
                if (SelectedItem.LineStyle != LineStyle.None)
                {
                    _isLeftChecked = value;
                }
                else
                {
                    _isLeftChecked = false;
                }

                if (!_isLeftChecked)
                {
                    this.LeftLineStyle.Value = "None";
                }
                else
                {
                    this.SetLineWeightAndStyleBasedOnSelection(Border.Left);
                }

                // Same one-level re-entry as the top side: once the flag is cleared, the next
                // assignment ends with the left side checked.
                if (!this._isLeftCheckedAfterStyleChanged)
                {
                    this._isLeftCheckedAfterStyleChanged = true;
                    this.IsLeftChecked = true;
                }

                OnPropertyChanged("IsLeftChecked");
            }
        }

        /// <summary>
        /// Gets or sets a value indicating whether Is Right CheckBox is checked
        /// </summary>
        /// <remarks>
        ///  if Selected weight style is None then all sides should be unchecked. This is set in fact it order to make it happen.
        ///  If checked After style type is changed then call same setter again to update clicked side value, checked values are set back to false.
        ///  if Right value is none then right line style should be none in format config xml
        ///  The properties 'IsRightCheckedAfterStyleChanged' is used to make set the value of IsRightChecked after style is changed.
        /// </remarks>
        public bool IsRightChecked
        {
            get
            {
                return _isRightChecked;
            }

            set
            {
                // Same rule as the top side: a None style forces the right side unchecked.
                if (SelectedItem.LineStyle != LineStyle.None)
                {
                    _isRightChecked = value;
                }
                else
                {
                    _isRightChecked = false;
                }

                if (!_isRightChecked)
                {
                    this.RightLineStyle.Value = "None";
                }
                else
                {
                    this.SetLineWeightAndStyleBasedOnSelection(Border.Right);
                }

                // Same one-level re-entry as the top side: once the flag is cleared, the next
                // assignment ends with the right side checked.
                if (!this._isRightCheckedAfterStyleChanged)
                {
                    this._isRightCheckedAfterStyleChanged = true;
                    this.IsRightChecked = true;
                }

                OnPropertyChanged("IsRightChecked");
            }
        }

        /// <summary>
        /// Gets or sets a value indicating whether Is Color property is changed
        /// </summary>
        public bool IsColorChecked
        {
            get
            {
                return _isColorChecked;
            }

            set
            {
                _isColorChecked = value;
                OnPropertyChanged("IsColorChecked");
            }
        }

        /// <summary>
        /// Gets or sets a value indicating whether SelectedWeight is one among SlantDash Medium
        /// </summary>
        /// <remarks>
        /// This is used to set Border Left, Right and Bottom style/config.
        /// Slant dashdot medium style has different lines for corners.
        /// So the style which we set for Border top should be set to SlantDashDotMediumCorner in Border left/Right/Bottom in order to get exact style
        /// </remarks>
        public bool IsSlantDashDotStyle
        {
            get
            {
                return _isSlantDashDotStyle;
            }

            set
            {
                if (_isSlantDashDotStyle != value)
                {
                    _isSlantDashDotStyle = value;
                    OnPropertyChanged("IsSlantDashDotStyle");
                }
            }
        }

        /// <summary>
        /// Gets or sets a value indicating StrokeThicknessTop. This is for the width of the line used in preview grid.
        /// </summary>
        public double StrokeThicknessTop
        {
            get
            {
                return _strokeThicknessTop;
            }

            set
            {
                if (_strokeThicknessTop != value)
                {
                    _strokeThicknessTop = value;
                    OnPropertyChanged("StrokeThicknessTop");
                }
            }
        }

        /// <summary>
        /// Gets or sets a value indicating StrokeDashArrayTop for the border preview line. This is for Designing classes
        /// </summary>
        public DoubleCollection StrokeDashArrayTop
        {
            get
            {
                return _strokeDashArrayTop;
            }

            set
            {
                // The comparison is by reference, so assigning a different collection with the
                // same values still notifies.
                if (_strokeDashArrayTop != value)
                {
                    _strokeDashArrayTop = value;
                    OnPropertyChanged("StrokeDashArrayTop");
                }
            }
        }

        /// <summary>
        /// Gets or sets a value indicating StrokeThicknessBottom. This is for the width of the line used in preview grid.
        /// </summary>
        public double StrokeThicknessBottom
        {
            get
            {
                return _strokeThicknessBottom;
            }

            set
            {
                if (_strokeThicknessBottom != value)
                {
                    _strokeThicknessBottom = value;
                    OnPropertyChanged("StrokeThicknessBottom");
                }
            }
        }

        /// <summary>
        /// Gets or sets a value indicating StrokeDashArrayBottom for the border preview line. This is for Designing classes
        /// </summary>
        public DoubleCollection StrokeDashArrayBottom
        {
            get
            {
                return this._strokeDashArrayBottom;
            }

            set
            {
                if (_strokeDashArrayBottom != value)
                {
                    _strokeDashArrayBottom = value;
                    OnPropertyChanged("StrokeDashArrayBottom");
                }
            }
        }

        /// <summary>
        /// Gets or sets a value indicating StrokeThicknessRight. This is for the width of the line used in preview grid.
        /// </summary>
        public double StrokeThicknessRight
        {
            get
            {
                return _strokeThicknessRight;
            }

            set
            {
                if (_strokeThicknessRight != value)
                {
                    _strokeThicknessRight = value;
                    OnPropertyChanged("StrokeThicknessRight");
                }
            }
        }

        /// <summary>
        /// Gets or sets a value indicating StrokeDashArrayRight for the border preview line. This is for Designing classes
        /// </summary>
        public DoubleCollection StrokeDashArrayRight
        {
            get
            {
                return _strokeDashArrayRight;
            }

            set
            {
                if (_strokeDashArrayRight != value)
                {
                    _strokeDashArrayRight = value;
                    OnPropertyChanged("StrokeDashArrayRight");
                }
            }
        }

        /// <summary>
        /// Gets or sets a value indicating StrokeThicknessLeft. This is for the width of the line used in preview grid.
        /// </summary>
        public double StrokeThicknessLeft
        {
            get
            {
                return _strokeThicknessLeft;
            }

            set
            {
                if (_strokeThicknessLeft != value)
                {
                    _strokeThicknessLeft = value;
                    OnPropertyChanged("StrokeThicknessLeft");
                }
            }
        }

        /// <summary>
        /// Gets or sets a value indicating StrokeDashArrayLeft for the border preview line. This is for Designing classes
        /// </summary>
        public DoubleCollection StrokeDashArrayLeft
        {
            get
            {
                return _strokeDashArrayLeft;
            }

            set
            {
                if (_strokeDashArrayLeft != value)
                {
                    _strokeDashArrayLeft = value;
                    OnPropertyChanged("StrokeDashArrayLeft");
                }
            }
        }

        /// <summary>
        /// Gets or sets a value indicating ColorTop. This is for the color of the line used in preview grid.
        /// </summary>
        public string LineTopColor
        {
            get
            {
                return BorderTopColor.Value;
            }

            set
            {
                BorderTopColor.Value = value;
                OnPropertyChanged("LineTopColor");
            }
        }

        /// <summary>
        /// Gets or sets a value indicating ColorBottom. This is for the color of the line used in preview grid.
        /// </summary>
        public string LineBottomColor
        {
            get
            {
                return BorderBottomColor.Value;
            }

            set
            {
                BorderBottomColor.Value = value;
                OnPropertyChanged("LineBottomColor");
            }
        }

        /// <summary>
        /// Gets or sets a value indicating ColorLeft. This is for the color of the line used in preview grid.
        /// </summary>
        public string LineLeftColor
        {
            get
            {
                return BorderLeftColor.Value;
            }

            set
            {
                BorderLeftColor.Value = value;
                OnPropertyChanged("LineLeftColor");
            }
        }

        /// <summary>
        /// Gets or sets a value indicating Color Right. This is for the color of the line used in preview grid.
        /// </summary>
        public string LineRightColor
        {
            get
            {
                return BorderRightColor.Value;
            }

            set
            {
                BorderRightColor.Value = value;
                OnPropertyChanged("LineRightColor");
            }
        }

        /// <summary>
        /// Gets or sets a value indicating Color. This is for the color of the line used in preview grid.
        /// </summary>
        public string Color
        {
            get
            {
                return _color;
            }

            set
            {
                // The field is set first because the next call copies this value into every list
                // item's StrokeColor.
                _color = value;
                this.UpdateStylesColorWithNewBorderColor();
                // A colour change clears the guard flags, so the next side click applies the new
                // colour to that side instead of unchecking it.
                this.SetSelectionChangedFlag(false);
                OnPropertyChanged("Color");
            }
        }

        /// <summary>
        /// Gets or sets a value indicating SelectedItem
        /// </summary>
        public LineStyleColorAndWeight SelectedItem
        {
            get
            {
                return _selectedItem;
            }

            set
            {
                if (this._selectedItem != value)
                {
                    this._selectedItem = value;
                    // Clearing the guard flags here makes the next side click apply the newly
                    // chosen style.
                    this.SetSelectionChangedFlag(false);
                    OnPropertyChanged("SelectedItem");
                }
            }
        }

        /// <summary>
        /// Gets or sets a value indicating ListBoxItems
        /// </summary>
        public ObservableCollection<LineStyleColorAndWeight> ListBoxItems
        {
            get
            {
                return listBoxItems;
            }

            set
            {
                listBoxItems = value;
                OnPropertyChanged("ListBoxItems");
            }
        }

        #endregion
        #endregion

        #region Constructor
        /// <summary>
        /// Initializes a new instance of the <see cref="BorderViewModel" /> class.
        /// </summary>
        /// <param name="formatChangesList">
        /// Format changes - This is the parameter to identify whether created/Editing the borders
        /// </param>
        /// <param name="adapter">
        /// Styles and cycles adapter
        /// </param>
        public BorderViewModel(FENDALIO.Interfaces.IStylesAndCyclesAdapter adapter, List<FormatChange> formatChangesList = null)
        {
            _adapter = adapter;
            this.NoneClicked = new RelayCommand<object>(this.NoneClick);
            this.OutlineClicked = new RelayCommand<object>(this.OutLineClick);
            this.TopClicked = new RelayCommand<object>(this.TopClick);
            this.BottomClicked = new RelayCommand<object>(this.BottomClick);
            this.LeftClicked = new RelayCommand<object>(this.LeftClick);
            this.RightClicked = new RelayCommand<object>(this.RightClick);

            // The list items are built while Color is still null. Setting Color on the next lines
            // pushes the colour into every item.
            this.AddImageSourceToListBoxItems();
            ThemeColors = new ObservableCollection<ColorItem>(JsonUtilities.ParseJson<List<ColorItem>>(_adapter.GetCachedOTMAdapter().GetThemeColors()));
            // Must come before InitializeStyleSettingModelObjects, because the four colour
            // settings take Color as their initial value.
            this.Color = "#000000";
            this.InitializeStyleSettingModelObjects();
            // Runs after the setting models exist. Single needs exactly one ContinuousHairLine
            // item in ListBoxItems.
            this.SelectedItem = this.ListBoxItems.Single(x => x.LineStyle == LineStyle.ContinuousHairLine);

            // A null list, or (inside the method) an empty one, leaves the defaults: Thin weight,
            // None line style, black on every side.
            if (formatChangesList != null)
            {
                this.InitializeStyleSettingModelObjectsWithFormatChangesList(formatChangesList);
            }
        }
        #endregion

        #region Private Methods
        /// <summary>
        /// Every side starts as Thin weight and None line style. The colour settings start from the
        /// current Color, which the constructor sets to black before this call.
        /// </summary>
        private void InitializeStyleSettingModelObjects()
        {
            this.TopWeight = new StyleSettingViewModel("BorderTopWeight", "Thin", _adapter);
            this.BottomWeight = new StyleSettingViewModel("BorderBottomWeight", "Thin", _adapter);
            this.LeftWeight = new StyleSettingViewModel("BorderLeftWeight", "Thin", _adapter);
            this.RightWeight = new StyleSettingViewModel("BorderRightWeight", "Thin", _adapter);

            this.TopLineStyle = new StyleSettingViewModel("BorderTopLineStyle", "None", _adapter);
            this.BottomLineStyle = new StyleSettingViewModel("BorderBottomLineStyle", "None", _adapter);
            this.RightLineStyle = new StyleSettingViewModel("BorderRightLineStyle", "None", _adapter);
            this.LeftLineStyle = new StyleSettingViewModel("BorderLeftLineStyle", "None", _adapter);

            this.BorderTopColor = new StyleSettingViewModel("BorderTopColor", Color, _adapter);
            this.BorderLeftColor = new StyleSettingViewModel("BorderLeftColor", Color, _adapter);
            this.BorderRightColor = new StyleSettingViewModel("BorderRightColor", Color, _adapter);
            this.BorderBottomColor = new StyleSettingViewModel("BorderBottomColor", Color, _adapter);
        }

        /// <summary>
        /// This function initializes StyleSettingModel objects with Default or edit config
        /// </summary>
        /// <param name="formatChangesList">
        /// Format changes - This is the parameter to identify whether created/Editing the borders
        /// </param>
        public void InitializeStyleSettingModelObjectsWithFormatChangesList(List<FormatChange> formatChangesList)
        {
            // _isEdit stays true from here to the end of the loading steps. During that time
            // SetIndividualBorderStyleAndWeight updates only the preview and leaves the loaded
            // settings unchanged, and IsPresetBordersChecked is not forced on.
            if (formatChangesList != null && formatChangesList.Count > 0)
            {
                //// If format changes list is not empty then feature of editing styles from selected cells
                //// Need to set isEditMode as true to send formatChanges to BorderStyleObject from OTM (Called OnGalleryItemButtonClicked method in OTM)
                _isEdit = true;
                // Properties with no matching case are ignored. A repeated property overwrites the
                // earlier entry.
                foreach (var fc in formatChangesList)
                {
                    switch (fc.Property)
                    {
                        case "BorderTopColor":
                            this.SetSettingModel(this.BorderTopColor, fc);
                            // Keeps the preview colour in step with the loaded setting and raises
                            // the notification for the binding.
                            this.LineTopColor = BorderTopColor.Value;
                            break;
                        case "BorderBottomColor":
                            this.SetSettingModel(this.BorderBottomColor, fc);
                            this.LineBottomColor = BorderBottomColor.Value;
                            break;
                        case "BorderLeftColor":
                            this.SetSettingModel(this.BorderLeftColor, fc);
                            this.LineLeftColor = BorderLeftColor.Value;
                            break;
                        case "BorderRightColor":
                            this.SetSettingModel(this.BorderRightColor, fc);
                            this.LineRightColor = BorderRightColor.Value;
                            break;
                        case "BorderLeftLineStyle":
                            this.SetSettingModel(this.LeftLineStyle, fc);
                            break;
                        case "BorderRightLineStyle":
                            this.SetSettingModel(this.RightLineStyle, fc);
                            break;
                        case "BorderTopLineStyle":
                            this.SetSettingModel(this.TopLineStyle, fc);
                            break;
                        case "BorderBottomLineStyle":
                            this.SetSettingModel(this.BottomLineStyle, fc);
                            break;
                        case "BorderTopWeight":
                            this.SetSettingModel(this.TopWeight, fc);
                            break;
                        case "BorderLeftWeight":
                            this.SetSettingModel(this.LeftWeight, fc);
                            break;
                        case "BorderRightWeight":
                            this.SetSettingModel(this.RightWeight, fc);
                            break;
                        case "BorderBottomWeight":
                            this.SetSettingModel(this.BottomWeight, fc);
                            break;
                    }
                }

                /* Set Default values and styles based on border config in edit mode */
                this.Color = this.BorderLeftColor.Value;
                // Each call selects the loaded style and then checks its side, which refreshes
                // that side's preview only, because _isEdit is still true.
                this.SetLineStyle(this.TopLineStyle.Value, this.TopWeight.Value, Border.Top);
                this.SetLineStyle(this.BottomLineStyle.Value, this.BottomWeight.Value, Border.Bottom);
                this.SetLineStyle(this.RightLineStyle.Value, this.RightWeight.Value, Border.Right);
                this.SetLineStyle(this.LeftLineStyle.Value, this.LeftWeight.Value, Border.Left);
                // Edit mode is left before the check below, so setting IsPresetBordersChecked can
                // update the setting models. The update only sets them all checked, which they
                // already are when this branch runs.
                _isEdit = false;
                // Only when all twelve loaded settings are enabled is the border treated as
                // preset.
                if (TopWeight.IsChecked && TopLineStyle.IsChecked && BorderTopColor.IsChecked && BottomWeight.IsChecked && BottomLineStyle.IsChecked && BorderBottomColor.IsChecked && LeftWeight.IsChecked && LeftLineStyle.IsChecked && BorderLeftColor.IsChecked && RightWeight.IsChecked && RightLineStyle.IsChecked && BorderRightColor.IsChecked)
                {
                    /* If the borders are created using 'preset borders' IsPresetBordersChecked will be true else false */
                    /* This is to enable/disable other style models */
                    this.IsPresetBordersChecked = true;
                }
            }
        }

        /// <summary>
        /// This function sets the Border colors and weights based on Border style model
        /// </summary>
        /// <param name="borderLineStyle">
        /// line style for basic borders
        /// </param>
        /// <param name="borderWeightStyle">
        /// weight based on line style
        /// </param>
        /// <param name="border">
        /// Border side
        /// </param>
        private void SetLineStyle(string borderLineStyle, string borderWeightStyle, Border border)
        {
            // The style is looked up by concatenation, e.g. "Dash" + "Medium" gives "DashMedium".
            // A None line style instead selects the first list item, which is the None entry, so
            // the side setter then unchecks that side.
            if (borderLineStyle != "None")
            {
                this.SetSelectedItemLineStyle(borderLineStyle + borderWeightStyle);
            }
            else
            {
                // Relies on the None entry being first in ListBoxItems.
                this.SelectedItem = this.ListBoxItems.FirstOrDefault();
            }

            switch (border)
            {
                case Border.Top:
                    this.IsTopChecked = true;
                    break;
                case Border.Bottom:
                    this.IsBottomChecked = true;
                    break;
                case Border.Right:
                    this.IsRightChecked = true;
                    break;
                case Border.Left:
                    this.IsLeftChecked = true;
                    break;
            }
        }

        /// <summary>
        /// This function sets style for list box selection from config to list box items
        /// </summary>
        /// <param name="lineStyleStr">
        /// Border style from config
        /// </param>
        private void SetSelectedItemLineStyle(string lineStyleStr)
        {
            LineStyle linestyle;
            // The result of TryParse is not checked. Single then needs exactly one list item with
            // the parsed style, or it throws.
            LineStyleParser.TryParse(lineStyleStr, out linestyle);
            this.SelectedItem = this.ListBoxItems.Single(x => x.LineStyle == linestyle);
        }

        /// <summary>
        /// This function calls when 'None' radio button is clicked. This uncheckes all other sides
        /// </summary>
        /// <param name="sender">
        /// OTM command parameter
        /// </param>
        private void NoneClick(object sender)
        {
            this.CheckUnCheckAllBorderSides(false, true);
        }

        /// <summary>
        /// This function calls when 'Outline' button is clicked. This checks all sides
        /// </summary>
        /// <param name="sender">
        /// OTM command parameter
        /// </param>
        private void OutLineClick(object sender)
        {
            this.CheckUnCheckAllBorderSides(true, false);
        }

        /// <summary>
        /// This function calls when 'Top' button is clicked. This checks/unchecks top
        /// </summary>
        /// <param name="sender">
        /// OTM command parameter
        /// </param>
        private void TopClick(object sender)
        {
            // The toggle goes through the setter's guard, so right after a style or colour change
            // this checks the side even if it was already checked.
            this.IsTopChecked = !this.IsTopChecked;
        }

        /// <summary>
        /// This function calls when 'Bottom' button is clicked. This checks/unchecks Bottom
        /// </summary>
        /// <param name="sender">
        /// OTM command parameter
        /// </param>
        private void BottomClick(object sender)
        {
            this.IsBottomChecked = !this.IsBottomChecked;
        }

        /// <summary>
        /// This function calls when 'Left' button is clicked. This checks/unchecks Left
        /// </summary>
        /// <param name="sender">
        /// OTM command parameter
        /// </param>
        private void LeftClick(object sender)
        {
            this.IsLeftChecked = !this.IsLeftChecked;
        }

        /// <summary>
        /// This function calls when 'Right' button is clicked. This checks/unchecks Right
        /// </summary>
        /// <param name="sender">
        /// OTM command parameter
        /// </param>
        private void RightClick(object sender)
        {
            this.IsRightChecked = !this.IsRightChecked;
        }

        /// <summary>
        /// This function Adds LineStyleColorAndWeight objects to listbox items
        /// </summary>
        private void AddImageSourceToListBoxItems()
        {
            // The order matters: the None entry must stay first, because SetLineStyle selects
            // FirstOrDefault for a None style. Dash arrays are in multiples of the stroke
            // thickness, so with thickness 2, {3, 2} draws 6 units of dash and 4 units of gap. {1,
            // 0} draws a solid line.
            this.ListBoxItems.Add(new LineStyleColorAndWeight(LineStyle.None, 0, Color, new DoubleCollection(new double[] { 0, 0 })) { });
            this.ListBoxItems.Add(new LineStyleColorAndWeight(LineStyle.ContinuousHairLine, 1, Color, new DoubleCollection(new[] { 1.0, 0.0 })) { });
            this.ListBoxItems.Add(new LineStyleColorAndWeight(LineStyle.DotThin, 2, Color, new DoubleCollection(new[] { 1.0, 3.0 })) { });
            this.ListBoxItems.Add(new LineStyleColorAndWeight(LineStyle.DashDotDotThin, 2, Color, new DoubleCollection(new[] { 4.0, 3.0, 0.5, 3.0, 0.5, 3.0 })) { });
            this.ListBoxItems.Add(new LineStyleColorAndWeight(LineStyle.DashDotThin, 2, Color, new DoubleCollection(new[] { 4.0, 3.0, 0.5, 3.0 })) { });
            this.ListBoxItems.Add(new LineStyleColorAndWeight(LineStyle.DashThin, 2, Color, new DoubleCollection(new[] { 3.0, 2.0 })) { });
            this.ListBoxItems.Add(new LineStyleColorAndWeight(LineStyle.ContinuousThin, 2, Color, new DoubleCollection(new[] { 1.0, 0.0 })) { });
            this.ListBoxItems.Add(new LineStyleColorAndWeight(LineStyle.DashDotDotMedium, 3, Color, new DoubleCollection(new[] { 4.0, 3.0, 0.5, 3.0, 0.5, 3.0 })) { });
            this.ListBoxItems.Add(new LineStyleColorAndWeight(LineStyle.SlantDashDotMedium, 3, Color, new DoubleCollection(new[] { 5.0, 2.0, 1.0, 2.0 })) { });
            this.ListBoxItems.Add(new LineStyleColorAndWeight(LineStyle.DashDotMedium, 3, Color, new DoubleCollection(new[] { 4.0, 3.0, 0.5, 3.0 })) { });
            this.ListBoxItems.Add(new LineStyleColorAndWeight(LineStyle.DashMedium, 3, Color, new DoubleCollection(new[] { 3.0, 2.0 })) { });
            this.ListBoxItems.Add(new LineStyleColorAndWeight(LineStyle.ContinuousMedium, 3, Color, new DoubleCollection(new[] { 1.0, 0.0 })) { });
            this.ListBoxItems.Add(new LineStyleColorAndWeight(LineStyle.ContinuousThick, 4, Color, new DoubleCollection(new[] { 1.0, 0.0 })) { });
            // DoubleThick uses thickness 1 with a solid dash. The double look depends on
            // IsXDoubleSelected, which is set when the parsed line style is "Double".
            this.ListBoxItems.Add(new LineStyleColorAndWeight(LineStyle.DoubleThick, 1, Color, new DoubleCollection(new[] { 1.0, 0.0 })) { });
        }

        /// <summary>
        /// This function checks/unchecks all border sides based on parameter
        /// </summary>
        /// <param name="checkedValue">
        /// Check or uncheck value
        /// </param>
        /// <param name="isNoneClick">
        /// This is to identify the click event source.
        /// </param>
        private void CheckUnCheckAllBorderSides(bool checkedValue, bool isNoneClick)
        {
            // None sets the guard flags to true, so the side setters take the assigned false as
            // is. Outline clears them, so each side setter re-enters and ends checked.
            if (isNoneClick)
            {
                this.SetSelectionChangedFlag(true);
            }
            else
            {
                this.SetSelectionChangedFlag(false);
            }

            // Each assignment runs the full side setter, including the preview and setting updates
            // for that side.
            this.IsRightChecked = checkedValue;
            this.IsLeftChecked = checkedValue;
            this.IsTopChecked = checkedValue;
            this.IsBottomChecked = checkedValue;
        }

        /// <summary>
        /// This function sets selectionChangedFlag's
        /// </summary>
        /// <param name="value">
        /// flag value
        /// </param>
        private void SetSelectionChangedFlag(bool value)
        {
            // The flag is false after any change of SelectedItem or Color, which arms the re-entry
            // in every side setter until that side has been set once.
            this._isBottomCheckedAfterStyleChanged = value;
            this._isTopCheckedAfterStyleChanged = value;
            this._isRightCheckedAfterStyleChanged = value;
            this._isLeftCheckedAfterStyleChanged = value;
        }

        /// <summary>
        /// This function sets the border weight based on clicked side selection
        /// </summary>
        /// <param name="border">
        /// selected side
        /// </param>
        private void SetLineWeightAndStyleBasedOnSelection(Border border)
        {
            // Outside edit mode, checking any side turns on the preset flag, which enables all
            // twelve setting models.
            if (!_isEdit)
            {
                /* Outside edit mode a side selection marks the borders as preset, which enables all border style models */
                this.IsPresetBordersChecked = true;
            }

            if (this.SelectedItem != null)
            {
                this.IsSlantDashDotStyle = false;
                // The preview line is rebuilt with the current Color, so the preview shows the
                // chosen colour.
                LineStyleColorAndWeight lineStyle = LineStyleColorAndWeight.LinePreviewFactory(this.SelectedItem.LineStyle, Color);
                string borderWeightStyle = LineStyleParser.GetBorderWeightStyle(this.SelectedItem.LineStyle);
                string borderLineStyle = LineStyleParser.GetBorderLineStyle(this.SelectedItem.LineStyle);
                this.SetIndividualBorderStyleAndWeight(border, lineStyle.StrokeThickness, lineStyle.StrokeDashArray, borderWeightStyle, borderLineStyle);
                // Cleared first and set again only for SlantDashDotMedium, so the flag follows
                // whichever side was set last.
                if (SelectedItem.LineStyle == LineStyle.SlantDashDotMedium)
                {
                    this.IsSlantDashDotStyle = true;
                }
            }
        }

        /// <summary>
        /// This function sets the individual Border colors and weights based on Border style model
        /// </summary>
        /// <param name="borderLineStyle">
        /// line style for basic borders
        /// </param>
        /// <param name="borderWeightStyle">
        /// weight based on line style
        /// </param>
        /// <param name="border">
        /// Border side
        /// </param>
        /// <param name="strokeThickness">
        /// line strokethickness for preview
        /// </param>
        /// <param name="strokeDashArray">
        /// line strokeDashArray for preview
        /// </param>
        private void SetIndividualBorderStyleAndWeight(Border border, double strokeThickness, DoubleCollection strokeDashArray, string borderWeightStyle, string borderLineStyle)
        {
            switch (border)
            {
                case Border.Top:
                    if (borderLineStyle == "Double")
                    {
                        this.IsTopDoubleSelected = true;
                    }
                    else
                    {
                        this.IsTopDoubleSelected = false;
                    }

                    this.StrokeThicknessTop = strokeThickness;
                    this.StrokeDashArrayTop = strokeDashArray;
                    // In edit mode only the preview changes, so values loaded from the cells are
                    // not overwritten by the list selection.
                    if (!this._isEdit)
                    {
                        this.TopWeight.Value = borderWeightStyle;
                        this.TopLineStyle.Value = borderLineStyle;
                        // Writing LineTopColor also writes BorderTopColor.Value, because that
                        // property wraps the setting.
                        this.LineTopColor = Color;
                        this.BorderTopColor.Value = this.LineTopColor;
                    }

                    break;
                case Border.Bottom:
                    if (borderLineStyle == "Double")
                    {
                        this.IsBottomDoubleSelected = true;
                    }
                    else
                    {
                        this.IsBottomDoubleSelected = false;
                    }

                    this.StrokeThicknessBottom = strokeThickness;
                    this.StrokeDashArrayBottom = strokeDashArray;
                    if (!this._isEdit)
                    {
                        this.BottomWeight.Value = borderWeightStyle;
                        this.BottomLineStyle.Value = borderLineStyle;
                        this.LineBottomColor = Color;
                        this.BorderBottomColor.Value = this.LineBottomColor;
                    }

                    break;

                case Border.Left:
                    if (borderLineStyle == "Double")
                    {
                        this.IsLeftDoubleSelected = true;
                    }
                    else
                    {
                        this.IsLeftDoubleSelected = false;
                    }

                    this.StrokeThicknessLeft = strokeThickness;
                    this.StrokeDashArrayLeft = strokeDashArray;
                    if (!this._isEdit)
                    {
                        this.LeftWeight.Value = borderWeightStyle;
                        this.LeftLineStyle.Value = borderLineStyle;
                        this.LineLeftColor = Color;
                        this.BorderLeftColor.Value = this.LineLeftColor;
                    }

                    break;
                case Border.Right:
                    if (borderLineStyle == "Double")
                    {
                        this.IsRightDoubleSelected = true;
                    }
                    else
                    {
                        this.IsRightDoubleSelected = false;
                    }

                    this.StrokeThicknessRight = strokeThickness;
                    this.StrokeDashArrayRight = strokeDashArray;
                    if (!this._isEdit)
                    {
                        this.RightWeight.Value = borderWeightStyle;
                        this.RightLineStyle.Value = borderLineStyle;
                        this.LineRightColor = Color;
                        this.BorderRightColor.Value = this.LineRightColor;
                    }

                    break;
            }
        }

        /// <summary>
        /// This function sets the IsChecked property of all other style models if we click on preset border buttons
        /// </summary>
        private void SetStyleModelObjectsEnabledProperty()
        {
            // In edit mode the IsChecked flags loaded from the format changes are kept unchanged.
            if (!this._isEdit)
            {
                if (this.IsPresetBordersChecked)
                {
                    this.TopWeight.IsChecked = true;
                    this.TopLineStyle.IsChecked = true;
                    this.BorderTopColor.IsChecked = true;
                    this.BottomWeight.IsChecked = true;
                    this.BottomLineStyle.IsChecked = true;
                    this.BorderBottomColor.IsChecked = true;
                    this.LeftWeight.IsChecked = true;
                    this.LeftLineStyle.IsChecked = true;
                    this.BorderLeftColor.IsChecked = true;
                    this.RightWeight.IsChecked = true;
                    this.RightLineStyle.IsChecked = true;
                    this.BorderRightColor.IsChecked = true;
                }
                else
                {
                    this.TopWeight.IsChecked = false;
                    this.TopLineStyle.IsChecked = false;
                    this.BorderTopColor.IsChecked = false;
                    this.BottomWeight.IsChecked = false;
                    this.BottomLineStyle.IsChecked = false;
                    this.BorderBottomColor.IsChecked = false;
                    this.LeftWeight.IsChecked = false;
                    this.LeftLineStyle.IsChecked = false;
                    this.BorderLeftColor.IsChecked = false;
                    this.RightWeight.IsChecked = false;
                    this.RightLineStyle.IsChecked = false;
                    this.BorderRightColor.IsChecked = false;
                }
            }
        }

        /// <summary>
        /// This function updates the color property of LineStyleColorAndWeight objects
        /// </summary>
        private void UpdateStylesColorWithNewBorderColor()
        {
            // Items are changed in place, so the collection raises no change notification. Any
            // visual update depends on each item's own StrokeColor.
            for (int i = 0; i < this.ListBoxItems.Count; i++)
            {
                this.ListBoxItems[i].StrokeColor = this.Color;
            }
        }

        /// <summary>
        /// This function sets the setting model config from format change
        /// </summary>
        /// <param name="styleSettingModel">
        /// setting model objects
        /// </param>
        /// <param name="formatChange">
        /// format change from  edit feature
        /// </param>
        private void SetSettingModel(StyleSettingViewModel styleSettingModel, FormatChange formatChange)
        {
            // Copies property name, value and enabled state. The enabled state later decides
            // whether the loaded border counts as preset.
            styleSettingModel.Property = formatChange.Property;
            styleSettingModel.Value = formatChange.Value;
            styleSettingModel.IsChecked = formatChange.Enabled;
        }

        #endregion
    }
    #endregion
}
