using System.Windows.Controls;

namespace LanbeLio.OfficeFormulas.Builder.Views.ParametersViews
{
    /// <summary>
    /// Interaction logic for RankEndView.xaml
    /// </summary>
    public partial class RankEndView : UserControl
    {
        public RankEndView()
        {
            // Loads the XAML first, so named elements exist before any other code uses them.
            InitializeComponent();
        }
    }
}
