/*
 * WPF user control code-behind with no added logic; its content is loaded from the paired XAML
 * markup.
 */
using System.Windows.Controls;

namespace LanbeLio.OfficeFormulas.Builder.Views.ParametersViews
{
    /// <summary>
    /// Interaction logic for RelativePeriodTypeView.xaml
    /// </summary>
    public partial class RelativePeriodTypeView : UserControl
    {
        public RelativePeriodTypeView()
        {
            InitializeComponent();
        }
    }
}
