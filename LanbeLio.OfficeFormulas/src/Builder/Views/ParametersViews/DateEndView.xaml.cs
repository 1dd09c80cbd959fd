using System.Windows.Controls;

namespace LanbeLio.OfficeFormulas.Builder.Views.ParametersViews
{
    /// <summary>
    /// Interaction logic for DateEndView.xaml
    /// </summary>
    public partial class DateEndView : UserControl
    {
        public DateEndView()
        {
            // Loads the XAML markup first, so later code can reach its named elements.
            InitializeComponent();
        }
    }
}
