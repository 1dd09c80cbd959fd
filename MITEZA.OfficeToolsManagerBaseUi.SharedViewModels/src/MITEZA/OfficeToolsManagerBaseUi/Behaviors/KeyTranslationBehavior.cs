namespace MITEZA.OfficeToolsManagerBaseUi.Behaviors
{
    /// <summary>
    /// How a search box shows the key that was pressed in it.
    /// </summary>
    public static class KeyTranslationBehavior
    {
        /// <summary>
        /// NoOverride keeps the typed text, Letter shows the key as its letter, REGULAR shows the
        /// key's regular name.
        /// </summary>
        public enum TextOverrideBehavior
        {
            NoOverride,
            Letter,
            REGULAR
        }
    }
}
