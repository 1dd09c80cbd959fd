namespace MITEZA.Localization
{
    /// <summary>
    /// The string table under the older name that MITEZA.StylesAndCyclesUi aliases (using Resources = MITEZA.Localization.Resources).
    /// </summary>
    public class Resources : ResourceStrings
    {
        internal Resources()
        {
        }
    }
}
