/*
 * Code-behind for the auto-color cycle grid control; its constructor only loads the XAML-defined
 * component tree.
 */
using System.Windows;
using System.CodeDom.Compiler;
using System.Windows.Controls;
using System.Windows.Markup;

namespace MITEZA.OfficeToolsManagerQKSettingsUi.Excel.AutoColor
{
    public partial class AutoColorCycleGrid
    {
        public AutoColorCycleGrid()
        {
            this.InitializeComponent();
        }
    }
}
