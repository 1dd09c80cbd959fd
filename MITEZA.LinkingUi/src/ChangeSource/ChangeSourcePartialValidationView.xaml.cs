/*
 * Hosts the partial-validation dialog of a source change. The constructor fixes the form at 700 by
 * 450, builds the XAML tree, and then wraps the initialize model, result model and adapter in a
 * view model that becomes the data context. A wheel handler scrolls the list itself, and Dispose
 * releases nothing.
 */
using FENDALIO.Interfaces;
using FENDALIO.Linking.Api;
using MITEZA.OfficeUi.Core;
using MITEZA.PubSub;
using System;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Input;

namespace MITEZA.LinkingUi.ChangeSource
{
    /// <summary>
    /// Interaction logic for ChangeSourcePartialValidationView.xaml
    /// </summary>
    public partial class ChangeSourcePartialValidationView : BaseOfficeWPFHost, IDisposable
    {
        private ChangeSourcePartialValidationViewModel _viewModel;
        public ChangeSourcePartialValidationView(ApiChangeSourceInitializeModel model, ApiChangeSourceResult resultModel, ILinkingAdapter adapter)
        {
            FormSize = new System.Windows.Size(700, 450);
            InitializeComponent();
            _viewModel = new ChangeSourcePartialValidationViewModel(model, resultModel, adapter);
            this.DataContext = _viewModel;
        }

        /// <summary>
        /// Scrolls by the raw wheel delta, so one notch reporting +120 lowers the offset by 120
        /// units. Marking the event handled keeps the wheel from also reaching an outer scroller.
        /// </summary>
        private void ScrollViewer_PreviewMouseWheel(object sender, MouseWheelEventArgs e)
        {
            ScrollViewer scv = (ScrollViewer)sender;
            scv.ScrollToVerticalOffset(scv.VerticalOffset - e.Delta);
            e.Handled = true;
        }

        public override void Dispose()
        {
        }
    }
}
