/*
 * WPF user control whose constructor only loads its paired XAML markup and adds no behaviour.
 */
using System.Windows.Controls;

namespace LanbeLio.OfficeFormulas.Builder.Views.ParametersViews
{
    /// <summary>
    /// Interaction logic for ContributorView.xaml
    /// </summary>
    public partial class ContributorView : UserControl
    {
        public ContributorView()
        {
            InitializeComponent();
        }
    }
}
