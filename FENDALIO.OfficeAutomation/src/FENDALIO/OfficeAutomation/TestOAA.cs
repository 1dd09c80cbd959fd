using MITEZA.Localization;
using FENDALIO.Notification.ToastNotification;
using FENDALIO.Logging;
using System.Windows.Forms;
using FENDALIO.Interfaces;

namespace FENDALIO.OfficeAutomation
{
    /// <summary>
    /// Test actions that show one toast or one message box each. The log text does not always match
    /// the toast type shown.
    /// </summary>
    public class DisplayToastOAAWarning : OfficeAutomationAction
    {
        /// <summary>
        /// Initializes a new instance of the DisplayToastOAAWarning class.
        /// </summary>
        public DisplayToastOAAWarning() :
            base("DisplayToastNotification", "ALL",
                true, true, true, true, true, OfficeAutomationActionType.DirectCall)
        {
        }

        /// <summary>
        /// Runs the automation action based the defined automation task.
        /// </summary>
        protected override void AutomationTask()
        {
            // The toast type is Error even though the class and log say Warning;
            // DisplayToastOAAError shows the Warning type.
            ToastNotificationManager.Instance.Show(ResourceStrings.OfficeAutomation_WarningToastTest, ToastNotificationType.Error);
            Logger.Default.Error("testing for Warning toast");
        }
    }
    public class DisplayToastOAASuccess : OfficeAutomationAction
    {
        /// <summary>
        /// Initializes a new instance of the DisplayToastOAASuccess class.
        /// </summary>
        public DisplayToastOAASuccess() :
            base("DisplayToastSuccess", "ALL",
                true, true, true, true, true, OfficeAutomationActionType.DirectCall)
        {
        }

        /// <summary>
        /// Runs the automation action based the defined automation task.
        /// </summary>
        protected override void AutomationTask()
        {
            ToastNotificationManager.Instance.Show(ResourceStrings.OfficeAutomation_SuccessToastTest, ToastNotificationType.Success);
            Logger.Default.Error("testing for Success toast");
        }
    }
    public class DisplayToastOAAError : OfficeAutomationAction
    {
        /// <summary>
        /// Initializes a new instance of the DisplayToastOAAError class.
        /// </summary>
        public DisplayToastOAAError() :
            base("DisplayToastError", "ALL",
                true, true, true, true, true, OfficeAutomationActionType.DirectCall)
        {
        }

        /// <summary>
        /// Runs the automation action based the defined automation task.
        /// </summary>
        protected override void AutomationTask()
        {
            ToastNotificationManager.Instance.Show(ResourceStrings.OfficeAutomation_ErrorToastTest, ToastNotificationType.Warning);
            Logger.Default.Error("testing for error toast");
        }
    }

    public class DisplayMessageOAA : OfficeAutomationAction
    {
        /// <summary>
        /// Initializes a new instance of the DisplayMessageOAA class.
        /// </summary>
        public DisplayMessageOAA() :
            base("DisplayMessageBox", "ALL",
                true, true, true, true, true, OfficeAutomationActionType.DirectCall)
        {
        }

        /// <summary>
        /// Runs the automation action based the defined automation task.
        /// </summary>
        protected override void AutomationTask()
        {
            MessageBox.Show(ResourceStrings.OfficeAutomation_TestMessage);
        }
    }

    public class DisplayToastOAA : OfficeAutomationAction
    {
        /// <summary>
        /// Initializes a new instance of the DisplayToastOAA class.
        /// </summary>
        public DisplayToastOAA() :
            base("DisplayToastNotification", "ALL",
                true, true, true, true, true, OfficeAutomationActionType.DirectCall)
        {
        }

        /// <summary>
        /// Runs the automation action based the defined automation task.
        /// </summary>
        protected override void AutomationTask()
        {
            ToastNotificationManager.Instance.Show(ResourceStrings.OfficeAutomation_ToastTest, ToastNotificationType.Information);
            Logger.Default.Error("testing for toast");
        }
    }
}
