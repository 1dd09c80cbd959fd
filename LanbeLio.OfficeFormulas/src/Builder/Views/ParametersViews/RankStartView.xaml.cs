/*
 * WPF user control whose only work is building its visual tree from the paired XAML markup.
 */
using System.Windows.Controls;

namespace LanbeLio.OfficeFormulas.Builder.Views.ParametersViews
{
    /// <summary>
    /// Interaction logic for RankStartView.xaml
    /// </summary>
    public partial class RankStartView : UserControl
    {
        public RankStartView()
        {
            InitializeComponent();
        }
    }
}
