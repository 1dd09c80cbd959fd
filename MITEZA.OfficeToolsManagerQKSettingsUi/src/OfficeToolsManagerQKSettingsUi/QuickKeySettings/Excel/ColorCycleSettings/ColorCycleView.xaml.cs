/*
 * Hosts the color cycle settings form and defines its view model, which shapes the shared Excel
 * cycle editor for one of three cycles chosen by name. The view picks the form size from the cycle
 * name and binds a ColorCycleViewmodel. The view model's constructor sets per-cycle fields and
 * loads theme colors from the adapter's JSON. Only after that does it build SettingsModel.
 * AssignCustomProperties and ConvertToCycleStepViewModel then read those fields and each step's
 * first format change.
 */
using System.Collections.ObjectModel;
using System.ComponentModel;
using System.Windows;
using System.Windows.Media;
using FENDALIO.Interfaces;
using FENDALIO.Utilities;
using MITEZA.OfficeToolsManagerBaseUi.SharedBaseViewModels;
using MITEZA.OfficeToolsManagerBaseUi.SharedViewModels;
using MITEZA.OfficeToolsManagerQKSettingsUi.QuickKeySettings.Excel.Shared;
using MITEZA.OfficeUi.Core;
using MITEZA.OfficeUi.Utilities;
using MITEZA.Localization;
using MITEZA.PubSub;

namespace MITEZA.OfficeToolsManagerQKSettingsUi.QuickKeySettings.Excel.ColorCycleSettings
{
	/// <summary>
	/// Interaction logic for ColorCycleView.xaml
	/// </summary>
	public partial class ColorCycleView : BaseOfficeWPFHost
	{
		private ColorCycleViewmodel cycleSettingsViewModel;
		private IOfficeToolsManagerAdapter Adapter = null;

		double _formWidth = 370;
		double _formHeight = 620;
		public ColorCycleView(QuickKeyViewModel selectedQuickKeyData, IOfficeToolsManagerAdapter adapter, string cycleName, PubSubManager navigator, OTMPageViewModel.CloseDelegate onClose) : base(ResourceStrings.CustomCycleEditor_MIType)
		{
			InitializeComponent();
			// The blue/black cycle form is 400 high instead of 620; the 370 width is the same for
			// every cycle.
			if (cycleName == "BlueBlackCycle")
			{
				_formHeight = 400;
			}
			FormSize = new Size(_formWidth, _formHeight);
			Adapter = adapter;
			cycleSettingsViewModel = new ColorCycleViewmodel(selectedQuickKeyData, adapter, cycleName, navigator, onClose);
			this.DataContext = cycleSettingsViewModel;
		}
	}

	public class ColorCycleViewmodel : ExcelCycleSettingsViewModel
	{
		public bool ShouldDisplayNoFill { get; set; }
		public string CorporateColorType { get; set; }
		public string PreviewText { get; set; }

		private string _formatStepProperty = string.Empty;
		private string _stepSelectionHeaderName = string.Empty;
		private string _inputHeaderText = string.Empty;
		private string _title = string.Empty;
		private string _imageSource;
		private string _fontSource = "/MITEZA.StylesAndCyclesUi;Component/Resources/Images/Font_Color_2_16x16.png";
		private string _fillSource = "/MITEZA.StylesAndCyclesUi;Component/Resources/Images/Paint_Fill_2_16x16.png";

		/// <summary>
		/// The setter raises a change notification only when the path actually differs.
		/// </summary>
		public string ImageSource
		{
			get
			{
				return _imageSource;
			}
			set
			{
				if (_imageSource != value)
				{
					_imageSource = value;
					OnPropertyChanged(nameof(ImageSource));
				}
			}
		}

		/// <summary>
		/// Replaced in the constructor by colors parsed from the adapter's theme-color JSON.
		/// </summary>
		private ObservableCollection<ColorItem> themeColors = new ObservableCollection<ColorItem>();
		public ObservableCollection<ColorItem> ThemeColors
		{
			get { return themeColors; }
			set { themeColors = value; }
		}

		public ColorCycleViewmodel(QuickKeyViewModel selectedQuickKeyViewModel, IOfficeToolsManagerAdapter adapter, string cycleName, PubSubManager navigator, OTMPageViewModel.CloseDelegate onClose) : base(selectedQuickKeyViewModel, adapter, false, navigator, onClose)
		{
			// Set before InitializeSettings because the fill-color branch clears it again.
			PreviewText = ResourceStrings.CustomStyles_StyleEditor_BorderTab_PreviewCell_Text_Caption.ToUpper();
			InitializeSettings(cycleName);
			ThemeColors = new ObservableCollection<ColorItem>(JsonUtilities.ParseJson<System.Collections.Generic.List<ColorItem>>(adapter.GetThemeColors()));
			SettingsModel = InitializeCycle(); // we have this here because we have to have our custom values assigned BEFORE we initialize our cycle
		}

		/// <summary>
		/// Fills the header, title, icon and step-property fields for the font, fill or blue/black
		/// cycle. An unrecognized name leaves the strings empty and ImageSource null. The icon is
		/// written to the backing field, so no change notification fires; this runs before the view
		/// sets DataContext.
		/// </summary>
		private void InitializeSettings(string cycleName)
		{
			if (cycleName == "FontColorCycle")
			{
				_formatStepProperty = "FontColor";
				_stepSelectionHeaderName = ResourceStrings.BlueBlack_Cycle_Selection_Header;
				_inputHeaderText = ResourceStrings.BlueBlack_Cycle_Input_Header;
				_title = ResourceStrings.Excel_OfficeToolsManager_FontColorCycle + " " + ResourceStrings.Cycle_Setting_Caption;
				ShouldDisplayNoFill = false;
				CorporateColorType = "Font";
				_imageSource = _fontSource;
			}
			else if (cycleName == "FillColorCycle")
			{
				_formatStepProperty = "FillColor";
				_stepSelectionHeaderName = ResourceStrings.FillColor_Cycle_Selection_Header;
				_inputHeaderText = ResourceStrings.BlueBlack_Cycle_Input_Header;
				_title = ResourceStrings.Excel_OfficeToolsManager_FillColorCycle + " " + ResourceStrings.Cycle_Setting_Caption;
				// Only the fill cycle offers a no-fill choice.
				ShouldDisplayNoFill = true;
				CorporateColorType = "Fill";
				_imageSource = _fillSource;
				PreviewText = string.Empty;
			}
			else if (cycleName == "BlueBlackCycle")
			{
				_formatStepProperty = "FontColor";
				_stepSelectionHeaderName = ResourceStrings.BlueBlack_Cycle_Selection_Header;
				_inputHeaderText = ResourceStrings.BlueBlack_Cycle_Input_Header;
				_title = ResourceStrings.Excel_OfficeToolsManager_BlueBlackCycle + " " + ResourceStrings.Cycle_Setting_Caption;
				CorporateColorType = "Font";
				_imageSource = _fontSource;
				ShouldDisplayNoFill = false;
			}
		}

		/// <summary>
		/// Headers are uppercased here, whereas the preview cycle view model uppercases them when
		/// it initializes.
		/// </summary>
		protected override void AssignCustomProperties(MITEZA.OfficeToolsManagerQKSettingsUi.Excel.Shared.ViewModels.CycleSettingsViewModel settingsVM)
		{
			settingsVM.Name = _title;
			settingsVM.StepSelectionHeaderName = _stepSelectionHeaderName.ToUpper();
			settingsVM.CustomInputHeaderName = _inputHeaderText.ToUpper();
			settingsVM.FormatStepProperty = _formatStepProperty;
		}
		/// <summary>
		/// Expects each step to carry at least one format change. The first change's value becomes
		/// the selected step, so a step whose first change holds a color value shows that value as
		/// its choice.
		/// </summary>
		protected override MITEZA.OfficeToolsManagerQKSettingsUi.Excel.Shared.ViewModels.CycleSettingStepViewModel ConvertToCycleStepViewModel(FormatCycleStep style)
		{
			var viewModel = base.ConvertToCycleStepViewModel(style);
			viewModel.Validator = new ExcelQuickKeySettingsValidator(SelectedQuickKeyViewModel.CommandId);
			FormatChange changedThing = style.FormatChanges.FormatChanges[0];
			viewModel.SelectedStep = changedThing.Value;
			return viewModel;
		}
	}
}
