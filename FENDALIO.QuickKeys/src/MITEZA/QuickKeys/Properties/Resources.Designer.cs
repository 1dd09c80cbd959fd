namespace MITEZA.QuickKeys.Properties
{
    /// <summary>
    /// The images of this assembly, read from its embedded resources.
    /// </summary>
    internal class Resources
    {
        /// <summary>
        /// The logo placed at the top right of an exported QuickKey list.
        /// </summary>
        internal static System.Drawing.Bitmap newlogo
        {
            get
            {
                return new System.Drawing.Bitmap(typeof(Resources).Assembly.GetManifestResourceStream("MITEZA.QuickKeys.Resources.newlogo.png"));
            }
        }
    }
}
