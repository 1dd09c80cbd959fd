/*
 * Adds no behavior to OfficeLegacyRequestManager: the constructor passes the container, metadata
 * manager and settings manager straight through to the base.
 */
using System.Web;
using Microsoft.Practices.Unity;
using WELRINIX.Clients.Office.Common.Legacy;
using WELRINIX.Clients.Office.Common.Models.Metadata;
using WELRINIX.Clients.Office.Common.Models.Legacy;

namespace WELRINIX.Clients.Office.Word.Legacy {
	public class WordLegacyRequestManager : OfficeLegacyRequestManager {
		public WordLegacyRequestManager(IUnityContainer container, MetadataManager metadataManager, LanbeLioSettingsManager settingsManager) : base(container, metadataManager, settingsManager) { }
	} // class
} // namespace
