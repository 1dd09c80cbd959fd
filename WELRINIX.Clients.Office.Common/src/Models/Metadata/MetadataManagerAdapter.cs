namespace WELRINIX.Clients.Office.Common.Models.Metadata
{
    using System;
    using Microsoft.Practices.EnterpriseLibrary.Logging;
    using WELRINIX.Clients.Office.Common.Async;
    using WELRINIX.Clients.Office.Common.Views;
    using WELRINIX.Services.Common.Client.Json;

    using Logger = Microsoft.Practices.EnterpriseLibrary.Logging.Logger;

    /// <summary>
    /// <see cref="MetadataManager"/> adapter for exposure to Javascript.
    /// </summary>
    [System.Runtime.InteropServices.ClassInterface(System.Runtime.InteropServices.ClassInterfaceType.None)]
    [System.Runtime.InteropServices.ComDefaultInterface(typeof(IMetadataManagerAdapter))]
    [System.Runtime.InteropServices.ComVisible(true)]
    [System.Runtime.InteropServices.Guid("DEABEDC9-F8AC-46A8-ABA2-ED83A909B470")]
    public class MetadataManagerAdapter : IMetadataManagerAdapter
    {
        /// <summary>
        /// The metadata manager
        /// </summary>
        private readonly MetadataManager metadataManager;

        /// <summary>
        /// The browser
        /// </summary>
        private readonly IBrowser browser;

        /// <summary>
        /// Initializes a new instance of the <see cref="MetadataManagerAdapter"/> class.
        /// </summary>
        /// <param name="metadataManager">The metadata manager.</param>
        /// <param name="browser">The browser.</param>
        public MetadataManagerAdapter(MetadataManager metadataManager, IBrowser browser)
        {
            this.metadataManager = metadataManager;
            this.browser = browser;
        }

        /// <summary>
        /// Updates the metadata with the specified type and key.
        /// </summary>
        /// <param name="type">The type.</param>
        /// <param name="key">The key.</param>
        /// <param name="callbackId">The callback identifier.</param>
        /// <param name="doneMethod">The done callback.</param>
        /// <param name="errorMethod">The error callback.</param>
        public void UpdateAsync(string type, string key, string callbackId, string doneMethod, string errorMethod)
        {
            Logger.Writer.WriteInfoMessage("Invoking MetadataManagerAdapter::UpdateAsync('{0}', '{1}')", type, key);
            // The delegate always returns null, so the page's done callback gets no result. Parse
            // and update errors go to the error callback.
            this.browser.InvokeAsync(
                callbackId,
                doneMethod,
                errorMethod, 
                () =>
                    {
                        try
                        {
                            // The type is matched without regard to case. An unknown name throws
                            // and is reported through the error callback.
                            var metadataType = (MetadataType)Enum.Parse(typeof(MetadataType), type, true);
                            this.metadataManager.Update(metadataType, key);
                            return null;
                        }
                        finally
                        {
                            Logger.Writer.WriteInfoMessage("Invoked MetadataManagerAdapter::UpdateAsync('{0}', '{1}')", type, key);
                        }
                    });
        }

        /// <summary>
        /// Gets the object.
        /// </summary>
        /// <param name="type">The type.</param>
        /// <param name="key">The key.</param>
        /// <returns>The metadata result.</returns>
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
                // The exception is reported here and then rethrown to the script caller.
                ex.HandleException();
                throw;
            }
        }
    }
}
