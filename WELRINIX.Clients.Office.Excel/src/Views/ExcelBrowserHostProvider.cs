/*
 * Excel's provider for browser hosts. Initialize must run first, because it stores the Office
 * model as an ExcelModel that every later method reads. The overrides then build Excel-typed task
 * pane hosts, remote forms and dialog hosts. Each one is given that model and the host model taken
 * from the base. Window lookup goes through Excel's own window collection.
 */
namespace WELRINIX.Clients.Office.Excel.Views
{
    using WELRINIX.Clients.Office.Common.Models;
    using WELRINIX.Clients.Office.Common.Remote;
    using WELRINIX.Clients.Office.Common.Views;
    using WELRINIX.Clients.Office.Excel.Models;

    public partial class ExcelBrowserHostProvider : BrowserHostProvider
    {
        private ExcelModel excelModel;

        public ExcelBrowserHostProvider()
            : base()
        {
        }

        public override void Initialize(OfficeModel officeModel)
        {
            base.Initialize(officeModel);
            // Until this line runs the field is null, so GetWindowObject would throw on it. The
            // cast throws if the model passed in is not an ExcelModel.
            this.excelModel = (ExcelModel)officeModel;
        }

        /// <summary>
        /// The Excel window with the given handle, which a task pane is created in; null (the
        /// active window) when no window has it.
        /// </summary>
        protected override object GetWindowObject(int hwnd)
        {
            // Linear scan over the open windows; the first window whose Hwnd equals the handle
            // wins.
            foreach (Microsoft.Office.Interop.Excel.Window window in this.excelModel.Excel.Windows)
            {
                if (window.Hwnd == hwnd)
                {
                    return window;
                }
            }
            return null;
        }

        protected override TaskPaneBrowserHost CreateTaskPaneBrowserHost(
            string id,
            string actionName,
            IBrowser browser,
            FocusMessageHook focusMessageHook,
            Microsoft.Office.Core.CustomTaskPane taskPane)
        {
            return new ExcelTaskPaneBrowserHost(
                id,
                actionName,
                browser,
                this.excelModel,
                this.OfficeModel.HostModel,
                focusMessageHook,
                taskPane);
        }

        protected override IRemoteForm CreateRemoteForm(
            string id,
            string actionName,
            IRemoteHost remoteHost,
            bool useWebview2)
        {
            // The remote host builds the form, given the type and the arguments: the dialog title
            // from the base class, the Excel model and the WebView2 choice passed in.
            return remoteHost.CreateWindowInstance<ExcelRemoteForm>(
                id,
                actionName,
                this.DialogTitle,
                this.excelModel,
                useWebview2);
        }

        protected override BrowserHost CreateDialogFormBrowserHost(
            string id,
            string actionName,
            FocusMessageHook focusMessageHook,
            BrowserForm form)
        {
            // Unlike the task pane host, which also receives the CustomTaskPane, this host is tied
            // to the BrowserForm that shows the dialog.
            return new ExcelDialogFormBrowserHost(id, actionName, this.excelModel, this.OfficeModel.HostModel, focusMessageHook, form);
        }
    }
}
