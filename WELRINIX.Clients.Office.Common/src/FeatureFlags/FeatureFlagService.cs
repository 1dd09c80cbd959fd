/*
 * Handles feature-flag lookups, gated by the private LaunchDarklyEnabled metadata setting. When
 * the setting is off, no LaunchDarklyService is created, FeatureFlagServiceInit is already
 * resolved to false, and every lookup returns its default. When it is on, FeatureFlagServiceInit
 * stays pending until Initialize's result arrives.
 */
namespace WELRINIX.Clients.Office.Common.FeatureFlags
{
    using Microsoft.Practices.EnterpriseLibrary.Logging;
    using WELRINIX.Clients.Office.Common.Async;
    using WELRINIX.Clients.Office.Common.Legacy;
    using WELRINIX.Clients.Office.Common.Models;
    using WELRINIX.Clients.Office.Common.Models.Metadata;
    using WELRINIX.Clients.Office.Common.Net;
    using WELRINIX.Clients.Office.Common.Storage.Folder;
    using System.Threading.Tasks;


    public class FeatureFlagService : IFeatureFlagService
    {

        #region Fields and Properties

        private Deferred<bool> featureFlagServiceInitDeferred;
        public Task<bool> FeatureFlagServiceInit { get; }
        private LaunchDarklyService _ldService;
        public bool LaunchDarklyEnabled { get; }

        #endregion

        #region Constructor

        public FeatureFlagService(MetadataManager metadataManager)
        {
            LaunchDarklyEnabled = metadataManager.GetObject<bool>(MetadataType.Private, "LaunchDarklyEnabled");
            var cts = new System.Threading.CancellationTokenSource();

            featureFlagServiceInitDeferred = new Deferred<bool>(cts.Token);

            if (this.LaunchDarklyEnabled)
            {
                _ldService = new LaunchDarklyService(metadataManager);
            }
            else
                featureFlagServiceInitDeferred.Resolve(false);

            this.FeatureFlagServiceInit = featureFlagServiceInitDeferred.Promise;
        }

        #endregion

        /// <summary>
        /// With the feature off this only logs. A second Initialize gets false from
        /// LaunchDarklyService, but the Deferred is already settled, so the first result stands.
        /// </summary>
        public void Initialize(IOfficeModel model, StorageFolder loginSessionFolder)
        {
            Logger.Writer.WriteInfoMessage("Initializing Launch Darkly Feature Flag service.");
            _ldService?.Initialize(model, loginSessionFolder).ContinueWith(t =>
            {
                featureFlagServiceInitDeferred.Resolve(t.Result);
            });
        }

        /// <summary>
        /// Each lookup is logged with its key and value. Example: GetFeatureFlag("x", true) with
        /// the feature off logs the default and returns true.
        /// </summary>
        public T GetFeatureFlag<T>(string flagKey, T defaultValue)
        {
            if (_ldService == null)
            {
                Logger.Writer.WriteInfoMessage(string.Format("FFlag: GetFeatureFlag: {0} = DEFAULT VALUE {1}", flagKey, defaultValue));
                return defaultValue;
            }
            T toReturn = _ldService.GetFeatureFlag(flagKey, defaultValue);
            Logger.Writer.WriteInfoMessage(string.Format("FFlag: GetFeatureFlag: {0} = {1}", flagKey, toReturn));
            return toReturn;
        }

        public void Dispose()
        {
            _ldService?.Dispose();
        }
    }
}
