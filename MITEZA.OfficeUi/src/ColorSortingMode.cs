namespace MITEZA.OfficeUi
{
    /// <summary>
    /// Defines a color sort order
    /// </summary>
    public enum ColorSortingMode
    {
        /// <summary>
        /// Alphabetical orders colours by name; the other value orders them by hue, saturation,
        /// then brightness.
        /// </summary>
        Alphabetical,
        HueSaturationBrightness,
    }
}
