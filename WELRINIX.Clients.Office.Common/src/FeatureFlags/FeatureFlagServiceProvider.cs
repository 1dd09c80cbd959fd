using System;
using System.Threading;
using System.Threading.Tasks;
using Microsoft.Practices.ServiceLocation;
using WELRINIX.Clients.Office.Common.Models;
using WELRINIX.Clients.Office.Common.Models.Metadata;
using WELRINIX.Clients.Office.Common.Storage.Folder;
using System.Linq;
using Microsoft.Practices.EnterpriseLibrary.Logging;
using Newtonsoft.Json.Linq;


namespace WELRINIX.Clients.Office.Common.FeatureFlags
{
  /// <summary>
  /// Uses MELMEFEN Pro's dedicated GenixFeatureFlag service.
  /// </summary>
  public class FeatureFlagServiceProvider
  {
    private FFlagServiceRequestManager ClientFFlagServiceRequestManager { get; set; }
    private static JObject _flags = null;
    private static ReaderWriterLock rwl = new ReaderWriterLock();

    private static JObject Flags
    {
      get { return _flags; }
      set
      {
        _flags = value;
      }
    }

    public bool IsInitialized { get; set; } = false;

    private readonly String NO_CACHE = "NO_CACHE";
    /// <summary>
    /// In milliseconds. A lock that cannot be taken in this time throws, and callers then get their
    /// default.
    /// </summary>
    private Int32 lockTimeout = 50;
    private String ProjectId { get; set; }

    private StorageFolder LoginSessionFolder { get; set; }
    private StorageFolder SecuritySessionFolder { get; set; }

    private CancellationTokenSource CancellationTokenSource { get; set; }

    private String BypassCacheItems { get; set; }

    public FeatureFlagServiceProvider(MetadataManager metadataManager)
    {
      ProjectId = metadataManager.GetObject<string>(MetadataType.Setting, "SettingsMELMEFENProFeatureFlagProjectId");
      BypassCacheItems = metadataManager.GetObject<string>(MetadataType.Setting, "MELMEFENProFeatureFlagBypassCacheItems");
      this.ClientFFlagServiceRequestManager = new FFlagServiceRequestManager(metadataManager);
      this.CancellationTokenSource = new CancellationTokenSource();
      if (rwl == null)
      {
        rwl = new ReaderWriterLock();
      }
    }

    public Task<bool> Initialize(IOfficeModel model, StorageFolder loginSessionFolder)
    {
      if (this.IsInitialized)
      {
        // A second call returns false and leaves the existing subscription as it is.
        return Task.FromResult<bool>(false);
      }

      this.LoginSessionFolder = loginSessionFolder;
      this.SecuritySessionFolder = ServiceLocator.Current.GetInstance<StorageFolder>("security\\session");
      SecuritySessionFolder.ItemChanged += SecuritySessionItemChanged;
      this.IsInitialized = true;

      return Task.FromResult<bool>(true);
    }

    private void SecuritySessionItemChanged(object sender, StorageFolderItemChangedEventArgs args)
    {
      try
      {
        // A change of access token clears the cache, so the next read fetches flags again for the
        // new sign-in.
        if (args.Item.Equals("accessToken"))
        {
          rwl.AcquireWriterLock(lockTimeout);
          try
          {
            Flags = null;
          }
          finally
          {
            rwl.ReleaseWriterLock();
          }
        }
      }
      catch
      {
        return;
      }
    }

    /// <summary>
    /// Serves values from the cache and fetches all flags under the writer lock when the cache is
    /// empty or the key is on the bypass list. Every failure, missing key or unsupported token type
    /// returns defaultValue.
    /// </summary>
    public T GetFeatureFlag<T>(string propertyName, T defaultValue)
    {
      // All reads of FFlag values can be serviced at the same time, as long as there isn't 
      // a write locked updating the values.
      try
      {
        rwl.AcquireReaderLock(lockTimeout);

        try
        {
          // "NO_CACHE" bypasses every key; otherwise the setting is a comma list of exact property
          // names, and empty entries never match.
          var bypassCache = BypassCacheItems.Equals(NO_CACHE) || BypassCacheItems.Split(',').Any(s => !string.IsNullOrEmpty(s) ? propertyName.Equals(s) : false);

          /* make the string "project id" + property name, in "key format" */
          var flagKey = ProjectId + "." + propertyName;

          JToken token = null;
          JObject feature_flags = null;
          var cancellationToken = CancellationTokenSource.Token;
          if ((Flags == null || Flags.Count == 0) || bypassCache)
          {
            try
            {
              // The upgrade can let another writer run first, so Flags may have changed before
              // this fetch.
              LockCookie lc = rwl.UpgradeToWriterLock(lockTimeout);

              try
              {
                /* NOTE: deviation from other clients, we don't return a rich object describing results, we just return the results. we also always get all project flags, so "string multipleProjectIds" meaningless to use */
                var projectIds = ProjectId.Split(',');
                feature_flags = this.ClientFFlagServiceRequestManager.ExecuteFeatureFlags(cancellationToken, projectIds);

                if (feature_flags == null || feature_flags.Count == 0)
                {
                  return defaultValue;
                }

                // Bypass results are used for this call only and never replace the cache.
                if(!bypassCache) { Flags = feature_flags; };
              }
              finally
              {
                rwl.DowngradeFromWriterLock(ref lc);
              }
            }
            catch (Exception)
            {
              return defaultValue;
            }
          }

          // The key is "ProjectId.propertyName"; for example project "p1" and flag "beta" give
          // "p1.beta". SelectToken reads the dot as a path step.
          if(!bypassCache) { token = Flags?.SelectToken(flagKey); }
          else { token = feature_flags?.SelectToken(flagKey); }

          if (token == null)
          {
            return defaultValue;
          }

          var type = token.Type;

          if (token.Type == JTokenType.Boolean)
          {
            // Each cast goes through object, so if T does not match the JSON type the cast throws
            // and the outer catch returns the default.
            return (T)((object)token.Value<bool>());
          }
          else if (token.Type == JTokenType.String)
          {
            return (T)((object)token.Value<string>());
          }
          else if (token.Type == JTokenType.Integer)
          {
            return (T)((object)token.Value<int>());
          }
          else if (token.Type == JTokenType.Float)
          {
            return (T)((object)token.Value<float>());
          }
          else if (token.Type == JTokenType.Date)
          {
            return (T)((object)token.Value<DateTime>());
          }
          else if (token.Type == JTokenType.Array)
          {
            return (T)((object)token.Value<JArray>());
          }
          else if (token.Type == JTokenType.Object)
          {
            return (T)((object)token.Value<JObject>());
          }
        }
        finally
        {
          // Ensure that the lock is released.
          rwl.ReleaseReaderLock();
        }
      }
      catch (Exception)
      {
        /* as a safety, should a unknown error occur, we will return default */
      }
      return defaultValue;
    }

    public void Dispose()
    {
      /* this class is used as a Common representation of the feature flag service whether it be Launch Darkly or the MELMEFEN Pro Genix Service, this can be called in either scenario */

      if (this.ClientFFlagServiceRequestManager != null)
      {
        this.ClientFFlagServiceRequestManager?.Dispose();
        this.ClientFFlagServiceRequestManager = null;
      }

      if (this.LoginSessionFolder != null)
      {
        this.LoginSessionFolder = null;
      }

      if (this.SecuritySessionFolder != null)
      {
        this.SecuritySessionFolder.ItemChanged -= SecuritySessionItemChanged;
        this.SecuritySessionFolder = null;
      }

      if (this.CancellationTokenSource != null)
      {
        this.CancellationTokenSource.Dispose();
        this.CancellationTokenSource = null;
      }

      // The lock is static, so this clears it for every instance; a later call on any instance
      // then fails until a new provider is constructed, and those calls return their default.
      if (rwl != null)
      {
        rwl.ReleaseLock();
        rwl = null;
      }
    }
  }
}
