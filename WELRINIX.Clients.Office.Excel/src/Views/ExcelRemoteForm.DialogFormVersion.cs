/*
 * Supplies the Excel-specific browser host for a remote dialog form, so RemoteForm drives an
 * ExcelDialogFormBrowserHost that shows its page inside the given DialogForm.
 */
using WELRINIX.Clients.Office.Common.Remote;
using WELRINIX.Clients.Office.Common.Views;
using WELRINIX.Clients.Office.Excel.Models;

namespace WELRINIX.Clients.Office.Excel.Views
{
    public class ExcelRemoteForm : RemoteForm<ExcelModel>
    {
        public ExcelRemoteForm(string hostId, string actionName, string title, ExcelModel excelModel)
            : base(hostId, actionName, title, excelModel)
        {
        }

        protected override BrowserHost CreateBrowserHost(string hostId, string actionName, string title,
                                                         ExcelModel model, DialogForm dialogForm)
        {
            // The host model comes from the shared RemoteHost instance, which must be a
            // CommonRemoteHost, and no focus message hook is passed.
            return new ExcelDialogFormBrowserHost(hostId, actionName, model,
                                                  ((CommonRemoteHost)RemoteHost.Instance).HostModel, null, dialogForm);
        }
    }
}
