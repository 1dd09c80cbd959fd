/*
 * Code-behind for a WPF user control; its constructor only loads the control's XAML layout through
 * InitializeComponent.
 */
using System.Windows;
using System.Windows.Controls;
using Resources = MITEZA.Localization.Resources;

namespace MITEZA.StylesAndCyclesUi.Styles
{
    /// <summary>
    /// Interaction logic for AlignmentStyleTab.xaml
    /// </summary>
    public partial class AlignmentStyleTab : UserControl
    {
        public AlignmentStyleTab()
        {
            InitializeComponent();
        }
    }
}
