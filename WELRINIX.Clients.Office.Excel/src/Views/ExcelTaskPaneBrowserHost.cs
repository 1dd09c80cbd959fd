/*
 * Hosts the Excel task-pane browser and is exposed to COM through IExcelBrowserHost as its default
 * interface. The constructor does not build the document service adapter or the product query
 * provider; it only wraps their creation in Lazy factories that capture the constructor's model,
 * host model and browser, so each object is built on first property access. ApplicationHwnd reads
 * the Excel main window handle for the focus message hook. Disposal runs the base cleanup first
 * and then disposes the product query provider.
 */
namespace WELRINIX.Clients.Office.Excel.Views
{
    using System;
    using System.Runtime.InteropServices;
    using Microsoft.Office.Core;
    using Microsoft.Office.Interop.Excel;
    using WELRINIX.Clients.Office.Common.Views;
    using WELRINIX.Clients.Office.Excel.Models;

    /// <summary>
    /// 任务面板浏览器主机
    /// </summary>
    [ComVisible(true)]
    [ClassInterface(ClassInterfaceType.None)]
    [ComDefaultInterface(typeof(IExcelBrowserHost))]
    public partial class ExcelTaskPaneBrowserHost : TaskPaneBrowserHost, IExcelBrowserHost
    {
        /// <summary>
        /// 文档操作服务
        /// </summary>
        public Models.OfficeDocument.IOfficeDocumentServiceAdapter OfficeDocumentService => this.officeDocumentService.Value;

        /// <summary>
        /// 商品查询
        /// </summary>
        public Common.Models.ProductQuery.IProductQueryProvider ProductQueryProvider => this.productQueryProvider.Value;

        /// <summary>
        /// Excel模型
        /// </summary>
        public IExcelModel ExcelModel => (IExcelModel)this.Model;

        /// <summary>
        /// 任务面板浏览器主机
        /// </summary>
        /// <param name="id"></param>
        /// <param name="actionName"></param>
        /// <param name="browser"></param>
        /// <param name="excelModel"></param>
        /// <param name="hostModel"></param>
        /// <param name="focusMessageHook"></param>
        /// <param name="taskPane"></param>
        public ExcelTaskPaneBrowserHost(string id, string actionName, IBrowser browser, ExcelModel excelModel, WELRINIX.Clients.Office.Common.Models.HostModel hostModel, FocusMessageHook focusMessageHook, CustomTaskPane taskPane)
            : base(id, actionName, browser, excelModel, hostModel, focusMessageHook, taskPane)
        {
            // Passing true makes the Lazy thread-safe, so even with concurrent first reads each
            // factory runs once and every caller gets the same instance.
            this.officeDocumentService = new Lazy<Models.OfficeDocument.IOfficeDocumentServiceAdapter>(() => new Models.OfficeDocument.OfficeDocumentServiceAdapter(excelModel.OfficeDocumentService, browser), true);
            this.productQueryProvider = new Lazy<Common.Models.ProductQuery.IProductQueryProvider>(() => new Models.ProductQuery.ExcelProductQueryProvider(excelModel, hostModel, browser), true);
        }

        /// <summary>
        /// 窗体Hwnd
        /// 用于FocusMessageHook
        /// </summary>
        protected override int ApplicationHwnd
        {
            get
            {
                // Stays 0 when the model's Application is null or not an Excel Application, so
                // callers get 0 instead of an exception in those cases.
                int hwnd = 0;
                Microsoft.Office.Interop.Excel.Application application = null;
                try
                {
                    // The as-cast yields null, not an exception, for any other object type.
                    application = this.ExcelModel.Application as Microsoft.Office.Interop.Excel.Application;
                    if (application != null)
                    {
                        hwnd = application.Hwnd;
                    }
                }
                finally
                {
                    // Clears the local reference in finally so it is dropped whether or not
                    // reading Hwnd throws.
                    application = null;
                }

                return hwnd;
            }
        }

        /// <summary>
        /// 释放托管资源
        /// </summary>
        public override void DisposeManaged()
        {
            base.DisposeManaged();
            // Reading the property forces the Lazy factory, so a provider never used before is
            // created here and then disposed.
            this.ProductQueryProvider.Dispose();
        }
    }
}
