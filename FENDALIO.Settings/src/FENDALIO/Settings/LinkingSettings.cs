using System.Collections.Generic;

namespace FENDALIO.Settings
{
    /// <summary>
    /// Linking Settings Category
    /// </summary>
    public class LinkingSettings : OfficeSettingsBase
    {
        /// <summary>
        /// ItemName 
        /// </summary>
        private List<string> itemName = LinkingItems.Items;

        /// <summary>
        /// Key information for the LinkingSettings category
        /// </summary>
        public override string Key => "LinkingSettings";

        /// <summary>
        /// ItemNames
        /// </summary>
        public override List<string> ItemNames
        {
            get
            {
                return itemName;
            }
        }
    }
}
