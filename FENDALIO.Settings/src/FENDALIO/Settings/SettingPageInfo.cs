using FENDALIO.Utilities.Data;
using System;

namespace FENDALIO.Settings
{
    /// <summary>
    /// Information about a setting page
    /// </summary>
    [Serializable]
    public class SettingPageInfo 
    {
        /// <summary>
        /// SettingPageId
        /// </summary>
        [Column("settingPageId")]
        public OfficeSettingPageId SettingPageId { get; set; }

        /// <summary>
        /// Gets or sets the name.
        /// </summary>
        /// <value>
        /// The name.
        /// </value>
        [Column("settingPageName")]
        public string Name { get; set; }

        /// <summary>
        /// Gets or sets the save audit type id.
        /// </summary>
        /// <value>
        /// The save audit type id.
        /// </value>
        [Column("saveAuditTypeId")]
        public int SaveAuditTypeId { get; set; }

        /// <summary>
        /// Gets or sets the publish audit type id.
        /// </summary>
        /// <value>
        /// The publish audit type id.
        /// </value>
        [Column("publishAuditTypeId")]
        public int PublishAuditTypeId { get; set; }

        /// <summary>
        /// Gets or sets the id of the setting key that matches the macro to call to reset.
        /// </summary>
        /// <value>
        /// The reset default setting id.
        /// </value>
        [Column("resetDefaultSettingId")]
        public SettingId ResetDefaultSettingId { get; set; }

        /// <summary>
        /// Gets or sets the platform page active flag.
        /// </summary>
        /// <value>
        /// The platform page active flag.
        /// </value>
        [Column("platformPageActiveFlag")]
        public int PlatformPageActiveFlag { get; set; }

        /// <summary>
        /// Gets or sets the page id.
        /// </summary>
        /// <value>
        /// The page id.
        /// </value>
        [Column("pageId")]
        public int PageId { get; set; }
    }
}
