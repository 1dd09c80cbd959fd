namespace MITEZA.Localization
{
    /// <summary>
    /// The string table under the older name that 101 aliases (using Resources = MITEZA.Localization.Resources).
    /// </summary>
    public class Resources : ResourceStrings
    {
        internal Resources()
        {
        }
    }
}
