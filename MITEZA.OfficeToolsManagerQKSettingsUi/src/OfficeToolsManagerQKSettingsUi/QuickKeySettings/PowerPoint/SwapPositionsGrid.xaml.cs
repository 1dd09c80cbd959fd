/*
 * Code-behind for a user control whose layout lives in its XAML; the constructor only loads that
 * markup.
 */
using System.Windows.Controls;

namespace MITEZA.OfficeToolsManagerQKSettingsUi.QuickKeySettings.PowerPoint
{
    /// <summary>
    /// Interaction logic for SwapPositionsGrid.xaml
    /// </summary>
    public partial class SwapPositionsGrid : UserControl
    {
        public SwapPositionsGrid()
        {
            InitializeComponent();
        }
    }
}
