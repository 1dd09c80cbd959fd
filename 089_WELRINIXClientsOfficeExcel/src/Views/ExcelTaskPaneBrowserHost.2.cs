using System;
using System.Runtime.InteropServices;
using Microsoft.Office.Interop.Excel;
using WELRINIX.Clients.Office.Common.Models;
using WELRINIX.Clients.Office.Common.Models.ProductQuery;
using WELRINIX.Clients.Office.Common.Remote;
using WELRINIX.Clients.Office.Common.Views;
using WELRINIX.Clients.Office.Excel.Models;
using WELRINIX.Clients.Office.Excel.Models.OfficeDocument;
using WELRINIX.Clients.Office.Excel.Models.ProductQuery;
using Application = Microsoft.Office.Interop.Excel.Application;

namespace WELRINIX.Clients.Office.Excel.Views
{
    [ComVisible(true)]
    [ClassInterface(ClassInterfaceType.None)]
    [ComDefaultInterface(typeof(IExcelBrowserHost))]
    public class ExcelTaskPaneBrowserHost : TaskPaneBrowserHost, IExcelBrowserHost
    {
        private readonly Lazy<IOfficeDocumentServiceAdapter> officeDocumentService;
        private readonly Lazy<IProductQueryProvider> productQueryProvider;

        public IOfficeDocumentServiceAdapter OfficeDocumentService => officeDocumentService.Value;

        public IProductQueryProvider ProductQueryProvider => productQueryProvider.Value;

        public IExcelModel ExcelModel => (IExcelModel)Model;

        /// <summary>
        /// Returns 0 when the model holds no Excel Application.
        /// </summary>
        protected override int ApplicationHwnd
        {
            get
            {
                var hWnd = 0;

                Application app = null;
                try
                {
                    app = ExcelModel.Application as Application;
                    if (app != null)
                    {
                        hWnd = app.Hwnd;
                    }
                }
                finally
                {
                    // Only the local reference is cleared. The COM object is not released here.
                    app = null;
                }

                return hWnd;
            }
        }

        public override void DisposeManaged()
        {
            // The base is disposed first, and the query provider is disposed afterwards. This
            // relies on the provider implementing IDisposable, and reading the property creates
            // the provider if it was never used.
            base.DisposeManaged();

            ((IDisposable)ProductQueryProvider).Dispose();
        }
    }
}
