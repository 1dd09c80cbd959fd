namespace MITEZA.OfficeToolsManagerQKSettingsUi
{
    /// <summary>
    /// Immutable description of one colour-cycle style: a caption to show, a preview text, and the
    /// name of the settings property the style reads and writes.
    /// </summary>
    class AutoColorStyleDescriptor
    {
        public AutoColorStyleDescriptor(string caption, string preview, string settingsPropertyName)
        {
            Caption = caption;
            Preview = preview;
            SettingsPropertyName = settingsPropertyName;
        }

        /// <summary>
        /// Gets the caption.
        /// </summary>
        /// <value>The caption.</value>
        public string Caption { get; private set; }
 
        /// <summary>
        /// Gets the preview.
        /// </summary>
        /// <value>The preview.</value>
        public string Preview { get; private set; }
        /// <summary>
        /// Gets the name of the settings property.
        /// </summary>
        /// <value>The name of the settings property.</value>
        public string SettingsPropertyName { get; private set; }
    }
}
