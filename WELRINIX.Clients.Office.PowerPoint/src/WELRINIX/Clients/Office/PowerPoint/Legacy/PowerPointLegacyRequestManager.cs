/*
 * Gives PowerPoint its own legacy request manager type. It adds no behaviour and passes the
 * container, metadata manager and settings manager straight to OfficeLegacyRequestManager.
 */
using Microsoft.Practices.Unity;

namespace WELRINIX.Clients.Office.PowerPoint.Legacy
{
    public class PowerPointLegacyRequestManager : WELRINIX.Clients.Office.Common.Legacy.OfficeLegacyRequestManager
    {
        public PowerPointLegacyRequestManager(Microsoft.Practices.Unity.IUnityContainer container, WELRINIX.Clients.Office.Common.Models.Metadata.MetadataManager metadataManager, WELRINIX.Clients.Office.Common.Legacy.LanbeLioSettingsManager settingsManager)
            : base(container, metadataManager, settingsManager)
        {
        }
    }
}
