/*
 * Wraps another persisted formula provider, supplied to the constructor together with the office
 * model provider, and answers every formula lookup by delegating to it. What happens for an
 * unknown or null name is left to the wrapped provider, because no check is made here.
 */
using WELRINIX.Clients.Office.Common.Models;
using WELRINIX.Clients.Office.Common.Models.ProductQuery.Functions.PersistedFormulas;
using WELRINIX.Clients.Office.Common.Proxies;
using WELRINIX.Clients.Office.Common.Utilities;
using WELRINIX.Services.Common.Client.DataContract;

namespace WELRINIX.Clients.Office.Excel.Models.ProductQuery.Functions.PersistedFormulas {
  public partial class ExcelPersistedFormulaProvider : IPersistedFormulaProvider {

    /// <summary>
    /// Set once in the constructor and readonly, so every lookup goes to this same provider.
    /// </summary>
    private readonly IPersistedFormulaProvider fallbackProvider;

    private readonly ReferenceCountingProvider<OfficeModel> officeModelProvider;

    public ExcelPersistedFormulaProvider(ReferenceCountingProvider<OfficeModel> officeModelProvider, IPersistedFormulaProvider provider) {
      this.officeModelProvider = officeModelProvider;
      this.fallbackProvider = provider;
    }

    /// <summary>
    /// Formulas are never read from the workbook; every lookup goes to the fallback provider.
    /// </summary>
    public UserDefinedFormulaData LoadFormula(string formulaName) {
      return fallbackProvider.LoadFormula(formulaName);
    }
  }
}
