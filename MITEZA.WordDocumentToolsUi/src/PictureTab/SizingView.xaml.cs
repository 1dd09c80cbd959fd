/*
 * Code-behind for the sizing panel: loads the XAML and stops user clicks from leaving the
 * lock-aspect-ratio check box indeterminate.
 */
using MITEZA.Localization;
using MITEZA.OfficeUi;
using System.Windows;
using System.Windows.Controls;

namespace MITEZA.WordDocumentToolsUi.PictureTab
{
    /// <summary>
    /// Interaction logic for SizingView.xaml
    /// </summary>
    public partial class SizingView : UserControl
    {
        public SizingView()
        {
            InitializeComponent();
        }       

        private void LockAspectRatioCheckBox_Click(object sender, RoutedEventArgs e)
        {
            PreventUserFromTriggeringIndeterminateState(e.Source);
        }

        /// <summary>
        /// If a click moves the check box to indeterminate (null), it is reset to false; only user
        /// clicks pass through here.
        /// </summary>
        private void PreventUserFromTriggeringIndeterminateState(object source)
        {
            if (source is CheckBox chkBox)
            {
                if (chkBox.IsChecked == null)
                {
                    chkBox.IsChecked = false;
                }
            }
        }
    }
}
