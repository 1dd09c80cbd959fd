using System.Windows.Controls;

namespace MITEZA.TraceUi
{
    /// <summary>
    /// Interaction logic for HeaderBar.xaml
    /// </summary>
    public partial class HeaderBar : UserControl
    {
        /// <summary>
        /// Menu layout lives entirely in the XAML.
        /// </summary>
        public HeaderBar()
        {
            InitializeComponent();
        }
    }
}
