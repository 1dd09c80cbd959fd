/*
 * Lists ways to signal an available update; three alias names share values with
 * ShowNotificationBar or NoUpdateNotification.
 */
namespace FENDALIO.Interfaces.Empower
{
        public enum UpdateNotificationMode
        {
            ShowWizard = 1,
            ShowNotificationBar = 2,
            ChangeRibbonIcon = 3,
            NoUpdateNotification = 4,
            /// <summary>
            /// Alias values are equal, so a switch cannot list both names as separate cases.
            /// </summary>
            ShowBar = ShowNotificationBar,
            NoUpdate = NoUpdateNotification,
            AlertImmediately = 5,
            AlwaysRemind = 6,
            NoNotification = NoUpdateNotification
        }
}
