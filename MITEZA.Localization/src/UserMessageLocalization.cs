namespace MITEZA.Localization
{
    /// <summary>
    /// Imported by 094 (using static); its callers take no member from it.
    /// </summary>
    public static class UserMessageLocalization
    {
    }
}
