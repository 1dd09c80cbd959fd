/*
 * Task-pane browser host for PowerPoint, exposed over COM through IPowerPointBrowserHost. It reads
 * the model as IPowerPointModel and reports the PowerPoint application's window handle.
 */
using WELRINIX.Clients.Office.Common.Diagnostics;
using WELRINIX.Clients.Office.Common.Views;
using WELRINIX.Clients.Office.PowerPoint.Models;
using System.Runtime.InteropServices;
using System.Windows.Forms;

namespace WELRINIX.Clients.Office.PowerPoint.Views
{
    [ClassInterface(ClassInterfaceType.None)]
    [ComVisible(true)]
    [ComDefaultInterface(typeof(IPowerPointBrowserHost))]
    public class PowerPointTaskPaneBrowserHost : TaskPaneBrowserHost, IPowerPointBrowserHost
    {
        public IPowerPointModel PowerPointModel
        {
            get { return (IPowerPointModel)Model; } 
        }

        protected override int ApplicationHwnd
        {
            get
            {
                var hwnd = 0;
                Microsoft.Office.Interop.PowerPoint.Application powerPointApp = null;
                try
                {
                    // If the model's Application is not a PowerPoint Application, the as-cast
                    // yields null and the handle stays 0. The finally block only drops the local
                    // reference.
                    powerPointApp = PowerPointModel.Application as Microsoft.Office.Interop.PowerPoint.Application;
                    if (powerPointApp != null)
                    {
                        hwnd = powerPointApp.HWND;
                    }
                }
                finally
                {
                    powerPointApp = null;
                }
                return hwnd;
            }
        }
    }
}
