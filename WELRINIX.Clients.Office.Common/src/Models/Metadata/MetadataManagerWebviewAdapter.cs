namespace WELRINIX.Clients.Office.Common.Models.Metadata
{
    using System;
    using Microsoft.Practices.EnterpriseLibrary.Logging;
    using WELRINIX.Services.Common.Client.Json;

    using Logger = Microsoft.Practices.EnterpriseLibrary.Logging.Logger;

    /// <summary>
    /// <see cref="MetadataManager"/> adapter for exposure to webview.
    /// </summary>
    [System.Runtime.InteropServices.ClassInterface(System.Runtime.InteropServices.ClassInterfaceType.None)]
    [System.Runtime.InteropServices.ComSourceInterfaces(typeof(IMetadataManagerWebviewAdapter))]
    [System.Runtime.InteropServices.ComVisible(true)]
    public class MetadataManagerWebviewAdapter : IMetadataManagerWebviewAdapter
    {
        /// <summary>
        /// The metadata manager
        /// </summary>
        private readonly MetadataManager metadataManager;

        /// <summary>
        /// Initializes a new instance of the <see cref="MetadataManagerWebviewAdapter" /> class.
        /// </summary>
        /// <param name="metadataManager">The metadata manager.</param>
        public MetadataManagerWebviewAdapter(MetadataManager metadataManager)
        {
            this.metadataManager = metadataManager;
        }

        /// <summary>
        /// Updates the specified type.
        /// </summary>
        /// <param name="type">The metadata type.</param>
        /// <param name="key">The metadata key.</param>
        public void Update(string type, string key)
        {
            // Logs before and after the call. The finally block makes sure the closing entry is
            // written even when parsing or the update throws.
            Logger.Writer.WriteInfoMessage("Invoking MetadataManagerWebviewAdapter::UpdateAsync('{0}', '{1}')", type, key);
            try
            {
                // The type name is matched without regard to case. An unknown name makes
                // Enum.Parse throw, so the update never reaches the manager.
                var metadataType = (MetadataType)Enum.Parse(typeof(MetadataType), type, true);
                this.metadataManager.Update(metadataType, key);
            }
            finally
            {
                Logger.Writer.WriteInfoMessage("Invoked MetadataManagerWebviewAdapter::UpdateAsync('{0}', '{1}')", type, key);
            }
        }

        /// <summary>
        /// Gets the object.
        /// </summary>
        /// <param name="type">The metadata type.</param>
        /// <param name="key">The metadata key.</param>
        /// <returns>
        /// The metadata result.
        /// </returns>
        public string GetObject(string type, string key)
        {
            try
            {
                var metadataType = (MetadataType)Enum.Parse(typeof(MetadataType), type, true);
                // Null metadata returns null to the caller rather than a JSON "null" string.
                object metadata = this.metadataManager.GetObject<object>(metadataType, key);
                return metadata == null ? null : metadata.ToJson();
            }
            catch (Exception ex)
            {
                // The exception is reported here and then rethrown, so the caller still sees the
                // failure.
                ex.HandleException();
                throw;
            }
        }
    }
}
