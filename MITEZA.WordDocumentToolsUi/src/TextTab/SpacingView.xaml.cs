using System.Windows.Controls;

namespace MITEZA.WordDocumentToolsUi.TextTab
{
    /// <summary>
    /// Interaction logic for SpacingView.xaml
    /// </summary>
    public partial class SpacingView : UserControl
    {
        /// <summary>
        /// The view is code-behind only; the data context and all spacing logic come from
        /// SpacingViewModel.
        /// </summary>
        public SpacingView()
        {
            InitializeComponent();
        }
    }
}
