/*
 * Holds the update notification modes as a nested enum. Some names are aliases that share a value
 * with another member.
 */
namespace WELRINIX.Clients.Office.Common.Models.Formatting
{
    #pragma warning disable 1591

    public static class EmpowerConstants
    {
        public enum UpdateNotificationMode
        {
            [global::System.Obsolete("ChangeRibbonIcon isn't currently available in Office Tools")]
            ChangeRibbonIcon = 3,
            ShowNotificationBar = 2,
            ShowWizard = 1,
            NoUpdateNotification = 4,
            // the names the PowerPoint add-in uses, valued as the shell's UpdateNotificationMode (FENDALIO.Interfaces)
            ShowBar = ShowNotificationBar,
            NoUpdate = NoUpdateNotification,
            NoNotification = NoUpdateNotification,
            AlwaysRemind = 6,
        }
    }
}
