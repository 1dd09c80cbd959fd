/*
 * Opens a modal lookup dialog chosen by the lookup id and returns the selected identifier, or null
 * when the dialog closes with anything other than OK. The one-argument overload opens the dialog
 * with null search text.
 */
using static LanbeLio.Client.RefDataManager;
using LanbeLio.OfficeFormula.UI;
using LanbeLio.OfficeFormula.UI.Windows;
using LanbeLio.OfficeFormula.UI.Windows.Forms;
using LanbeLio.OfficeFormula.UI.Windows.IdLookup;
using LanbeLio.OfficeFormulas.Builder.Models;
using LanbeLio.OfficeFormulas.Builder.Services;
using LanbeLio.OfficeFormulas.FormulaBuilder.Services;

namespace LanbeLio.OfficeFormulas.FormulaBuilder.Services
{
    public class IdentifierLookupService : IIdentifierLookupService
    {
        public string GetIdentifier(IdentifierLookupId formId)
        {
            return GetIdentifier(formId, null);
        }

        public string GetIdentifier(IdentifierLookupId formId, string searchText)
        {
            switch(formId)
            {
                case IdentifierLookupId.Macroeconomic:
                    // Macroeconomic lookups use the country picker and return its selected symbol.
                    var countryLookup = new CountryLookup(false, searchText);
                    var dialogResult = countryLookup.ShowOfficeDialog();
                    return (dialogResult == System.Windows.Forms.DialogResult.OK) ? countryLookup.SelectedSymbol : null;

                default:
                    // Any other id goes to the general identifier lookup, which gets the search
                    // text through its constructor.
                    var idLookup = new IdLookupControl(IdLookupMode.ReturnResultsInEvent, false, searchText);
                    // The dialog opens 175 pixels left of where it would otherwise be placed.
                    var idLookupResult = idLookup.ShowOfficeDialog(-175, 0);
                    return (idLookupResult == System.Windows.Forms.DialogResult.OK) ? idLookup.SelectedIdentifier : null;
            }
        }
    }
}
