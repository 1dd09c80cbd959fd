/*
 * Opens one of three configured web addresses, or any address given directly. Each subclass reads
 * its URL from the core settings when it is constructed and passes a fixed activity id. The base
 * class checks the URL before running and starts it through Process.Start. A rejected URL is
 * treated as a quiet cancellation.
 */
using FENDALIO.Exceptions;
using FENDALIO.Interfaces;
using FENDALIO.OfficeAutomation;
using FENDALIO.Settings;
using MITEZA.Utilities;
using System;
using System.Diagnostics;




namespace MITEZA.ExcelOfficeToolsManagerApi
{
    public class LaunchWebsite1AutomationAction : LaunchWebsiteAutomationAction
    {
        /// <summary>
        /// The setting is read once here, so a later change to the setting does not alter an action
        /// that already exists.
        /// </summary>
        public LaunchWebsite1AutomationAction() : base(CoreSettings.Instance.LaunchWebsite1, "LaunchWebsite1")
        {
        }
    }

    public class LaunchWebsite2AutomationAction : LaunchWebsiteAutomationAction
    {
        public LaunchWebsite2AutomationAction() : base(CoreSettings.Instance.LaunchWebsite2, "LaunchWebsite2")
        {
        }
    }

    public class LaunchWebsite3AutomationAction : LaunchWebsiteAutomationAction
    {
        public LaunchWebsite3AutomationAction() : base(CoreSettings.Instance.LaunchWebsite3, "LaunchWebsite3")
        {
        }
    }

    public class LaunchWebsiteAutomationAction : OfficeAutomationAction
    {
        private string _websiteUrl;

        public LaunchWebsiteAutomationAction(string websiteUrl, string activityTypeId)
            : base(activityTypeId, "PRODUCTIVITY", false, false, false, false, false, OfficeAutomationActionType.AddinUi)
        {
            _websiteUrl = websiteUrl;
        }

        protected override void PreAutomationTasks()
        {
            base.PreAutomationTasks();

            // Only URLs that UriHelper accepts as http or https reach Process.Start. Any other URL
            // ends the action through the cancellation exception.
            if (!UriHelper.IsHttpOrHttpsUri(_websiteUrl))
            {
                throw new AutomationActionCanceledException();
            }
        }

        protected override void AutomationTask()
        {
            Process.Start(_websiteUrl);
        }

        protected override void HandleExceptions(Exception e)
        {
            // The cancellation thrown in PreAutomationTasks is dropped here, and every other
            // exception goes to the base handling.
            if (!(e is AutomationActionCanceledException))
            {
                base.HandleExceptions(e);
            }
        }
    }
}
