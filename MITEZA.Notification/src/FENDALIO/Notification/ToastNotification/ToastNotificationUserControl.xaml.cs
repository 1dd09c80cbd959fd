/*
 * One toast entry that fades itself out and reports to a toast manager when it disappears. Setting
 * Type picks the background colour and icon. The constructor starts an opacity animation from 1 to
 * 0 that waits 2 s and then runs for 3 s. Hovering removes the animation, and leaving restarts it
 * from full opacity. When the fade completes or the close icon is clicked, the manager is asked to
 * update its message count and may hide the container or its scroll bar.
 */
using System;
using System.Windows.Input;
using System.Windows.Media.Animation;
using FENDALIO.Interfaces;
using System.Windows.Media.Imaging;
using System.Windows.Media;
using System.Windows.Controls;
using FENDALIO.Logging;
using System.Windows;

namespace FENDALIO.Notification.ToastNotification
{
    /// <summary>
    /// Interaction logic for ToastNotificationUserControl.xaml
    /// </summary>
    public partial class ToastNotificationUserControl : UserControl
    {
        DoubleAnimation _da;
        private AnimationClock _clock;
        private bool _closed;

        IToastNotificationManager _manager;
        ToastNotificationType _type;

        public ToastNotificationType Type
        {
            get { return _type; }
            // Only Error, Alert and Success change the look. Any other value keeps whatever
            // background and icon the markup supplies.
            set
            {
                _type = value;
                BrushConverter brushConverter = new BrushConverter();
                Brush brush;
                BitmapImage bitmapImage = new BitmapImage();
                if (_type == ToastNotificationType.Error)
                {
                    brush = (Brush)brushConverter.ConvertFrom("#CC0000");
                    // Freezing the brush makes it read-only and usable across threads.
                    brush.Freeze();
                    borderBackground.Background = brush;

                    bitmapImage.BeginInit();
                    bitmapImage.UriSource = new Uri("/MITEZA.Notification;component/ToastNotification/Icons/toast_error_icon.png", UriKind.Relative);
                    bitmapImage.EndInit();
                    imgIcon.Source = bitmapImage;
                }
                else if (_type == ToastNotificationType.Alert)
                {
                    brush = (Brush)brushConverter.ConvertFrom("#F89406");
                    brush.Freeze();
                    borderBackground.Background = brush;

                    bitmapImage.BeginInit();
                    bitmapImage.UriSource = new Uri("/MITEZA.Notification;component/ToastNotification/Icons/toast_warning_icon.png", UriKind.Relative);
                    bitmapImage.EndInit();
                    imgIcon.Source = bitmapImage;
                }
                else if (_type == ToastNotificationType.Success)
                {
                    brush = (Brush)brushConverter.ConvertFrom("#009900");
                    brush.Freeze();
                    borderBackground.Background = brush;

                    bitmapImage.BeginInit();
                    bitmapImage.UriSource = new Uri("/MITEZA.Notification;component/ToastNotification/Icons/toast_success_icon.png", UriKind.Relative);
                    bitmapImage.EndInit();
                    imgIcon.Source = bitmapImage;
                }
            }
        }

        public ToastNotificationUserControl(IToastNotificationManager manager)
        {
            InitializeComponent();
            _manager = manager;
            this.MouseEnter += ToastNotificationUserControl_MouseEnter;
            this.MouseLeave += ToastNotificationUserControl_MouseLeave;
            SetFadingAnimation();
        }

        private void SetFadingAnimation()
        {
            _da = new DoubleAnimation();
            _da.From = 1;
            _da.To = 0;
            _da.BeginTime = TimeSpan.FromSeconds(2);
            _da.Duration = new Duration(TimeSpan.FromSeconds(3));
            _da.Completed += Da_Completed;
            // A clock is kept, not just the animation, so hover and Blink can remove this specific
            // animation later.
            _clock = _da.CreateClock();

            ApplyAnimationClock(UserControl.OpacityProperty, _clock);
        }

        private void ToastNotificationUserControl_MouseLeave(object sender, MouseEventArgs e)
        {
            // A toast closed by the user stays faded even if the pointer leaves it.
            if (_closed)
            {
                return;
            }
            SetFadingAnimation();
        }

        private void ToastNotificationUserControl_MouseEnter(object sender, MouseEventArgs e)
        {
            // Removing the clock returns opacity to its non-animated value, so the toast stays
            // fully visible while hovered.
            _clock.Controller.Remove();
        }

        public void Blink()
        {
            // Restarts the fade from full opacity with the 2 s delay, which makes a repeated
            // message visible again.
            _clock.Controller.Remove();
            ApplyAnimationClock(UserControl.OpacityProperty, null);
            SetFadingAnimation();
        }

        private void Da_Completed(object sender, EventArgs e)
        {
            // Exceptions from the manager are logged here, not raised out of the animation's
            // completion callback.
            try
            {
                UpdateMessageCount();
            }
            catch(Exception ex)
            {
                FENDALIO.Logging.Logger.Default.Error(ex);
            }
        }

        /// <summary>
        /// Update the last message placeholder message
        /// </summary>
        private void UpdateMessageCount()
        {
            if (_manager.IsToastContainerExists)
            {
                // Read before the manager updates its counts, so HideWindowAndScroll compares
                // against the earlier closed count.
                int count = _manager.ClosedMessageCount;

                _manager.UpdateMessageCount();
                HideWindowAndScroll(count);
            }
        }

        /// <summary>
        /// Hide parent window if no message and count = 1
        /// </summary>
        private void HideWindowAndScroll(int count)
        {
            if (_manager.ChildrenToastCount == 0)
            {
                _manager.HideToastContainer();
            }
            // For example, 4 toasts with 3 counted as closed gives 4 - 3 = 1, so the scroll bar is
            // hidden.
            if (_manager.ChildrenToastCount - count == 1)
            {
                _manager.HideScroll();
            }
        }

        /// <summary>
        /// Remove toast from toast container on clicking the close button
        /// If all toasts removed from placeholder then hide toast container
        /// </summary>
        private void ImgClose_PreviewMouseLeftButtonDown(object sender, MouseButtonEventArgs e)
        {
            // Set first so a following MouseLeave does not restart the fade.
            _closed = true;
            Opacity = 0;
            UpdateMessageCount();
        }
    }
}
