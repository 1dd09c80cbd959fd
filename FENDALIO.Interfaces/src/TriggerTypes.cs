/*
 * String labels recording how a command was started, such as a quick key, a ribbon button or a
 * context menu.
 */
namespace FENDALIO.Interfaces
{
    public static class TriggerTypes
    {
        public static readonly string Unknown = "Unknown";
        public static readonly string QuickKey = "QuickKey";
        public static readonly string RibbonButton = "RibbonButton";
        /// <summary>
        /// The stored string differs from the member name here, and likewise for LinkedItemManager,
        /// which holds LinkedItemsManager.
        /// </summary>
        public static readonly string RightClickMenuItem = "RightClickMenu";
        public static readonly string WindowsForm = "WindowsForm";
        public static readonly string LinkedItemManager = "LinkedItemsManager";
    }
}
