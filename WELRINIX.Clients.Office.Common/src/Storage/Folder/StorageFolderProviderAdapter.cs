using System.Runtime.InteropServices;
using WELRINIX.Clients.Office.Common.Models.Metadata;
using WELRINIX.Clients.Office.Common.Security;
using WELRINIX.Clients.Office.Common.Views;

namespace WELRINIX.Clients.Office.Common.Storage.Folder
{
    /// <summary>
    /// The storage folder provider as the IE browser's script sees it: the same calls as the WebView2 adapter.
    /// </summary>
    [ComVisible(true)]
    [ClassInterface(ClassInterfaceType.None)]
    [ComDefaultInterface(typeof(IStorageFolderProviderAdapter))]
    public class StorageFolderProviderAdapter : StorageFolderProviderWebviewAdapter, IStorageFolderProviderAdapter
    {
        public StorageFolderProviderAdapter(IStorageFolderProvider storageFolderProvider, IBrowser browser, SecurityProvider securityProvider, MetadataManager metadataManager)
            : base(storageFolderProvider, browser, securityProvider, metadataManager)
        {
        }
    }
}
