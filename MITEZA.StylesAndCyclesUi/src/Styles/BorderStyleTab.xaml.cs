/*
 * Code-behind for a WPF user control holding border style settings; its constructor only loads the
 * XAML layout through InitializeComponent.
 */
using System.Runtime.CompilerServices;
using System.Windows;
using System.Windows.Controls;
using Resources = MITEZA.Localization.Resources;

namespace MITEZA.StylesAndCyclesUi.Styles
{
    /// <summary>
    /// Interaction logic for BorderStyleTab.xaml
    /// </summary>
    public partial class BorderStyleTab : UserControl
    {
        public BorderStyleTab()
        {
            InitializeComponent();
        }
    }
}
