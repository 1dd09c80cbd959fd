/*
 * Holds the task pane host's document service adapter and product query provider, both created
 * lazily.
 */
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
    public partial class ExcelTaskPaneBrowserHost : TaskPaneBrowserHost, IExcelBrowserHost
    {
        /// <summary>
        /// Lazy defers creating each dependency until its Value is first read, so the host can be
        /// built before either one is needed.
        /// </summary>
        private readonly Lazy<IOfficeDocumentServiceAdapter> officeDocumentService;
        private readonly Lazy<IProductQueryProvider> productQueryProvider;

    }
}
