/*
 * Singleton wrapper around a ToastNotificationPopup that shows toasts, tracks how many are visible
 * and clears them on a broadcast. Initialize must run first, because every member except the
 * constructor dereferences _popup. Faded toasts stay in stkPanel with Opacity 0 until
 * ClosedMessageCount removes them, and the visible count covers those with nonzero opacity.
 */
using System;
using System.Linq;
using System.Windows;
using System.Windows.Controls.Primitives;
using FENDALIO.Interfaces;
using FENDALIO.OfficeWrappers;
using MITEZA.PubSub;
using FENDALIO.WindowsHelper;

namespace FENDALIO.Notification.ToastNotification
{
    public class ToastNotificationManager : IToastNotificationManager
    {
        private static Lazy<ToastNotificationManager> _instance = new Lazy<ToastNotificationManager>(() => new ToastNotificationManager());
        public static ToastNotificationManager Instance => _instance.Value;

        internal const string CLOSE_ALL = "Close All (";
        internal const string CLOSING_BRACKET = ")";

        private ToastNotificationPopup _popup;

        /// <summary>
        /// Each instance subscribes, since the constructor is public and not limited to the Lazy
        /// singleton.
        /// </summary>
        public ToastNotificationManager()
        {
            PubSubManager.SubscribeToBroadcast("General:KillToastNotifications", HideToastContainer);
        }

        public void Initialize(IOfficeApplication app)
        {
            _popup = new ToastNotificationPopup(app);
            _popup.Placement = PlacementMode.Custom;
            // Custom placement hands positioning to the popup's static callback.
            _popup.CustomPopupPlacementCallback = ToastNotificationPopup.CustomPopupPlacement;
        }

        /// <summary>
        /// Returns the count as text for UpdateMessageCount.
        /// </summary>
        private string VisibleMessageCount =>
            _popup.stkPanel.Children.Cast<UIElement>().Where(o => o.Opacity != 0).Count().ToString();

        public virtual void Show(string message, ToastNotificationType notificationType = ToastNotificationType.Default)
        {
            _popup.Show(null, message, notificationType);
        }

        public int MaxToastCount
        {
            get
            {
                return _popup.MaxToastCount;
            }
            set
            {
                _popup.MaxToastCount = value;
            }
        }

        public double ToastWidth
        {
            get { return _popup.ToastWidth; }
            set { _popup.ToastWidth = value; }
        }

        public void HideToastContainer()
        {
            _popup.HidePopup();
            _popup.btnCloseAll.Visibility = Visibility.Collapsed;

            if (IsToastContainerExists)
            {
                _popup.stkPanel.Children.Clear();
            }
        }

        /// <summary>
        /// Handler with an (object, Message) signature for the broadcast; it forwards to the public
        /// overload.
        /// </summary>
        private void HideToastContainer(object sender, Message e)
        {
            HideToastContainer();
        }

        public void HideScroll()
        {

        }

        public void UpdateMessageCount()
        {
            // Example: three visible toasts give "Close All (3)".
            _popup.MessageCount = CLOSE_ALL + VisibleMessageCount + CLOSING_BRACKET;
        }

        public int ClosedMessageCount
        {
            get
            {
                // Reading this property has a side effect: it removes every faded child and
                // returns how many, so a second read right after returns 0.
                var toRemove = _popup.stkPanel.Children.Cast<UIElement>().Where(o => o.Opacity == 0).ToList();
                foreach (UIElement element in toRemove)
                {
                    _popup.stkPanel.Children.Remove(element);
                }
                return toRemove.Count;
            }
        }

        public bool IsToastContainerExists => _popup.stkPanel != null;

        public int ChildrenToastCount => _popup.stkPanel.Children.Count;
    }
}
