/*
 * Specializes the remote form for an Excel model by overriding the factory that builds its browser
 * host. The base constructor receives every argument, and the base class calls the override to get
 * an Excel dialog host for the given dialog form.
 */
namespace WELRINIX.Clients.Office.Excel.Views
{
    using WELRINIX.Clients.Office.Common.Built;
    using WELRINIX.Clients.Office.Common.Frameworks.Logging;
    using WELRINIX.Clients.Office.Common.Remote;
    using WELRINIX.Clients.Office.Common.Views;
    using WELRINIX.Clients.Office.Excel.Models;

    /// <summary>
    /// 远程窗体
    /// </summary>
    public class ExcelRemoteForm : RemoteForm<ExcelModel>
    {
        /// <summary>
        /// 远程窗体
        /// </summary>
        /// <param name="hostId"></param>
        /// <param name="actionName"></param>
        /// <param name="title"></param>
        /// <param name="excelModel"></param>
        /// <param name="useWebview2">是否使用Webview2</param>
        public ExcelRemoteForm(string hostId, string actionName, string title, ExcelModel excelModel, bool useWebview2 = false)
            : base(hostId, actionName, title, excelModel, useWebview2)
        {
        }

        protected override BrowserHost CreateBrowserHost(string hostId, string actionName, string title, ExcelModel model, BrowserForm dialogForm)
        {
            // The host model comes from the shared RemoteHost singleton, which must be a
            // CommonRemoteHost or the cast throws InvalidCastException; the fifth argument is
            // passed as null.
            return new ExcelDialogFormBrowserHost(hostId, actionName, model, ((CommonRemoteHost)RemoteHost.Instance).HostModel, null, dialogForm);
        }
    }
}
