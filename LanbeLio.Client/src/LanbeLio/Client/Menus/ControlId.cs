namespace LanbeLio.Client.Menus
{
    /// <summary>
    /// The controls whose items menu.xml lists, by the control's id there.
    /// </summary>
    public enum ControlId
    {
        Psw,
        Company,
        IndexSubtype,
        CountryTree,
        IdLookupSecurityFilters,
        IdLookupTransactionFilters,
        IdLookupTransactionRoleFilters,
        IdLookupTransactionFeatureFilters
    }
}
