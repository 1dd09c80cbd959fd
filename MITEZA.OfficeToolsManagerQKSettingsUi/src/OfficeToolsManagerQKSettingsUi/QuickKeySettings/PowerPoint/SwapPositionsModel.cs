/*
 * Carries a quick key's name, description, key mask and category as plain auto-properties, so
 * setting them raises no change notification from this class.
 */
using MITEZA.OfficeUi;

namespace MITEZA.OfficeToolsManagerQKSettingsUi.QuickKeySettings.PowerPoint
{
    public class SwapPositionsModel: BaseViewModel
    {
        public string Name
        {
            get; set;
        }

        public string Description
        {
            get; set;
        }

        public string KeyMask
        {
            get; set;
        }

        public string Category
        {
            get; set;
        }
    }
}
