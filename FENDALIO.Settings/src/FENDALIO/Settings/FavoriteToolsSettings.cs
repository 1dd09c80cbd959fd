using System.Collections.Generic;

namespace FENDALIO.Settings
{

    /// <summary>
    /// Favorite Tools Settings Category
    /// </summary>
    public class FavoriteToolsSettings : OfficeSettingsBase
    {

        /// <summary>
        /// List of office applications
        /// </summary>
        private List<string> _officeApplications;

        /// <summary>
        /// Constructor for FavoriteToolsSettings
        /// </summary>
        /// <param name="officeApps">List of strings that describe the Office Application in used e.g. Excel, Word</param>
        public FavoriteToolsSettings(List<string> officeApps)
        {
            _officeApplications = officeApps;
        }

        /// <summary>
        /// Key information for the FavoriteToolsSettings category
        /// </summary>
        public override string Key => "FavoriteToolsSettings";

        /// <summary>
        /// List of office applications
        /// </summary>
        public override List<string> OfficeApplications
        {
            get
            {
                return _officeApplications;
            }
        }

        /// <summary>
        /// List of Excel Item names
        /// </summary>
        public override List<string> ExcelItemNames
        {
            get
            {
                return FavoriteToolsItems.ExcelItems;
            }
        }

        /// <summary>
        /// List of PowerPoint Item names
        /// </summary>
        public override List<string> PowerPointItemNames
        {
            get
            {
                return FavoriteToolsItems.PowerPointItems;
            }
        }

        /// <summary>
        /// List of Word Item names
        /// </summary>
        public override List<string> WordItemNames
        {
            get
            {
                return FavoriteToolsItems.WordItems;
            }
        }
    }
}
