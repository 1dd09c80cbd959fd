using Microsoft.Practices.Unity;
using WELRINIX.Clients.Office.Common.Legacy;
using WELRINIX.Clients.Office.Common.Remote;
using WELRINIX.Clients.Office.Common.Storage.Folder;
using WELRINIX.Clients.Office.Common.Utilities;
using System;
using Newtonsoft.Json.Linq;
using WELRINIX.Clients.Office.Common.Models.Legacy;

namespace WELRINIX.Clients.Office.Common.Models.Legacy
{
    
    /// <summary>
    /// The lanbeLio settings provider.
    /// </summary>
    public class LanbeLioSettingsProvider : RemoteObject
    {
        /// <summary>
        /// The synchronization lock.
        /// </summary>
        private static object syncLock = new object();

        /// <summary>
        /// The lanbeLio settings
        /// </summary>
        private LanbeLioSettingsResponse settings;    

        /// <summary>
        /// Initializes a new instance of the <see cref="LanbeLioSettingsProvider"/> class.
        /// </summary>
        public LanbeLioSettingsProvider()
            : base(true)
        {
        }

        /// <summary>
        /// The settings.
        /// </summary>
        [Dependency("legacy\\settings")]
        public StorageFolder LegacySettingsFolder { get; set; }

        /// <summary>
        /// Gets or sets the legacy request manager.
        /// </summary>
        [Dependency]
        public OfficeLegacyRequestManager LegacyRequestManager { get; set; }

        
        /// <summary>
        /// Gets or sets the office model provider.
        /// </summary>
        /// <value>The office model provider.</value>
        [Dependency]
        public ReferenceCountingProvider<OfficeModel> OfficeModelProvider { get; set; }
        
        #region Public Methods
        /// <summary>
        /// Authenticates to LanbeLio with the specified username and password.
        /// </summary>
        /// <param name="username">The username.</param>
        /// <param name="password">The password.</param>
        /// <returns>
        /// The authentication result.
        /// </returns>
        public bool Authenticate(string username, string password)
        {
            return this.LegacyRequestManager.Authenticate(username, password);
        }

        /// <summary>
        /// Gets the settings.
        /// </summary>
        /// <param name="username">The username.</param>
        /// <param name="password">The password.</param>
        /// <returns>
        /// The LanbeLio settings.
        /// </returns>
        public LanbeLioSettingsResponse GetSettings(string username, string password)
        {
            try
            {
                return this.EnsureSettings(username, password);
            }
            catch (Exception ex)
            {
                ex.SuppressAssert();
                throw;
            }
        }

        #endregion

        #region Private Methods
        /// <summary>
        /// Ensures the settings are loaded.
        /// </summary>
        /// <param name="username">The username.</param>
        /// <param name="password">The password.</param>
        /// <returns>
        /// The settings.
        /// </returns>
        private LanbeLioSettingsResponse EnsureSettings(string username, string password)
        {
            // Double-checked loading: the check outside the lock avoids locking once settings
            // exist, and the second check stops a duplicate download. syncLock is static, so the
            // lock is shared by all instances.
            if (this.settings == null)
            {
                lock (syncLock)
                {
                    if (this.settings == null)
                    {
                        try
                        {
                            this.settings = this.LegacyRequestManager.DownloadSettings(username, password);
                            // Every successful download is saved so a later failure can fall back
                            // to it.
                            this.LegacySettingsFolder.SetStoreItemValue("lastSettings", JObject.FromObject(this.settings));
                        }
                        catch (Exception)
                        {
                            // When the download fails, the last saved settings are returned but
                            // not cached in the field, so the next call tries the download again.
                            // With nothing saved, the original exception is rethrown.
                            var lastSettings = this.LegacySettingsFolder.GetStoreItemValue<LanbeLioSettingsResponse>("lastSettings", null);
                            if (lastSettings == null)
                            {
                                throw;
                            }
                            return lastSettings;
                        }
                        
                    }
                }
            }

            return this.settings;
        }
        #endregion
    }
}
