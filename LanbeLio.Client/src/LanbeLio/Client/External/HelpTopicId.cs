namespace LanbeLio.Client.External
{
    /// <summary>
    /// Topics of the product help pages.
    /// </summary>
    public enum HelpTopicId
    {
        OfficeForms = 1,
        FormulaBuilderIdentifierLookup = 2
    }
}
