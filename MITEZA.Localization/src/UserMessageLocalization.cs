namespace MITEZA.Localization
{
    /// <summary>
    /// Imported by MITEZA.PowerPointLayoutUi (using static); its callers take no member from it.
    /// </summary>
    public static class UserMessageLocalization
    {
    }
}
