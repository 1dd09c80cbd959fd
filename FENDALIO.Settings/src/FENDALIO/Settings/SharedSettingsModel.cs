/*
 * Carries the choices for a shared-settings export: three application flags and five category
 * flags, which ExportSettingsBuilderHelper reads.
 */
namespace FENDALIO.Settings
{
    /// <summary>
    /// Model used for shared setting options
    /// </summary>
    public class SharedSettingsModel
    {
        public string Name { get; set; }
        /// <summary>
        /// Application flags only narrow the per-application categories; linking and color palette
        /// always export all their items.
        /// </summary>
        public bool Excel { get; set; }
        public bool PowerPoint { get; set; }
        public bool Word { get; set; }
        public bool QuickKeyAssignments { get; set; }
        public bool ToolConfiguration { get; set; }
        public bool LinkingSettings { get; set; }
        public bool FavoriteTools { get; set; }
        public bool CorporateColorSettings { get; set; }

    }
}
