namespace LanbeLio.Client
{
    /// <summary>
    /// Names of the files that the formula metadata service hands out.
    /// </summary>
    public static class FormulaConstants
    {
        public const string SvcExRequest = "svcexrequest";
        public const string SvcExFunctionMenuXml = "menu.xml";
        public const string PeriodConstants = "periodconstants.xml";
    }
}
