namespace LanbeLio.OfficeFormulas.Builder.Models
{
	/// <summary>
	/// Defines the set of supported IdentifierLoookupIds
	/// </summary>
    public enum IdentifierLookupId
    {
		/// <summary>
		/// Default security lookup
		/// </summary>
		Default = 0,
		
		/// <summary>
		/// Macroeconomic lookup
		/// </summary>
		Macroeconomic = 1
	}
}
