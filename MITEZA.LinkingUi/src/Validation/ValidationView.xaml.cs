/*
 * Code-behind for the validation user control. Besides building the XAML tree, it scrolls its
 * ScrollViewer by the raw wheel delta and marks the wheel event handled, so outer scrollers do not
 * move too.
 */
using MITEZA.Localization;
using System.Windows.Controls;

namespace MITEZA.LinkingUi.Validation
{
    /// <summary>
    /// Interaction logic for ValidationView.xaml
    /// </summary>
    public partial class ValidationView : UserControl
    {
        public ValidationView()
        {            
            InitializeComponent();
        }

        private void ScrollViewer_PreviewMouseWheel(object sender, System.Windows.Input.MouseWheelEventArgs e)
        {
            ScrollViewer scv = (ScrollViewer)sender;
            scv.ScrollToVerticalOffset(scv.VerticalOffset - e.Delta);
            e.Handled = true;

        }
    }
}
