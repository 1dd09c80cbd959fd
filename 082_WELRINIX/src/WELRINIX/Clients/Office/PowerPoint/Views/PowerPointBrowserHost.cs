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
        public IPowerPointModel PowerPointModel => (IPowerPointModel)Model;

        public override void DisposeManaged()
        {
            base.DisposeManaged();
        }
    }
}
