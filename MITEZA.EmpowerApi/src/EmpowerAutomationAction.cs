/*
 * Base class for Empower actions. It passes the application, the activity name and the
 * CONTENT_LIBRARY category to PowerPointAutomationAction and exposes the context's bridge.
 * PreAutomationTasks shows an error toast and throws EmpowerNotEnabledException when the bridge is
 * missing or not ready. HandleExceptions logs that exception instead of handing it to the base
 * handling.
 */
using System;
using FENDALIO.Interfaces;
using FENDALIO.Logging;
using FENDALIO.Notification.ToastNotification;
using MITEZA.Empower;
using MITEZA.Localization;
using MITEZA.PowerPointAutomation;

namespace MITEZA.EmpowerApi
{
    public class EmpowerAutomationAction : PowerPointAutomationAction
    {
        private PowerPointAutomationContext _context;

        public EmpowerAutomationAction(PowerPointAutomationContext context, string activityType)
            : base(context.PowerPointApplication, activityType, CommandCategory.CONTENT_LIBRARY, true, true, true)
        {
            _context = context;
        }

        /// <summary>
        /// Read from the context on every access, so an action sees the context's current bridge,
        /// which may be null.
        /// </summary>
        protected EmpowerBridge Bridge
        {
            get
            {
                return _context.Bridge;
            }
        }

        protected override void PreAutomationTasks()
        {
            base.PreAutomationTasks();
            if (Bridge == null || !Bridge.IsEmpowerReady())
            {
                ToastNotificationManager.Instance.Show(ResourceStrings.ContentLibrary_DisabledErrorMessage, ToastNotificationType.Error);

                throw new EmpowerNotEnabledException();
            }
        }

        protected override void HandleExceptions(Exception e)
        {
            // Other exceptions still go to the base handling.
            if (e is EmpowerNotEnabledException)
            {
                Logger.Default.Error("Empower functionality executed while it was disabled");
            }
            else
            {
                base.HandleExceptions(e);
            }
        }
    }
}
