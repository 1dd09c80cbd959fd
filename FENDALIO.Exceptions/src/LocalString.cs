using MITEZA.Localization;

namespace FENDALIO.Localization
{
    /// <summary>
    /// Looks up a localized text by its key in the suite's string table, in the culture that
    /// ResourceStrings is set to.
    /// </summary>
    public static class LocalString
    {
        public static string Get(string key)
        {
            return ResourceStrings.ResourceManager.GetString(key, ResourceStrings.Culture);
        }
    }
}
