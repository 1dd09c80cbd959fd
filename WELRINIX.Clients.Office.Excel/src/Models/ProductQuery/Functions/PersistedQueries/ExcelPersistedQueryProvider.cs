/*
 * Resolves a persisted query by name for a calling cell, searching the cell's workbook in a fixed
 * order before deferring to another provider. Each embedded lookup re-derives the workbook from
 * the site and opens its own sheet reader keyed by the workbook's full name, all sharing the
 * injected reference-counted OfficeModel provider.
 */
using System;
using WELRINIX.Clients.Office.Common.Models;
using WELRINIX.Clients.Office.Common.Models.ProductQuery.Functions.PersistedQueries;
using WELRINIX.Clients.Office.Common.Proxies;
using WELRINIX.Clients.Office.Common.Utilities;
using WELRINIX.Clients.Office.Excel.Models.OfficeDocument;
using WELRINIX.Clients.Office.Excel.Models.OfficeDocument.Legacy;

namespace WELRINIX.Clients.Office.Excel.Models.ProductQuery.Functions.PersistedQueries {
  using ComExcel = Microsoft.Office.Interop.Excel;

  public partial class ExcelPersistedQueryProvider : IPersistedQueryProvider {
    
    private readonly IPersistedQueryProvider fallbackProvider;

    private readonly ReferenceCountingProvider<OfficeModel> officeModelProvider;

    public ExcelPersistedQueryProvider(ReferenceCountingProvider<OfficeModel> officeModelProvider, IPersistedQueryProvider provider) {
      this.officeModelProvider = officeModelProvider;
      this.fallbackProvider = provider;
    }

    public IPersistedQuery LoadQuery(object site, string queryName) {
      // The first non-null result wins: JSON sheet, then XML sheet, then data-source sheet, and
      // the fallback is asked only when all three return null.
      return GetEmbeddedJsonQuery(site, queryName) ??
             GetEmbeddedXmlQuery(site, queryName) ??
             GetEmbeddedDataSourceQuery(site, queryName) ??
             fallbackProvider.LoadQuery(site, queryName);
    }

    private IPersistedQuery GetEmbeddedJsonQuery(object site, string queryName) {
      ComExcel.Workbook workbook = GetWorkbook(site);
      QuerySheet querySheet = new QuerySheet(officeModelProvider, workbook.FullName);
      return querySheet.GetQuery(queryName, false);
    }

    private IPersistedQuery GetEmbeddedXmlQuery(object site, string queryName) {
      ComExcel.Workbook workbook = GetWorkbook(site);
      XmlQuerySheet querySheet = new XmlQuerySheet(officeModelProvider, workbook.FullName);
      return querySheet.GetQuery(queryName, false);
    }

    private IPersistedQuery GetEmbeddedDataSourceQuery(object site, string queryName) {
      ComExcel.Workbook workbook = GetWorkbook(site);
      DataSourceQuerySheet querySheet = new DataSourceQuerySheet(officeModelProvider, workbook.FullName);
      return querySheet.GetQuery(queryName, false);
    }

    private static ComExcel.Workbook GetWorkbook(object site) {
      if (!(site is IExcelRange)) {
        // Any site that is not an IExcelRange, null or not, throws here, so the fallback is never
        // reached for such sites.
        throw new ArgumentNullException("site");
      }
      // The COM workbook behind the wrapper supplies the FullName passed to each sheet reader.
      ComExcel.Workbook workbook = (ComExcel.Workbook)((IExcelRange)site).Worksheet.Workbook.Wrapped;
      return workbook;
    }
  }
}
