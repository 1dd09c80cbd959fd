namespace FENDALIO.Notification.ToastNotification
{
    /// <summary>
    /// Provides methods to hide the toast container and scroll, and properties for message and toast counts
    /// </summary>
    public interface IToastNotificationManager
    {
        /// <summary>
        /// Hides the toast container
        /// </summary>
        void HideToastContainer();

        /// <summary>
        /// Hides Scroll
        /// </summary>
        void HideScroll();

        /// <summary>
        /// Updates Message count
        /// </summary>
        void UpdateMessageCount();

        /// <summary>
        /// Gets the ClosedMessage Count
        /// </summary>
        int ClosedMessageCount { get; }

        /// <summary>
        /// Gets the IsToastContainerExists info
        /// </summary>
        bool IsToastContainerExists { get; }

        /// <summary>
        /// Gets the ChildrenToastCount
        /// </summary>
        int ChildrenToastCount { get; }
       
    }
}
