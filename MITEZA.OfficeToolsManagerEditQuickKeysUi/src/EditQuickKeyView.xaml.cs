/*
 * Hosts the quick-key editor page in WPF. Each constructor builds an editor view model, either for
 * an existing quick key or for a custom cycle, and makes it the data context. Page constructors
 * take the caller's navigator and close callback, and they dispose the view model when the page
 * unloads. Dialog constructors create a fresh PubSubManager and send the page's close result to
 * the host's Close.
 */
using System;
using System.Windows;
using System.Windows.Controls;
using MITEZA.OfficeToolsManagerBaseUi.SharedViewModels;
using MITEZA.PubSub;
using FENDALIO.Interfaces;
using MITEZA.OfficeToolsManagerBaseUi.SharedBaseViewModels;
using MITEZA.OfficeUi.Core;

namespace MITEZA.OfficeToolsManagerEditQuickKeysUi
{
   public partial class EditQuickKeyView : BaseOfficeWPFHost, IDisposable
   {
      private EditQuickKeyViewModel _viewModel;

      /// <summary>
      /// The parameterless constructor leaves _viewModel null, and Dispose tolerates that through
      /// its null-conditional call.
      /// </summary>
      public EditQuickKeyView()
      {
         InitializeComponent();
      }

      private void OnPageUnloaded(object sender, RoutedEventArgs e)
      {
         Dispose();
      }

      public EditQuickKeyView(QuickKeyViewModel baseViewModel,
                              IOfficeToolsManagerAdapter adapter,
                              PubSubManager navigator,
                              OTMPageViewModel.CloseDelegate onClose)
      {
         InitializeComponent();
         _viewModel = new EditQuickKeyViewModel(baseViewModel, adapter, navigator, onClose);

         // set datacontext to our viewmodel
         this.DataContext = _viewModel;
         this.Unloaded += OnPageUnloaded;
      }
      /// <summary>
      /// Opens the editor as a dialog: it has its own navigator, and closing the page closes the
      /// dialog with the page's result.
      /// </summary>
      public EditQuickKeyView(QuickKeyViewModel baseViewModel, IOfficeToolsManagerAdapter adapter)
      {
         InitializeComponent();
         // No Unloaded handler is attached here, so the view model is disposed only if Dispose is
         // called directly.
         _viewModel = new EditQuickKeyViewModel(baseViewModel, adapter, new PubSubManager(), (result, closeArguments) => Close(result));
         this.DataContext = _viewModel;
      }

      /// <summary>
      /// Dialog form of the custom cycle editor; it closes the host with the page's result, like
      /// the quick key dialog above.
      /// </summary>
      public EditQuickKeyView(CustomCycleViewModel customCycle, IOfficeToolsManagerAdapter adapter)
      {
         InitializeComponent();
         _viewModel = new CreateDynamicQuickKeyViewModel(customCycle, adapter, new PubSubManager(), (result, closeArguments) => Close(result));
         this.DataContext = _viewModel;
      }

      public EditQuickKeyView(CustomCycleViewModel customCycle,
                              IOfficeToolsManagerAdapter adapter,
                              PubSubManager navigator,
                              OTMPageViewModel.CloseDelegate onClose)
      {
         InitializeComponent();
         _viewModel = new CreateDynamicQuickKeyViewModel(customCycle, adapter, navigator, onClose);

         // set datacontext to our viewmodel
         this.DataContext = _viewModel;
         this.Unloaded += OnPageUnloaded;
      }
      
      public override void Dispose()
      {
         // Detaching first means a later Unloaded event cannot run Dispose a second time through
         // OnPageUnloaded.
         this.Unloaded -= OnPageUnloaded;
         _viewModel?.Dispose();
      }
   }
}
