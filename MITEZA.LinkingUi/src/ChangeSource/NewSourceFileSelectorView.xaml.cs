/*
 * Code-behind for a WPF user control with no logic of its own; the constructor only loads its XAML
 * through InitializeComponent.
 */
using System.Windows;
using System.Windows.Controls;
using MITEZA.Localization;
using MITEZA.OfficeUi;
using MITEZA.OfficeUi.Core;
using MITEZA.OfficeUi.Commands;

namespace MITEZA.LinkingUi.ChangeSource
{
    /// <summary>
    /// Interaction logic for NewSourceFileSelectorView.xaml
    /// </summary>
    public partial class NewSourceFileSelectorView : UserControl
    {
        public NewSourceFileSelectorView()
        {
            InitializeComponent();
        }
    }
}
