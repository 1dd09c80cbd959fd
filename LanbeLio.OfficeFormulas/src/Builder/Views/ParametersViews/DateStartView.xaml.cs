/*
 * WPF user control code-behind; everything it shows and binds is declared in the paired XAML
 * markup.
 */
using System.Windows.Controls;

namespace LanbeLio.OfficeFormulas.Builder.Views.ParametersViews
{
    /// <summary>
    /// Interaction logic for DateStartView.xaml
    /// </summary>
    public partial class DateStartView : UserControl
    {
        public DateStartView()
        {
            InitializeComponent();
        }
    }
}
