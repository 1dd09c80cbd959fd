/*
 * WPF user control with no code of its own beyond loading the content declared in its XAML.
 */
using System.Windows.Controls;

namespace LanbeLio.OfficeFormulas.Builder.Views.ParametersViews
{
    /// <summary>
    /// Interaction logic for DateRangeView.xaml
    /// </summary>
    public partial class DateRangeView : UserControl
    {
        public DateRangeView()
        {
            InitializeComponent();
        }
    }
}
