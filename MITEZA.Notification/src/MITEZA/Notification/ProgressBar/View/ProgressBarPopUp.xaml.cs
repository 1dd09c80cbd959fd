/*
 * A draggable popup: a zero-size Thumb inside the content receives the mouse press, and its drag
 * deltas move the popup by changing its offsets.
 */
using System.Windows;
using System.Windows.Controls;
using System.Windows.Controls.Primitives;
using FENDALIO.WindowsHelper;
using System.Windows.Input;
using FENDALIO.PlatformInvoke;
using FENDALIO.Logging;

namespace MITEZA.Notification.ProgressBar.View
{
    /// <summary>
    /// Interaction logic for ProgressBarPopUp.xaml
    /// </summary>
    public partial class ProgressBarPopUp : Popup
    {

        private Thumb thumb = new Thumb { Width = 0, Height = 0 };
        public ProgressBarPopUp()
        {
            InitializeComponent();
            ContentGrid.Children.Add(thumb);
            thumb.DragDelta += new DragDeltaEventHandler((sender, e) =>
            {
                HorizontalOffset += e.HorizontalChange;
                VerticalOffset += e.VerticalChange;
            });
        }

        private void Popup_MouseLeftButtonDown(object sender, MouseButtonEventArgs e)
        {
            // Passing the mouse press on to the hidden thumb starts a drag, because the thumb
            // itself takes up no space and cannot be clicked.
            thumb.RaiseEvent(e);
        }
    }
}
