using FENDALIO.Interfaces;
using System.Windows;

namespace FENDALIO.Notification.ToastNotification
{
    /// <summary>
    /// Provides property for max toast count, toast width and methods to show toast message
    /// </summary>
    public interface IToastNotificationPopup
    {
        /// <summary>
        /// Show the toast message
        /// </summary>
        /// <param name="parent">parent</param>
        /// <param name="message">message</param>
        /// <param name="notificationType">notificationType</param>
        void Show(FrameworkElement parent, string message, ToastNotificationType notificationType);

        /// <summary>
        /// Attaches the toast message
        /// </summary>
        /// <param name="elementToAttach">elementToAttach</param>
        /// <param name="message">message</param>
        /// <param name="notificationType">notificationType</param>
        void ShowAttached(FrameworkElement elementToAttach, string message, ToastNotificationType notificationType);

        /// <summary>
        /// Get/Set MaxToast count to show
        /// </summary>
        int MaxToastCount { get; set; }

        /// <summary>
        /// Get/Set Toast Width 
        /// </summary>
        double ToastWidth { get; set; }

    }
}
