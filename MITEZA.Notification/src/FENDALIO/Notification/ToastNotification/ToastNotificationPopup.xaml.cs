/*
 * Displays a stack of toast messages in a popup and decides where that popup appears. Show and
 * ShowAttached add a message to stkPanel, or flash it if it repeats the newest toast, and record
 * the caller's element as _parent. They then position the popup against either a cancel button
 * found inside _parent, _parent itself, or an absolute point near the bottom-right corner of the
 * host application window. _parent is tracked through its Unloaded event so the popup hides when
 * that element goes away, and the subscription is moved whenever _parent changes or is cleared.
 */
using System;
using System.Collections.Generic;
using System.Runtime.InteropServices;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Controls.Primitives;
using System.Windows.Media;
using FENDALIO.Interfaces;
using FENDALIO.Logging;
using FENDALIO.OfficeWrappers;
using FENDALIO.PlatformInvoke;
using FENDALIO.WindowsHelper;

namespace FENDALIO.Notification.ToastNotification
{
    /// <summary>
    /// Interaction logic for ToastNotificationPopup.xaml
    /// </summary>
    public partial class ToastNotificationPopup : Popup, IToastNotificationPopup
    {
        #region for cascading bubble effect

        private const int MINIMIZED_WINDOW_COORDINATE = -32000;

        public static readonly DependencyProperty MessageCountProperty =
    DependencyProperty.Register("MessageCount", typeof(string), typeof(ToastNotificationPopup));
        
        #endregion

        const double REGULAR_TOAST_WIDTH = 338;
        System.Windows.FrameworkElement _parent;
        IOfficeApplication _app;

        #region DPs

        /// <summary>
        /// Read on each use, so it reflects the application's current handle.
        /// </summary>
        private IntPtr _appHandle => _app.Handle; 

        #endregion

        public ToastNotificationPopup(IOfficeApplication app)
        {
            InitializeComponent();
            // Markup bindings such as MessageCount resolve against this popup itself.
            DataContext = this;
            MaxToastCount = 10;
            ToastWidth = 280;

            _app = app;

        }

        public string MessageCount
        {
            get { return (string)GetValue(MessageCountProperty); }
            set { SetValue(MessageCountProperty, value); }
        }

        private void Parent_Unloaded(object sender, RoutedEventArgs e)
        {
            HidePopup();
        }

        void BtnCloseAll_Click(object sender, RoutedEventArgs e)
        {
            CloseAll();
        }

        /// <summary>
        /// Moves the popup so that its right edge lines up with the target's right edge and its
        /// bottom sits 1 px above the target. For a 300x100 popup, an 80x30 target and offset
        /// (0,0), the result is (-220, -101). It offers the same point for both primary axes.
        /// </summary>
        public static CustomPopupPlacement[] CustomPopupPlacement(System.Windows.Size popupSize, System.Windows.Size targetSize, System.Windows.Point offset)
        {

            offset.Y = offset.Y - popupSize.Height - 1;
            offset.X = offset.X - popupSize.Width + targetSize.Width;

            CustomPopupPlacement popupPlacementVertical =
                 new CustomPopupPlacement(offset, PopupPrimaryAxis.Vertical);
            CustomPopupPlacement popupPlacementHorizontal =
                 new CustomPopupPlacement(offset, PopupPrimaryAxis.Horizontal);

            return new CustomPopupPlacement[] { popupPlacementVertical, popupPlacementHorizontal };
        }

        private void UpdatePlaceholderWithMessage(FrameworkElement newPlaceholder, string message, ToastNotificationType notificationType)
        {

            // The newest toast is the last child. Children are cast directly, so stkPanel is
            // expected to hold only toast controls.
            ToastNotificationUserControl lastMessage = (stkPanel.Children.Count > 0 ? (ToastNotificationUserControl)stkPanel.Children[stkPanel.Children.Count - 1] : null);

            // If the duplicate message is the last one,than just flash it.
            // Else remove it and add this message
            if ((lastMessage != null) && ((lastMessage.tblMessageContent.Text.Equals(message)) && (lastMessage.Type == notificationType)))
            {
                lastMessage.Blink();
            }
            else
            {
                // Removes older copies so that the same message and type appears only once, as the
                // newest entry.
                RemoveIfToastAlreadyExists(message, notificationType);

                ToastNotificationUserControl toastControl = new ToastNotificationUserControl(ToastNotificationManager.Instance);
                toastControl.tblMessageContent.Text = message;
                toastControl.Type = notificationType;
                toastControl.Width = Double.NaN;
                toastControl.grid.Width = Double.NaN;

                // The count is checked before the add, so the close-all button is shown only once
                // a second toast joins the panel.
                if (stkPanel.Children.Count == 0)
                    btnCloseAll.Visibility = Visibility.Collapsed;
                else
                    btnCloseAll.Visibility = Visibility.Visible;

                // When the panel is full, the newest existing toast is dropped to make room. With
                // MaxToastCount 10, child 9 is removed and the panel holds 10 again after the add.
                if (stkPanel.Children.Count == MaxToastCount)
                {
                    stkPanel.Children.RemoveAt(MaxToastCount - 1);
                }

                stkPanel.Children.Add(toastControl);
                ToastNotificationManager.Instance.UpdateMessageCount();
            }

            // Moves the Unloaded subscription to the new element so only the current parent can
            // hide the popup.
            if ((newPlaceholder != null) && (_parent != newPlaceholder))
            {
                if (_parent != null)
                {
                    _parent.Unloaded -= Parent_Unloaded;
                }
                _parent = newPlaceholder;
                _parent.Unloaded += Parent_Unloaded;
            }
        }

        public void Show(FrameworkElement parent, string message, ToastNotificationType notificationType)
        {
            UpdatePlaceholderWithMessage(parent, message, notificationType);
            SetPlacementTarget();
        }

        public void ShowAttached(FrameworkElement elementToAttach, string message, ToastNotificationType notificationType)
        {
            UpdatePlaceholderWithMessage(elementToAttach, message, notificationType);
            // Uses the given element directly as the placement target instead of searching it for
            // a cancel button.
            SetPlacementTarget(placementTargetIsAbsolute: true);
        }

        public int MaxToastCount { get; set; }

        /// <summary>
        /// Backed directly by the popup's Width, so setting it resizes the popup.
        /// </summary>
        public double ToastWidth
        {
            get
            {
                return Width;
            }
            set
            {
                Width = value;
            }
        }

        public void HidePopup()
        {
            if (_parent != null)
            {
                // Detaching first stops a later unload of the old element from hiding the popup.
                _parent.Unloaded -= Parent_Unloaded;
                _parent = null;
            }
            this.IsOpen = false;
            this.PlacementTarget = null;
        }

        private void RemoveIfToastAlreadyExists(string message, ToastNotificationType notificationType)
        {
            int count = stkPanel.Children.Count;
            for (int i = 0; i < count; i++)
            {
                ToastNotificationUserControl control = (ToastNotificationUserControl)stkPanel.Children[i];
                if ((control.tblMessageContent.Text == message) && (control.Type == notificationType))
                {
                    stkPanel.Children.RemoveAt(i);
                    count = stkPanel.Children.Count;
                }
            }
        }

        private void SetPlacementTarget(Boolean placementTargetIsAbsolute = false)
        {
            var parent = _parent;

            if (parent != null)
            {
                FrameworkElement newParent = null;

                if (!placementTargetIsAbsolute)
                {
                    // The iterator is lazy and walks depth-first, so the loop stops walking the
                    // tree at the first cancel button.
                    foreach (Button item in FindAllButtonsOnParent(parent))
                    {
                        if (item.IsCancel)
                        {
                            newParent = item;
                            break;
                        }
                    }
                }
                else
                {
                    newParent = parent;
                }

                if (newParent != null)
                {
                    HorizontalOffset = 0;
                    VerticalOffset = 0;
                    PlacementTarget = newParent;
                    Placement = PlacementMode.Custom;
                    IsOpen = true;
                }
                else
                {
                    // If no cancel button is found, _parent is cleared so the block below
                    // positions the popup against the application window.
                    _parent = null;
                }
            }

            /* If ribbon caption bar is not present,show toast notification on status bar */

            if (_parent == null)
            {
                // Switches to the wider toast size used for window placement.
                ToastWidth = REGULAR_TOAST_WIDTH;
                System.Drawing.Rectangle windowRect;

                try
                {
                    windowRect = User32.GetWindowRectangle(_appHandle);
                }
                catch (COMException ex)
                {
                    if (ex.ErrorCode != unchecked((int)0x800A1098)) // exception generated when word application closed.
                        Logger.Default.Error(ex);
                    // The popup is not opened when the window rectangle cannot be read.
                    return;
                }
                catch (Exception)
                {
                    try
                    {
                        windowRect = OfficeApplicationWindow.GetWindowRect();
                    }
                    catch (Exception localEx)
                    {
                        Logger.Default.Error(localEx);
                        return;
                    }
                }

                // If window is minimized do not show toast notification
                if ((windowRect.X == MINIMIZED_WINDOW_COORDINATE) || (windowRect.Y == MINIMIZED_WINDOW_COORDINATE))
                    return;
                
                PlacementTarget = null;
                Placement = PlacementMode.AbsolutePoint;
                // Insets the popup from the window's bottom-right corner. With Right at 1920 and a
                // width of 338, the result is 1920 - 338 - 35 = 1547.
                HorizontalOffset = windowRect.Right - Width - 35;
                VerticalOffset = windowRect.Bottom - Height - 48;
                IsOpen = true;
            }
        }

        //Recursively find placementTarget in all visual containers
        IEnumerable<Button> FindAllButtonsOnParent(DependencyObject parent)
        {
            // Yields each Button in pre-order, meaning the child first and then its descendants,
            // across every level of the visual tree.
            if (parent != null)
            {
                for (int i = 0; i < VisualTreeHelper.GetChildrenCount(parent); ++i)
                {
                    DependencyObject child = VisualTreeHelper.GetChild(parent, i);
                    if ((child != null) && (child is Button))
                    {
                        yield return (Button)child;
                    }
                    foreach (Button childOfChild in FindAllButtonsOnParent(child))
                    {
                        yield return childOfChild;
                    }
                }
            }
        }

        private void CloseAll()
        {
            // Removes all toasts at once. The popup itself stays open.
            stkPanel.Children.Clear();
            btnCloseAll.Visibility = System.Windows.Visibility.Collapsed;
        }
    }
}
