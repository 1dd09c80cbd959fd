/*
 * Hosts the horizontal-alignment cycle settings form at a fixed 565 by 620 size. The constructor
 * loads the markup, sets FormSize, keeps the adapter and binds a new
 * HorizontalAlignmentCycleViewModel built from the selected quick key, adapter, navigator and
 * close callback.
 */
using System.Windows;
using FENDALIO.Interfaces;
using MITEZA.OfficeToolsManagerBaseUi.SharedBaseViewModels;
using MITEZA.OfficeToolsManagerBaseUi.SharedViewModels;
using MITEZA.OfficeUi.Core;
using MITEZA.Localization;
using MITEZA.PubSub;

namespace MITEZA.OfficeToolsManagerQKSettingsUi.QuickKeySettings.Excel.Alignment
{
	/// <summary>
	/// Interaction logic for HorizontalAlignmentCycleView.xaml
	/// </summary>
	public partial class HorizontalAlignmentCycleView : BaseOfficeWPFHost
	{
		private HorizontalAlignmentCycleViewModel cycleSettingsViewModel;
		private IOfficeToolsManagerAdapter Adapter;

		double _formWidth = 565;
		double _formHeight = 620;
		public HorizontalAlignmentCycleView(QuickKeyViewModel selectedQuickKeyData, IOfficeToolsManagerAdapter adapter, PubSubManager navigator, OTMPageViewModel.CloseDelegate onClose) : base(ResourceStrings.CustomCycleEditor_MIType)
		{
			InitializeComponent();
			FormSize = new Size(_formWidth, _formHeight);
			Adapter = adapter;
			// The view model gets the same adapter, navigator and close callback, so saving and
			// closing are handled there.
			cycleSettingsViewModel = new HorizontalAlignmentCycleViewModel(selectedQuickKeyData, adapter, navigator, onClose);
			this.DataContext = cycleSettingsViewModel;
		}
	}
}
