/*
 * Wraps a LaunchDarkly client for one machine and keeps its evaluation context in step with the
 * signed-in user. Initialize builds a context from the stored userProfile item, or an anonymous
 * one if there is none, and starts the client. On success it subscribes to the login-session
 * folder, so later changes to userProfile re-identify the client; Dispose removes that
 * subscription. GetFeatureFlag returns defaults until the client exists and reports itself
 * initialized.
 */
namespace WELRINIX.Clients.Office.Common.FeatureFlags
{
    using LaunchDarkly.Sdk;
    using LaunchDarkly.Sdk.Client;
    using Microsoft.Practices.EnterpriseLibrary.Logging;
    using WELRINIX.Clients.Office.Common.Legacy;
    using WELRINIX.Clients.Office.Common.Models;
    using WELRINIX.Clients.Office.Common.Models.Metadata;
    using WELRINIX.Clients.Office.Common.Storage.Folder;
    using System;
    using System.Threading.Tasks;

    public class LaunchDarklyService
    {
        private string launchDarklyMobileId;
        private LdClient ldClient;
        private bool isInitialized;
        private string machineId;
        private string clientVersion;
        private StorageFolder loginSessionFolder;

        public LaunchDarklyService(MetadataManager metadataManager)
        {
            launchDarklyMobileId = metadataManager.GetObject<string>(MetadataType.Private, "LaunchDarklyMobileId");
        }

        /// <summary>
        /// isInitialized is set before the client starts, so a second call returns false at once,
        /// even while the first is still pending. If InitAsync faults, task.Result rethrows and the
        /// returned task faults.
        /// </summary>
        public Task<bool> Initialize(IOfficeModel model, StorageFolder loginSessionFolder)
        {
            if (isInitialized)
            {
                return Task.FromResult(false);
            }
            isInitialized = true;

            // Construct an initial user
            machineId = model.MachineId;
            clientVersion = model.ClientVersion;

            var profile = StorageFolderUtilities.GetStoreItemValue(loginSessionFolder, "userProfile", (UserProfile)null);
            // Both contexts use the machine ID as their key. The user and anonymous contexts share
            // that key and differ in the anonymous flag and their attributes.
            Context user = profile != null ? BuildUserContext(profile, machineId, clientVersion) : BuildAnonymousContext(machineId, clientVersion);

            // Construct a client
            return LdClient.InitAsync(launchDarklyMobileId, user).ContinueWith(task =>
            {
                ldClient = task.Result;
                if (ldClient != null)
                {
                    var message = (profile == null) ? "FFlag: LD Flag Service initialized w/o user" : string.Format("FFlag: LD Flag Service initialized with user id {0}", profile.KeyOnlineUser);
                    Logger.Writer.WriteInfoMessage(message);
                    this.loginSessionFolder = loginSessionFolder;
                    // The subscription is made only after ldClient is set, so the handlers below
                    // can rely on it being present.
                    loginSessionFolder.ItemChanged += LoginSessionItemChanged;
                    return true;
                }
                Logger.Writer.WriteInfoMessage("FFlag: LD Flag Service could not be initialized");
                return false;
            });
        }

        protected Context BuildAnonymousContext(string machineId, string clientVersion)
        {
            return Context.Builder(machineId)
                          .Anonymous(true)
                          .Set("machineId", machineId)
                          // Add ClientVersion is a custom attribute
                          .Set("clientVersion", clientVersion)
                          .Build();
        }

        protected Context BuildUserContext(UserProfile profile, string machineId, string version)
        {
            return Context.Builder(machineId)
                          .Set("email", profile.Email)
                          .Set("keyOnlineUser", profile.KeyOnlineUser)
                          // Add Country as a custom attribute
                          .Set("country", profile.Country)
                          .Set("machineId", machineId)
                          // Add ClientVersion is a custom attribute
                          .Set("clientVersion", version)
                          .Build();
        }

        private void LoginSessionItemChanged(object sender, StorageFolderItemChangedEventArgs args)
        {
            // Only the userProfile item matters here. A profile that reads back as null switches
            // the client to the anonymous context.
            if (Equals(args.Item, "userProfile"))
            {
                var folder = sender as StorageFolder;
                var profile = StorageFolderUtilities.GetStoreItemValue(folder, "userProfile", (UserProfile)null);
                if (profile == null)
                {
                    SetAnonymousContext();
                }
                else
                {
                    SetUserIdentity(profile);
                }
            }
        }

        public void SetUserIdentity(UserProfile profile)
        {
            Logger.Writer.WriteInfoMessage(string.Format("FFlag: identifying user as {0}", profile.KeyOnlineUser));
            Context user = BuildUserContext(profile, machineId, clientVersion);
            // IdentifyAsync is not awaited, so the context switch finishes in the background.
            ldClient.IdentifyAsync(user);
        }

        public void SetAnonymousContext()
        {
            Logger.Writer.WriteInfoMessage("FFlag: setting LD context to anonymous user");
            Context user = BuildAnonymousContext(machineId, clientVersion);
            ldClient.IdentifyAsync(user);
        }

        /// <summary>
        /// Dispatches on T: bool, int, float and string map to the matching variation call, and any
        /// other type returns defaultValue without asking the client. Example: GetFeatureFlag("k",
        /// 5) calls IntVariation("k", 5).
        /// </summary>
        public T GetFeatureFlag<T>(string flagKey, T defaultValue)
        {
            if (ldClient == null || !ldClient.Initialized)
            {
                Logger.Writer.WriteInfoMessage(string.Format("FFlag: GetFeatureFlag: {0}: LD Client is null or not initialized: {1}", flagKey, ldClient?.Initialized));
                return defaultValue;
            }
            if (typeof(T).Equals(typeof(bool)))
            {
                return (T)(object)(ldClient.BoolVariation(flagKey, (bool)(object)defaultValue));
            }
            else if (typeof(T).Equals(typeof(int)))
            {
                return (T)(object)(ldClient.IntVariation(flagKey, (int)(object)defaultValue));
            }
            else if (typeof(T).Equals(typeof(float)))
            {
                return (T)(object)(ldClient.FloatVariation(flagKey, (float)(object)defaultValue));
            }
            else if (typeof(T).Equals(typeof(string)))
            {
                return (T)(object)(ldClient.StringVariation(flagKey, (string)(object)defaultValue));
            }

            return defaultValue;
        }

        /// <summary>
        /// Removes the ItemChanged handler, so the folder no longer calls into a disposed client.
        /// </summary>
        public void Dispose()
        {
            ldClient?.Dispose();
            if (loginSessionFolder != null)
            {
                loginSessionFolder.ItemChanged -= LoginSessionItemChanged;
            }
        }
    }
}
