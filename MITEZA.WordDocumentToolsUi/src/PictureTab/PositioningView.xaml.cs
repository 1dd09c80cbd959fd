/*
 * Code-behind for the positioning panel; it only loads the XAML, and all behaviour comes from the
 * bound view model.
 */
using MITEZA.Localization;
using MITEZA.OfficeUi;
using MITEZA.OfficeUi.Commands;
using MITEZA.WordDocumentToolsUi.Shared;
using System.Windows;
using System.Windows.Controls;

namespace MITEZA.WordDocumentToolsUi.PictureTab
{
    /// <summary>
    /// Interaction logic for PositioningView.xaml
    /// </summary>
    public partial class PositioningView : UserControl
    {
        public PositioningView()
        {
            InitializeComponent();
        }
    }
}
