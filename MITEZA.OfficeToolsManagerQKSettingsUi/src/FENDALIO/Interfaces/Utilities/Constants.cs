namespace FENDALIO.Interfaces.Utilities
{
    /// <summary>
    /// Names of quick key setting styles, as stored in the Property of a cycle step.
    /// </summary>
    public static class Constants
    {
        public enum QuickKeySettingStyles
        {
            HorizontalResizeAndDistributeNoPadding,
            VerticalResizeAndDistributeNoPadding
        }
    }
}
