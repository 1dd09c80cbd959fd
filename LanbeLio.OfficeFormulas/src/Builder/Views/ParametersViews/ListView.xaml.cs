using System.Windows.Controls;

namespace LanbeLio.OfficeFormulas.Builder.Views.ParametersViews
{
    /// <summary>
    /// Interaction logic for ListView.xaml
    /// </summary>
    public partial class ListView : UserControl
    {
        /// <summary>
        /// Within this namespace the name ListView refers to this control, not the WPF one.
        /// </summary>
        public ListView()
        {
            InitializeComponent();
        }
    }
}
