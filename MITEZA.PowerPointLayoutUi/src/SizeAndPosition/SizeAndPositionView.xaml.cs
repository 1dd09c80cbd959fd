/*
 * Code-behind that only loads the panel's XAML; the behaviour lives in SizeAndPositionViewModel,
 * whose capture, edit and delete commands take a UserControl owner to find the parent host form.
 */
using MITEZA.OfficeUi;
using MITEZA.PowerPointLayoutUi.SizeAndPosition.CaptureDialog;
using System.Windows;
using System.Windows.Controls;
using FENDALIO.Interfaces;
using FENDALIO.Utilities;
using MITEZA.PowerPointLayoutUi.Shared;
using MITEZA.OfficeUi.Core;
using MITEZA.OfficeUi.Commands;
using MITEZA.OfficeUi.ConfirmationDialog;

namespace MITEZA.PowerPointLayoutUi.SizeAndPosition
{
    /// <summary>
    /// Interaction logic for SizeAndPositionView.xaml
    /// </summary>
    public partial class SizeAndPositionView : UserControl
    {
        public SizeAndPositionView()
        {
            InitializeComponent();
        }
    }
    
}
