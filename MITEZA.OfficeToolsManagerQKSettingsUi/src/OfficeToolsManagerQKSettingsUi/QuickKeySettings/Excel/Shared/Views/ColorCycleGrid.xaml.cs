/*
 * Code-behind for a user control that only loads its XAML and holds no state or logic of its own.
 */
using System.Windows;
using System.Windows.Controls;
using System.Windows.Media.Animation;
using MITEZA.OfficeToolsManagerQKSettingsUi.Excel.Shared.ViewModels;

namespace MITEZA.OfficeToolsManagerQKSettingsUi.QuickKeySettings.Excel.Shared.Views
{
    /// <summary>
    /// Interaction logic for ColorCycleGrid.xaml
    /// </summary>
    public partial class ColorCycleGrid : UserControl
    {
        public ColorCycleGrid()
        {
            InitializeComponent();
        }
    }
}
