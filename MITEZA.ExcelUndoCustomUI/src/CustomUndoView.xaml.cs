/*
 * Passes "Undo" to the base host and loads the markup. It then wraps the supplied adapter in a
 * view model and sets that view model as the data context for every binding in the view.
 */
using FENDALIO.Interfaces;
using MITEZA.OfficeUi.Core;

namespace MITEZA.ExcelUndoCustomUI
{
    /// <summary>
    /// Interaction logic for CustomUndoView.xaml
    /// </summary>
    public partial class CustomUndoView : BaseOfficeWPFHost
    {
        private CustomUndoViewModel _viewModel;

        public CustomUndoView(ICustomUndoAdapter adapter) : base("Undo")
        {
            InitializeComponent();
            _viewModel = new CustomUndoViewModel(adapter);
            DataContext = _viewModel;
        }
    }
}
