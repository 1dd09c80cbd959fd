using System;
using System.Windows;

using FENDALIO.Interfaces;

using MITEZA.Localization;
using MITEZA.OfficeUi.Core;

namespace MITEZA.StylesAndCyclesUi.ManageCycles
{
	/// <summary>
	/// Cycle Manager user control with a search box and quick key list boxes
	/// </summary>
	public partial class CycleManager : BaseOfficeWPFHost, IDisposable
	{
		/// <summary>
		/// Constructor
		/// </summary>
		public CycleManager() : base(ResourceStrings.CycleManager_UITitle)
		{
			InitializeComponent();

			//Initialize the Form Size
			double contentDisplayPanelWidth = 760;
			// Fixed dialog size of 760 by 550.
			double contentDisplayPanelHeight = 550;
			base.FormSize = new System.Windows.Size(contentDisplayPanelWidth, contentDisplayPanelHeight);
		}
		/// <summary>
		/// The parameterized constructor for the STYLES and CYCLE's manager
		/// </summary>
		/// <param name="adapter">QuickKeyAdapter's Adapter instance</param>
		public CycleManager(IOfficeToolsManagerAdapter adapter, IStylesAndCyclesAdapter stylesAndCyclesAdapter) : this()
		{
			// The view model is also the DataContext, which Dispose relies on to release it.
			CycleManagerViewModel viewModel = new CycleManagerViewModel(adapter, stylesAndCyclesAdapter);
			DataContext = viewModel;

			//Focuses the selected list box item once the UI is idle.
			Dispatcher.BeginInvoke(System.Windows.Threading.DispatcherPriority.ContextIdle, new Action(() =>
			{
				var selectedContainer = RegularQuickKeyListBox.SelectedItem == null ? null : RegularQuickKeyListBox.ItemContainerGenerator.ContainerFromItem(RegularQuickKeyListBox.SelectedItem) as System.Windows.Controls.ListBoxItem;
				if (selectedContainer != null)
				{
					selectedContainer.Focus();
				}
			}));
		}

		/// <summary>
		/// Dispose all the resources used by this user control
		/// </summary>
		public override void Dispose()
		{
			// Only a view model that implements IDisposable is disposed; base resources are not
			// released here.
			var viewModel = DataContext as IDisposable;
			if (viewModel != null)
			{
				viewModel.Dispose();
				viewModel = null;
			}
		}
	}
}
