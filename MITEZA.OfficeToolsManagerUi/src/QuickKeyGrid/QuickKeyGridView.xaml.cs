/*
 * Code-behind for the quick-key grid user control; it only loads the XAML-defined layout.
 */
using System.Windows;
using System.Windows.Controls;

namespace MITEZA.OfficeToolsManagerUi.QuickKeyGrid
{
    /// <summary>
    /// Interaction logic for QuickKeyGridView.xaml
    /// </summary>
    public partial class QuickKeyGridView : UserControl
    {
        public QuickKeyGridView()
        {
            InitializeComponent();
        }
    }
}
