/*
 * Contract that returns an identifier string for a lookup form id, optionally seeded with search
 * text.
 */
using LanbeLio.OfficeFormulas.Builder.Models;

namespace LanbeLio.OfficeFormulas.Builder.Services
{
    public interface IIdentifierLookupService
    {
		string GetIdentifier(IdentifierLookupId formId);
		
		string GetIdentifier(IdentifierLookupId formId, string searchText);
    }
}
