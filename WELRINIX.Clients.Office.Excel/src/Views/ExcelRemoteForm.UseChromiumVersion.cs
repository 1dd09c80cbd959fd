using WELRINIX.Clients.Office.Common.Models;
using WELRINIX.Clients.Office.Common.Views;
using WELRINIX.Clients.Office.Excel.Models;
using System;

namespace WELRINIX.Clients.Office.Excel.Views
{
    /// <summary>
    /// Represents a remote form in a website.
    /// </summary>
    /// <seealso cref="WELRINIX.Clients.Office.Common.Views.RemoteForm{WELRINIX.Clients.Office.Excel.Models.ExcelModel}" />
    public class ExcelRemoteForm : RemoteForm<ExcelModel>
    {
        /// <summary>
        /// Initializes a new instance of the <see cref="ExcelRemoteForm"/> class.
        /// </summary>
        /// <param name="hostId">The host identifier.</param>
        /// <param name="actionName">Name of the action.</param>
        /// <param name="title">The title.</param>
        /// <param name="excelModel">The models.</param>
        /// <param name="useChromium">if set to <c>true</c> [use chromium].</param>
        public ExcelRemoteForm(String hostId, String actionName, String title, ExcelModel excelModel, bool useChromium = false)
            : base(hostId, actionName, title, excelModel, useChromium) { }

        /// <summary>
        /// Create a browser host instance
        /// </summary>
        /// <param name="hostId">The host identifier.</param>
        /// <param name="actionName">Name of the action.</param>
        /// <param name="title">The title.</param>
        /// <param name="model">The model.</param>
        /// <param name="dialogForm">The dialog form</param>
        /// <returns></returns>
        protected override BrowserHost CreateBrowserHost(String hostId, String actionName, String title, ExcelModel model, BrowserForm dialogForm)
        {
            // The hosting model comes from the shared remote host singleton, which must be a
            // CommonRemoteHost or the cast throws.
            return new ExcelDialogFormBrowserHost(hostId, actionName, model, ((Common.Remote.CommonRemoteHost)Common.Remote.RemoteHost.Instance).HostModel, null, dialogForm);
        }
    }
}
