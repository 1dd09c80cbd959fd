namespace WELRINIX.Clients.Office.Common.Models.ProductQuery.Functions.PersistedFormulas
{
    using WELRINIX.Services.Common.Client.DataContract;

    /// <summary>
    /// Interface for a provider that retrieves formulas and formats them for use in Excel.
    /// </summary>
    public interface IPersistedFormulaProvider {
        /// <summary>
        /// Loads a formula based on its name.
        /// </summary>
        /// <param name="formulaName">The name of the formula.</param>
        /// <returns>A <see cref="UserDefinedFormulaData"/> object containing the relevant information for the retrieved formula.</returns>
        UserDefinedFormulaData LoadFormula(string formulaName);
    }
}
