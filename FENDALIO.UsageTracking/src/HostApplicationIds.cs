namespace FENDALIO.UsageTracking
{
    /// <summary>
    /// Mapping of HostApplication IDs that flow into the upload schedule database
    /// </summary>
    public static class HostApplicationIds
    {
        /// <summary>
        /// This id comes from an Excel plugin
        /// </summary>
        public static readonly string Excel = "Excel";


        /// <summary>
        /// This id comes from an Word plugin
        /// </summary>
        public static readonly string Word = "Word";


        /// <summary>
        /// This id comes from an PowerPoint plugin
        /// </summary>
        public static readonly string PowerPoint = "PowerPoint";
    }
}
