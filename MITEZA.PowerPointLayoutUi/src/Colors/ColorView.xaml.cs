/*
 * Code-behind that only builds the XAML-defined content through InitializeComponent.
 */
using System.Windows.Controls;

namespace MITEZA.PowerPointLayoutUi.Colors
{
    public partial class ColorView : UserControl
    {
        public ColorView()
        {
            InitializeComponent();
        }
    }
}
