using System.Collections.Generic;

namespace FENDALIO.Settings
{
    /// <summary>
    /// Tool configuration Settings Category
    /// </summary>
    public class ToolConfigurationSettings : OfficeSettingsBase
    {
        /// <summary>
        /// List of office applications
        /// </summary>
        private List<string> _officeApplications;

        /// <summary>
        /// Constructor for ToolConfigurationSettings
        /// </summary>
        /// <param name="officeApps">List of strings that describe the Office Application in used e.g. Excel, Word</param>
        public ToolConfigurationSettings(List<string> officeApps)
        {
            _officeApplications = officeApps;
        }

        /// <summary>
        /// Key information for the ToolConfigurationSettings category
        /// </summary>
        public override string Key => "ToolConfigurationSettings";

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
                return ToolConfigurationItems.ExcelItems;
            }
        }

        /// <summary>
        /// List of PowerPoint Item names
        /// </summary>
        public override List<string> PowerPointItemNames
        {
            get
            {
                return ToolConfigurationItems.PowerPointItems;
            }
        }

        /// <summary>
        /// List of Word Item names
        /// </summary>
        public override List<string> WordItemNames
        {
            get
            {
                return ToolConfigurationItems.WordItems;
            }
        }
    }
}
