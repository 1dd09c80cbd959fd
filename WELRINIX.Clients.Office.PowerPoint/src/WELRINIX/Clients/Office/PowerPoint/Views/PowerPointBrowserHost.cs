/*
 * Abstract base for PowerPoint browser hosts that hands the PowerPoint model to the shared
 * BrowserHost as its model and exposes it again through the IPowerPointModel interface.
 */
using Microsoft.Office.Interop.PowerPoint;
using WELRINIX.Clients.Office.Common;
using WELRINIX.Clients.Office.Common.Models;
using WELRINIX.Clients.Office.Common.Views;
using WELRINIX.Clients.Office.PowerPoint.Models;
using WELRINIX.Services.Common.Client.Health;

namespace WELRINIX.Clients.Office.PowerPoint.Views
{
    public abstract class PowerPointBrowserHost : BrowserHost, IPowerPointBrowserHost
    {
        protected PowerPointBrowserHost(string id, string actionName, IBrowser browser, PowerPointModel powerPointModel, HostModel hostModel, FocusMessageHook focusMessageHook)
            : base(id, actionName, browser, powerPointModel, hostModel, focusMessageHook)
        {
        }

        /// <summary>
        /// Casts the base Model to IPowerPointModel on every read.
        /// </summary>
        public IPowerPointModel PowerPointModel => (IPowerPointModel)Model;

        public override void DisposeManaged()
        {
            base.DisposeManaged();
        }
    }
}
