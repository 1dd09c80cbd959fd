/*
 * Adds the Excel side to the shared browser host: it passes its arguments to the BrowserHost base
 * and builds two Excel helpers bound to the same browser, one that reaches the office document
 * service and one that answers product queries. Neither helper is built until its property is
 * first read. After that, the same instance is returned for the life of the host.
 */
namespace WELRINIX.Clients.Office.Excel.Views
{
    using System;
    using System.Windows.Forms;

    using WELRINIX.Clients.Office.Common.Models;
    using WELRINIX.Clients.Office.Common.Models.Messages;
    using WELRINIX.Clients.Office.Common.Models.ProductQuery;
    using WELRINIX.Clients.Office.Common.Remote;
    using WELRINIX.Clients.Office.Common.Views;
    using WELRINIX.Clients.Office.Excel.Adapters;
    using WELRINIX.Clients.Office.Excel.Models;
    using WELRINIX.Clients.Office.Excel.Models.OfficeDocument;
    using WELRINIX.Clients.Office.Excel.Models.ProductQuery;

    public abstract class ExcelBrowserHost : BrowserHost, IExcelBrowserHost
    {
        private readonly Lazy<IOfficeDocumentServiceAdapter> officeDocumentService;
        private readonly Lazy<IProductQueryProvider> productQueryProvider;

        protected ExcelBrowserHost(string id, string actionName, IBrowser browser, ExcelModel excelModel, HostModel hostModel, FocusMessageHook focusMessageHook)
            : base(id, actionName, browser, excelModel, hostModel, focusMessageHook)
        {
            // The `true` flag makes each Lazy thread-safe, so callers on different threads still
            // get a single adapter and a single provider.
            this.officeDocumentService = new Lazy<IOfficeDocumentServiceAdapter>(() => new OfficeDocumentServiceAdapter(excelModel.OfficeDocumentService, browser), true);
            this.productQueryProvider = new Lazy<IProductQueryProvider>(() => new ExcelProductQueryProvider(excelModel, hostModel, browser), true);
        }

        public IOfficeDocumentServiceAdapter OfficeDocumentService
        {
            get { return this.officeDocumentService.Value; }
        }

        public IProductQueryProvider ProductQueryProvider
        {
            get { return this.productQueryProvider.Value; }
        }

        public IExcelModel ExcelModel
        {
            // The constructor hands excelModel to the base as the model; the cast throws
            // InvalidCastException if Model holds anything that is not an IExcelModel.
            get { return (IExcelModel)this.Model; }
        }

        public override void DisposeManaged()
        {
            // Reading the property here builds the provider if nothing used it yet, so there is
            // always an instance to dispose. It is disposed before the base class tears down its
            // own resources.
            this.ProductQueryProvider.Dispose();
            base.DisposeManaged();
        }
    }
}
