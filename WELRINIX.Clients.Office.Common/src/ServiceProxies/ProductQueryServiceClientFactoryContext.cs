using Microsoft.Practices.Unity;
using WELRINIX.Clients.Office.Common.Models.Metadata;
using WELRINIX.Clients.Office.Common.Remote;

namespace WELRINIX.Clients.Office.Common.ServiceProxies
{
    /// <summary>
    /// The product query endpoints and the message limits of their bindings, read from the
    /// settings. Marshalled by reference, so factories in the host process read the same values.
    /// </summary>
    public class ProductQueryServiceClientFactoryContext : RemoteObject
    {
        [Dependency]
        public MetadataManager MetadataManager { get; set; }

        public string DataUri
        {
            get { return this.MetadataManager.GetObject<string>(MetadataType.Settings, CommonConstants.SettingsDataUriName); }
        }

        public string DataUri2
        {
            get { return this.MetadataManager.GetObject<string>(MetadataType.Settings, CommonConstants.SettingsDataUriNameV2); }
        }

        public long MaxReceivedMessageSizeBuffered
        {
            get { return this.MetadataManager.GetObject<long>(MetadataType.Settings, CommonConstants.WcfMaxReceivedMessageSizeBuffered); }
        }

        public long MaxReceivedMessageSizeStreamed
        {
            get { return this.MetadataManager.GetObject<long>(MetadataType.Settings, CommonConstants.WcfMaxReceivedMessageSizeStreamed); }
        }

        public long MaxBufferPoolSize
        {
            get { return this.MetadataManager.GetObject<long>(MetadataType.Settings, CommonConstants.WcfMaxBufferPoolSize); }
        }
    }
}
