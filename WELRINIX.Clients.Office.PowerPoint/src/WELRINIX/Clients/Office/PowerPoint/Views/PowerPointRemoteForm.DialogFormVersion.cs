/*
 * Specialises the shared remote form for PowerPoint. When asked for a browser host, it builds a
 * PowerPointDialogFormBrowserHost on the given DialogForm, takes the host model from the
 * RemoteHost instance cast to CommonRemoteHost, and passes no focus message hook.
 */
using WELRINIX.Clients.Office.Common.Views;
using WELRINIX.Clients.Office.PowerPoint.Models;

namespace WELRINIX.Clients.Office.PowerPoint.Views
{
    public class PowerPointRemoteForm : RemoteForm<PowerPointModel>
    {
        public PowerPointRemoteForm(string hostId, string actionName, string title, PowerPointModel powerPointModel)
            : base(hostId, actionName, title, powerPointModel)
        {
        }

        protected override BrowserHost CreateBrowserHost(string hostId, string actionName, string title, PowerPointModel model, DialogForm dialogForm)
        {
            return new PowerPointDialogFormBrowserHost(hostId, actionName, model, ((Common.Remote.CommonRemoteHost)Common.Remote.RemoteHost.Instance).HostModel, null, dialogForm);
        }
    }
}
