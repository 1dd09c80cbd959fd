/*
 * Code-behind for the output options view; its constructor only loads the interface defined in the
 * matching XAML.
 */
using System.Windows;
using System.Windows.Controls;
using System.Windows.Media.Animation;

namespace LanbeLio.OfficeFormulas.FormulaBuilder.Views
{
    /// <summary>
    /// Interaction logic for OutputOptionsView.xaml
    /// </summary>
    public partial class OutputOptionsView : UserControl
    {
        public OutputOptionsView()
        {
            InitializeComponent();
        }
    }
}
