using System.Collections.Generic;

namespace FENDALIO.Settings
{
    /// <summary>
    /// Color Palette Settings Category
    /// </summary>
    public class ColorPaletteSettings : OfficeSettingsBase
    {
        /// <summary>
        /// ItemName 
        /// </summary>
        private List<string> itemName = ColorPaletteItems.Items;

        /// <summary>
        /// Key information for the ColorPaletteSettings category
        /// </summary>
        public override string Key => "ColorPaletteSettings";

        /// <summary>
        /// Itemnames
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
