using System.Collections.Generic;

namespace FENDALIO.Settings
{
    /// <summary>
    /// Quick Key Binding Settings Category
    /// </summary>
    public class QuickKeyBindingSettings : OfficeSettingsBase
    {
        /// <summary>
        /// List of office applications
        /// </summary>
        private List<string> _officeApplications;

        /// <summary>
        /// QuickKeyBindingSettings Constructor
        /// </summary>
        /// <param name="officeApps"></param>
        public QuickKeyBindingSettings(List<string> officeApps)
        {
            _officeApplications = officeApps;
        }

        /// <summary>
        /// Key information for the QuickKeyBindingSettings category
        /// </summary>
        public override string Key => "QuickKeyBindingSettings";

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
                return QuickKeyBindingItems.ExcelItems;
            }
        }

        /// <summary>
        /// List of PowerPoint Item names
        /// </summary>
        public override List<string> PowerPointItemNames
        {
            get
            {
                return QuickKeyBindingItems.PowerPointItems;
            }
        }

        /// <summary>
        /// List of Word Item names
        /// </summary>
        public override List<string> WordItemNames
        {
            get
            {
                return QuickKeyBindingItems.WordItems;
            }
        }
    }
}
