using System.Windows.Controls;

namespace LanbeLio.OfficeFormulas.Builder.Views.ParametersViews
{
    /// <summary>
    /// Interaction logic for RankView.xaml
    /// </summary>
    public partial class RankView : UserControl
    {
        public RankView()
        {
            // The XAML-declared controls only exist after this call finishes loading the markup.
            InitializeComponent();
        }
    }
}
