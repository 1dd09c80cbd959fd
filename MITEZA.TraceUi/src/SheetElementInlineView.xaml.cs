/*
 * Inline view for a single sheet element; a mouse down on its grid calls ActivateWithoutGoto, and
 * does nothing when the DataContext is not an ISheetElementViewModel.
 */
using System.Windows.Controls;
using System.Windows.Input;

namespace MITEZA.TraceUi
{
    /// <summary>
    /// Interaction logic for SheetElementInlineView.xaml
    /// </summary>
    public partial class SheetElementInlineView : UserControl
    {
        public SheetElementInlineView()
        {
            InitializeComponent();
        }

        private void Grid_MouseDown(object sender, MouseButtonEventArgs e)
        {
            var viewModel = DataContext as ISheetElementViewModel;

            if (viewModel != null)
            {
                viewModel.ActivateWithoutGoto();
            }
        }
    }
}
