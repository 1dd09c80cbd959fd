using FENDALIO.Utilities.Data;
using System;

namespace FENDALIO.Settings
{
    /// <summary>
    /// Publish date and state of settings
    /// </summary>
    [Serializable]
    public class SettingDate
    {
        /// <summary>
        /// Gets or sets the publish date.
        /// </summary>
        /// <value>
        /// The publish date.
        /// </value>
        [Column("publishDate")]
        public DateTime? PublishDate { get; set; }

        /// <summary>
        /// Gets or sets if published.
        /// </summary>
        /// <value>
        /// The published flag.
        /// </value>
        [Column("isPublished")]
        public int IsPublished { get; set; }
    }
}
