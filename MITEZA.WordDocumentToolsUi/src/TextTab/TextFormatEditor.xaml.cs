using System.Windows.Controls;

namespace MITEZA.WordDocumentToolsUi.TextTab
{
    /// <summary>
    /// Interaction logic for TextFormatEditor.xaml
    /// </summary>
    public partial class TextFormatEditor : UserControl
    {
        /// <summary>
        /// Shared editor content; its data comes from the dialog's view model.
        /// </summary>
        public TextFormatEditor()
        {
            InitializeComponent();
        }
    }
}
