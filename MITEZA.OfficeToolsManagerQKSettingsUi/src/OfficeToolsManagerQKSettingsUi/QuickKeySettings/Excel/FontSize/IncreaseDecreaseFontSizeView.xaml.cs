/*
 * Defines a font-size settings view and view model that edit how much two quick keys raise and
 * lower font size. The constructor reads both amounts from the adapter. It also formats each key
 * combination for display and joins the two descriptions. Save writes both amounts back to the
 * adapter and closes the hosting form. Cancel closes the form without writing anything, so edits
 * held in the view model are dropped.
 */
using MITEZA.OfficeToolsManagerBaseUi.SharedViewModels;
using MITEZA.OfficeUi;
using MITEZA.OfficeUi.Commands;
using MITEZA.OfficeUi.Core;
using MITEZA.OfficeUi.Validation;
using MITEZA.Localization;
using MITEZA.PubSub;
using System;
using System.Windows;
using System.Windows.Input;
using MITEZA.Settings.QuickKeySettings;
using FENDALIO.Interfaces;
using MITEZA.OfficeToolsManagerBaseUi.SharedBaseViewModels;
using System.Windows.Media;

namespace MITEZA.OfficeToolsManagerQKSettingsUi.QuickKeySettings.Excel.FontSize
{
	/// <summary>
	/// Interaction logic for IncreaseDecreaseFontSizeView.xaml
	/// </summary>
	[Obsolete("We switched to using native functionality for this feature, so this settings view is deprecated. Keeping this around for a while incase people change their minds")]
	public partial class IncreaseDecreaseFontSizeView : BaseOfficeWPFHost
	{
		private IncreaseDecreaseFontSizeViewModel increaseDecreaseViewModel;
		private IOfficeToolsManagerAdapter Adapter = null;

		public IncreaseDecreaseFontSizeView(QuickKeyViewModel increaseFontSizeQuickkey, QuickKeyViewModel decreaseFontSizeQuickkey, IOfficeToolsManagerAdapter adapter, PubSubManager navigator, OTMPageViewModel.CloseDelegate onClose) : base(ResourceStrings.CustomCycleEditor_MIType)
		{
			InitializeComponent();
			Adapter = adapter;
			increaseDecreaseViewModel = new IncreaseDecreaseFontSizeViewModel(increaseFontSizeQuickkey, decreaseFontSizeQuickkey, adapter, navigator, onClose);
			// The validator is keyed on the increase quick key's command id only.
			increaseDecreaseViewModel.Validator = new ExcelQuickKeySettingsValidator(increaseFontSizeQuickkey.CommandId);
			this.DataContext = increaseDecreaseViewModel;
		}
	}

	[Obsolete("We switched to using native functionality for this feature, so this settings view is deprecated. Keeping this around for a while incase people change their minds")]
	public class IncreaseDecreaseFontSizeViewModel : BaseViewModel
	{
		private IOfficeToolsManagerAdapter Adapter = null;
		private int _increaseFontSizeValue;
		private int _decreaseFontSizeValue;

		/// <summary>
		/// Leaves the adapter, commands and display strings unset; only the parameterized
		/// constructor wires them.
		/// </summary>
		public IncreaseDecreaseFontSizeViewModel()
		{
		}

		public string IncreaseFontSizeKeyMask { get; set; }
		public string DecreaseFontSizeKeyMask { get; set; }
		public string Category { get; set; }
		public string Description { get; set; }

		public int IncreaseFontSizeValue
		{
			get
			{
				return _increaseFontSizeValue;
			}
			set
			{
				// Both setters only store the value without raising a change notification. The
				// adapter sees the value only when SaveFontSizeSettings runs.
				if (_increaseFontSizeValue != value)
				{
					_increaseFontSizeValue = value;
				}
			}
		}
		public int DecreaseFontSizeValue
		{
			get
			{
				return _decreaseFontSizeValue;
			}
			set
			{
				if (_decreaseFontSizeValue != value)
				{
					_decreaseFontSizeValue = value;
				}
			}
		}
		public IncreaseDecreaseFontSizeViewModel(QuickKeyViewModel increaseFontSizeQuickkey, QuickKeyViewModel decreaseFontSizeQuickkey, IOfficeToolsManagerAdapter adapter, PubSubManager navigator, OTMPageViewModel.CloseDelegate onClose)
		{
			Adapter = adapter;
			// Start from the adapter's current increments, so cancelling leaves them as they were.
			_increaseFontSizeValue = Adapter.IncreaseFontSizeBy;
			_decreaseFontSizeValue = adapter.DecreaseFontSizeBy;

			QuickKeyViewModel decreaseQuickkey = decreaseFontSizeQuickkey;
			QuickKeyViewModel increaseQuickkey = increaseFontSizeQuickkey;

			SaveFontSizeSettingsCommand = new RelayCommand<Visual>(this.SaveFontSizeSettings);
			CancelFontSizeSettingsCommand = new RelayCommand<Visual>(this.CancelFontSizeSettings);

			// Renders each key mask as text with " + " between keys.
			IncreaseFontSizeKeyMask = QuickKeyManager.GetParsedAndFormattedKeyCombination(increaseFontSizeQuickkey.KeyCombination.KeyMask, " + ", true, false);
			DecreaseFontSizeKeyMask = QuickKeyManager.GetParsedAndFormattedKeyCombination(decreaseFontSizeQuickkey.KeyCombination.KeyMask, " + ", true, false);
			// The decrease description comes first, separated by a newline; the category is taken
			// from the decrease key alone.
			Description = decreaseQuickkey.Description + "\n" + increaseQuickkey.Description;
			Category = decreaseQuickkey.Category.ToString();
		}

		public ICommand SaveFontSizeSettingsCommand { get; set; }

		private void SaveFontSizeSettings(Visual wpfControl)
		{
			Adapter.IncreaseFontSizeBy = this._increaseFontSizeValue;
			Adapter.DecreaseFontSizeBy = this._decreaseFontSizeValue;
			// The form is found from the control passed as the command parameter; if no host is
			// found, nothing closes.
			var hostWindow = UIHelper.GetParentHostForm(wpfControl);
			hostWindow?.Close();
		}

		public ICommand CancelFontSizeSettingsCommand { get; set; }

		private void CancelFontSizeSettings(Visual wpfControl)
		{
			var hostWindow = UIHelper.GetParentHostForm(wpfControl);
			hostWindow?.Close();
		}
	}
}
