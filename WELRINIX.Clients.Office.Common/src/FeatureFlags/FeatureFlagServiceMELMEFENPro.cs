/*
 * Reads MELMEFEN Pro feature flags through a FeatureFlagServiceProvider and falls back to
 * caller-supplied defaults whenever the provider is gone or not yet initialized. The constructor
 * reads an enabled setting and builds the provider and a cancellation source. Initialize hands the
 * login session folder to the provider, and a deferred is resolved with the provider's
 * initialization result. GetFeatureFlag logs every lookup, including default fallbacks. Dispose
 * releases the provider, after which every lookup returns its default.
 */
using System;
using System.Threading;
using Microsoft.Practices.EnterpriseLibrary.ExceptionHandling;
using WELRINIX.Clients.Office.Common.Async;
using WELRINIX.Clients.Office.Common.Models;
using WELRINIX.Clients.Office.Common.Models.Metadata;
using WELRINIX.Clients.Office.Common.Storage;
using WELRINIX.Clients.Office.Common.Storage.Folder;
using LaunchDarkly.Sdk;
using WELRINIX.Clients.Office.Common;
using Microsoft.Practices.EnterpriseLibrary.Logging;

namespace WELRINIX.Clients.Office.Common.FeatureFlags
{
  public class FeatureFlagServiceMELMEFENPro : IFeatureFlagService
  {
    private CancellationTokenSource cancellationTokenSource;

    private Deferred<bool> featureFlagServiceProviderInitDeferred;

    private StorageFolder loginSessionFolder;

    public bool FeatureFlagServiceEnabled { get; }

    public FeatureFlagServiceProvider FeatureFlagServiceProvider { get; private set; }

    public FeatureFlagServiceMELMEFENPro(MetadataManager metadataManager)
    {
      this.FeatureFlagServiceEnabled = metadataManager.GetObject<bool>(MetadataType.Setting, "MelmefenProFFlagServiceEnabled");
      // The provider is built here whatever the enabled setting says, so the null check in
      // Initialize and GetFeatureFlag only matters after Dispose.
      this.FeatureFlagServiceProvider = new FeatureFlagServiceProvider(metadataManager);
      this.cancellationTokenSource = new CancellationTokenSource();
    }

    public void Initialize(IOfficeModel model, StorageFolder loginSessionFolder)
    {

      Logger.Writer.WriteInfoMessage("Initializing MELMEFEN Pro Feature Flag service.");
      var cancellationToken = this.cancellationTokenSource.Token;

      this.loginSessionFolder = loginSessionFolder;

      this.featureFlagServiceProviderInitDeferred = new Deferred<bool>(cancellationToken);

      if (this.FeatureFlagServiceProvider != null) {
        // The provider's Initialize sets IsInitialized before returning a completed task, so flags
        // can be read as soon as this call returns, without waiting on the deferred.
        this.FeatureFlagServiceProvider.Initialize(model, loginSessionFolder).ContinueWith(
          (t) =>
          {
            this.featureFlagServiceProviderInitDeferred.Resolve(t.Result);
          });
      }
    }

    public T GetFeatureFlag<T>(string flagKey, T defaultValue)
    {
      // This covers lookups made before Initialize and after Dispose, which nulls the provider.
      if (FeatureFlagServiceProvider == null || !FeatureFlagServiceProvider.IsInitialized)
      {
        Logger.Writer.WriteInfoMessage($"FFlag: GetFeatureFlag: {flagKey} = DEFAULT VALUE {defaultValue}");
        return defaultValue;
      }

      var result = FeatureFlagServiceProvider.GetFeatureFlag(flagKey, defaultValue);

      // The value is passed through SanitizeFlagValue so that non-string and null results can be
      // logged; a null result is logged as "null".
      Logger.Writer.WriteInfoMessage("FFlag: GetFeatureFlag: " + flagKey + " = " + SanitizeFlagValue(result));

      return result;
    }

    /// <summary>
    /// Turns the value into text with every brace doubled, so a JSON object value {"a":1} is logged
    /// as {{"a":1}}.
    /// </summary>
    private string SanitizeFlagValue<T>(T flagValue)
    {
      /* sanitize this value, since "flagValue" isn't always a string */
      string s = flagValue?.ToString() ?? "null";

      /* this is needed because the linq tries to find a {holder} linked to the value, which can be null in certain cases (1:14PM 9/19/2022) */
      s = s.Replace("{", "{{");
      s = s.Replace("}", "}}");
      /* done */

      return s;
    }

    public void Dispose()
    {
      if (this.FeatureFlagServiceProvider != null)
      {
        this.FeatureFlagServiceProvider.Dispose();
        // Setting the provider to null makes later GetFeatureFlag calls take the default path, and
        // it makes a second Dispose skip this block.
        this.FeatureFlagServiceProvider = null;
      }

      if (this.cancellationTokenSource != null)
      {
        this.cancellationTokenSource.Dispose();
        this.cancellationTokenSource = null;
      }
      return;
    }
  }
}
