/*
 * PowerPoint settings class whose shared Default instance is given to the dictionary behavior of
 * the settings metadata provider.
 */
using WELRINIX.Clients.Office.Common;

namespace WELRINIX.Clients.Office.PowerPoint
{
    public class PowerPointSettings : SettingsBase
    {
        public static PowerPointSettings Default = new PowerPointSettings();

        public PowerPointSettings() : base()
        {
        }
    }
}
