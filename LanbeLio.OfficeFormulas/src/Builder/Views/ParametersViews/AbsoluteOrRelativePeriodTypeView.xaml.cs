/*
 * WPF user control code-behind with no logic of its own; its layout and any bindings come from its
 * paired XAML markup.
 */
using System.Windows.Controls;

namespace LanbeLio.OfficeFormulas.Builder.Views.ParametersViews
{
    /// <summary>
    /// Interaction logic for AbsoluteOrRelativePeriodTypeView.xaml
    /// </summary>
    public partial class AbsoluteOrRelativePeriodTypeView : UserControl
    {
        public AbsoluteOrRelativePeriodTypeView()
        {
            InitializeComponent();
        }
    }
}
