/*
 * Code-behind for the progress bar view, which only loads its markup.
 */
using System.Windows.Controls;

namespace MITEZA.Notification.ProgressBar.View
{
    public partial class ProgressBarUserControl: UserControl
    {
        public ProgressBarUserControl()
        {
            InitializeComponent();
        }
    }
}
