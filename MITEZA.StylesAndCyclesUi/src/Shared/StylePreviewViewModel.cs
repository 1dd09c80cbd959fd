/*
 * Holds the font, fill, number-format and border values that a style preview binds to, taken from
 * a StyleViewModel's settings. The constructor passes every existing format change of the model
 * through ApplyFontOptionsToPreview and ApplyBorderOptionsToPreview, so the preview starts in step
 * with the style. After that, the StyleViewModel's OnSettingChanged event only re-raises
 * PropertyChanged, and the preview fields move only when those two Apply methods are called.
 * Borders are rebuilt one side at a time from the StyleViewModel's current values, and FontColor
 * is read from its settings on every get.
 */
using System;
using System.Windows.Media;

using FENDALIO.Interfaces;

using MITEZA.Localization;
using MITEZA.OfficeToolsManagerBaseUi.SharedViewModels;
using MITEZA.OfficeUi;
using MITEZA.StylesAndCyclesUi.Shared;

namespace MITEZA.StylesAndCyclesUi.Shared
{
	public class StylePreviewViewModel : BaseViewModel
	{
		private string _previewTextBlockVariant;
		private string _previewTextBlockFontWeight;
		private string _previewTextBlockFontStyle;
		private string _previewTextBlockFontSize;
		private string _previewTextBlockFontName;
		private string _previewTextBlockTextDecorations;
		private string _previewTextBlockUnderLine;
		private string _fillColor;
		private LineStyleColorAndWeight _leftBorder;
		private LineStyleColorAndWeight _topBorder;
		private LineStyleColorAndWeight _rightBorder;
		private LineStyleColorAndWeight _bottomBorder;

		public IStylesAndCyclesAdapter _adapter { get; set; }
		private StyleViewModel _styleViewModel;

		/// <summary>
		/// Font size text restored when Superscript or Subscript is switched off and no size in the
		/// shown range has been remembered; the constructor fills it from the adapter.
		/// </summary>
		private string _defaultFont = "";
		private readonly string _defaultVariant = "None";
		/// <summary>
		/// Gray returned by FontColor for an empty style, so the preview of an empty style is drawn
		/// in gray.
		/// </summary>
		private readonly string _disabledBrushColor = "#BCBCBC";
		/// <summary>
		/// Last font size applied without clamping; it stays empty until such a size arrives.
		/// </summary>
		private string _selectedFontSize = "";
		/// <summary>
		/// Shown while no number format is enabled, and restored when one is disabled.
		/// </summary>
		private string _previewText = ResourceStrings.CustomStyles_StyleEditor_Preview_Text;
		public StylePreviewViewModel(IStylesAndCyclesAdapter adapter, StyleViewModel viewModel)
		{
			_adapter = adapter;
			_styleViewModel = viewModel;
			// Read before the changes are passed through, because a Superscript or Subscript
			// change that is switched off falls back to this value.
			_defaultFont = _adapter.GetDefaultFontSize().ToString();
			// Each setting change re-raises PropertyChanged under that setting's name, and also
			// for FontColor, whose getter reads the live settings.
			_styleViewModel.OnSettingChanged += StyleChanged;
			// Each change is wrapped in a fresh StyleSettingViewModel and given to both Apply
			// methods; each method ignores properties outside its own switch.
			foreach (FormatChange change in viewModel.Model.FormatChanges.FormatChanges)
			{
				StyleSettingViewModel svm = new StyleSettingViewModel(change, adapter);
				ApplyFontOptionsToPreview(svm);
				ApplyBorderOptionsToPreview(svm);
			}
		}

		private void StyleChanged(StyleSettingViewModel setting)
		{
			OnPropertyChanged(setting.Property);
			OnPropertyChanged(nameof(FontColor));
		}

		public string PreviewText
		{
			get => _previewText;
			set
			{
				if (_previewText != value)
				{
					_previewText = value;
					OnPropertyChanged("PreviewText");
				}
			}
		}

		public string Variant
		{
			get { return _previewTextBlockVariant; }
			set
			{
				if (_previewTextBlockVariant != value)
				{
					_previewTextBlockVariant = value;
					OnPropertyChanged("Variant");
				}
			}
		}

		public string FontWeight
		{
			get { return _previewTextBlockFontWeight; }
			set
			{
				if (_previewTextBlockFontWeight != value)
				{
					_previewTextBlockFontWeight = value;
					OnPropertyChanged("FontWeight");
				}
			}
		}

		public string FontStyle
		{
			get { return _previewTextBlockFontStyle; }
			set
			{
				if (_previewTextBlockFontStyle != value)
				{
					_previewTextBlockFontStyle = value;
					OnPropertyChanged("FontStyle");
				}
			}
		}

		public string FontSize
		{
			get { return _previewTextBlockFontSize; }
			set
			{
				if (_previewTextBlockFontSize != value)
				{
					_previewTextBlockFontSize = value;
					OnPropertyChanged("FontSize");
				}
			}
		}

		public string FontName
		{
			get { return _previewTextBlockFontName; }
			set
			{
				if (_previewTextBlockFontName != value)
				{
					_previewTextBlockFontName = value;
					OnPropertyChanged("FontName");
				}
			}
		}

		public string TextDecorations
		{
			get { return _previewTextBlockTextDecorations; }
			set
			{
				if (_previewTextBlockTextDecorations != value)
				{
					_previewTextBlockTextDecorations = value;
					OnPropertyChanged("TextDecorations");
				}
			}
		}

		public string UnderLine
		{
			get { return _previewTextBlockUnderLine; }
			set
			{
				if (_previewTextBlockUnderLine != value)
				{
					_previewTextBlockUnderLine = value;
					OnPropertyChanged("UnderLine");
				}
			}
		}

		public string FontColor
		{
			get
			{
				StyleSettingViewModel fontColorSetting;
				// An enabled FontColor setting wins. Otherwise an empty style shows gray and any
				// other style shows black, as the text of Colors.Black.ToString().
				if (_styleViewModel.Settings.TryGetValue("FontColor", out fontColorSetting) && fontColorSetting.Enabled)
					return fontColorSetting.Value;

				if (_styleViewModel.IsEmpty)
					return _disabledBrushColor;
				else
					return Colors.Black.ToString();
			}
		}
		/// <summary>
		/// Raises PropertyChanged on every set, even when the value has not changed.
		/// </summary>
		public string FillColor
		{
			get { return _fillColor; }
			set
			{
				_fillColor = value;
				OnPropertyChanged(nameof(FillColor));
			}
		}

		/// <summary>
		/// A new factory object always differs by reference, so every rebuild notifies; the same
		/// holds for the other three sides.
		/// </summary>
		public LineStyleColorAndWeight LeftBorder
		{
			get { return _leftBorder; }
			set
			{
				if (ReferenceEquals(_leftBorder, value)) return;
				_leftBorder = value;
				OnPropertyChanged(nameof(LeftBorder));
			}
		}

		public LineStyleColorAndWeight TopBorder
		{
			get { return _topBorder; }
			set
			{
				if (ReferenceEquals(_topBorder, value)) return;
				_topBorder = value;
				OnPropertyChanged(nameof(TopBorder));
			}
		}

		public LineStyleColorAndWeight RightBorder
		{
			get { return _rightBorder; }
			set
			{
				if (ReferenceEquals(_rightBorder, value)) return;
				_rightBorder = value;
				OnPropertyChanged(nameof(RightBorder));
			}
		}

		public LineStyleColorAndWeight BottomBorder
		{
			get { return _bottomBorder; }
			set
			{
				if (ReferenceEquals(_bottomBorder, value)) return;
				_bottomBorder = value;
				OnPropertyChanged(nameof(BottomBorder));
			}
		}

		public void ApplyFontOptionsToPreview(StyleSettingViewModel styleModel)
		{
			switch (styleModel.Property)
			{
				case "FontName":
					FontName = styleModel.Value;
					break;

				case "Regular":
					FontWeight = "Regular";
					FontStyle = "Normal";
					break;

				case "Bold":
					FontWeight = "Bold";
					FontStyle = "Normal";
					break;

				case "Italic":
					FontWeight = "Regular";
					FontStyle = "Italic";
					break;

				case "BoldItalic":
					FontWeight = "Bold";
					FontStyle = "Italic";
					break;

				case "FontSize":
					// Text that fails to parse leaves 0 and is ignored, as is any size not
					// strictly between 1 and 409. Sizes above 14 are shown as 14 and are not
					// remembered. For example, "20" shows 14, while "11" shows 11 and is stored in
					// _selectedFontSize.
					double fontsize = 0;
					double.TryParse(styleModel.Value, out fontsize);
					if (fontsize > 1 && fontsize < 409)
					{
						if (fontsize > 14)
						{
							FontSize = (14).ToString();
						}
						else
						{
							FontSize = styleModel.Value;
							_selectedFontSize = FontSize;
						}
					}
					break;

				// Enabling shows the text at size 10. Disabling resets the variant and size only
				// if Subscript has not taken over, so switching Superscript off does not cancel an
				// active Subscript. The size then returns to the remembered size, or else the
				// adapter default.
				case "Superscript":
					if (styleModel.Enabled)
					{
						Variant = "Superscript";
						FontSize = "10";
					}
					if (!styleModel.Enabled && Variant != "Subscript")
					{
						Variant = _defaultVariant;
						FontSize = (_selectedFontSize != string.Empty) ? _selectedFontSize : _defaultFont;
					}
					break;

				// Same as Superscript, with the two variants swapped.
				case "Subscript":
					if (styleModel.Enabled)
					{
						Variant = "Subscript";
						FontSize = "10";
					}
					if (!styleModel.Enabled && Variant != "Superscript")
					{
						Variant = _defaultVariant;
						FontSize = (_selectedFontSize != string.Empty) ? _selectedFontSize : _defaultFont;
					}
					break;

				case "Underline":
					ApplyFontUnderlineOptionsToPreview(styleModel);
					break;

				case "Strikethrough":
					if (styleModel.Enabled)
					{
						TextDecorations = "Strikethrough";
					}
					else
					{
						TextDecorations = "None";
					}
					break;

				// The string returned by the adapter's ValidateNumberFormat becomes the preview
				// text.
				case "NumberFormat":
					if (styleModel.Enabled)
					{
						PreviewText = _adapter.ValidateNumberFormat(styleModel.Value);
					}
					else
					{
						PreviewText = ResourceStrings.CustomStyles_StyleEditor_Preview_Text;
					}
					break;

				// A disabled fill shows as transparent, not as the last chosen color.
				case "FillColor":
					if (styleModel.Enabled)
					{
						FillColor = styleModel.Value;
					}
					else
					{
						FillColor = Colors.Transparent.ToString();
					}
					break;
			}
		}

		/// <summary>
		/// Any of a side's three settings rebuilds that whole side from the StyleViewModel's
		/// current line style, weight and color, not from the passed setting's value, so a side is
		/// always drawn from a matching trio. For example, "Dash" and "Medium" give a DashMedium
		/// preview 2.0 thick with the pattern 3, 2.
		/// </summary>
		public void ApplyBorderOptionsToPreview(StyleSettingViewModel setting)
		{
			switch (setting.Property)
			{
				case "BorderLeftColor":
				case "BorderLeftLineStyle":
				case "BorderLeftWeight":
					LeftBorder = LineStyleColorAndWeight.LinePreviewFactory(_styleViewModel.BorderLeftLineStyle.Value, _styleViewModel.BorderLeftWeight.Value, _styleViewModel.BorderLeftColor.Value);
					break;

				case "BorderTopColor":
				case "BorderTopLineStyle":
				case "BorderTopWeight":
					TopBorder = LineStyleColorAndWeight.LinePreviewFactory(_styleViewModel.BorderTopLineStyle.Value, _styleViewModel.BorderTopWeight.Value, _styleViewModel.BorderTopColor.Value);
					break;

				case "BorderRightColor":
				case "BorderRightLineStyle":
				case "BorderRightWeight":
					RightBorder = LineStyleColorAndWeight.LinePreviewFactory(_styleViewModel.BorderRightLineStyle.Value, _styleViewModel.BorderRightWeight.Value, _styleViewModel.BorderRightColor.Value);
					break;

				case "BorderBottomColor":
				case "BorderBottomLineStyle":
				case "BorderBottomWeight":
					BottomBorder = LineStyleColorAndWeight.LinePreviewFactory(_styleViewModel.BorderBottomLineStyle.Value, _styleViewModel.BorderBottomWeight.Value, _styleViewModel.BorderBottomColor.Value);
					break;
			}
		}

		private void ApplyFontUnderlineOptionsToPreview(StyleSettingViewModel styleModel)
		{
			// Any value other than the five listed leaves UnderLine unchanged.
			switch (styleModel.Value)
			{
				case "Single":
					UnderLine = "Single";
					break;

				case "Double":
					UnderLine = "Double";
					break;

				case "SingleAccounting":
					UnderLine = "SingleAccounting";
					break;

				case "DoubleAccounting":
					UnderLine = "DoubleAccounting";
					break;

				case "None":
					UnderLine = "None";
					break;
			}
		}

		private void SetDefaults()
		{
			Variant = _defaultVariant;
			FontSize = _defaultFont;
		}
	}
}
