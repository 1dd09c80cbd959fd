using System;
using System.Collections.Generic;
using System.IO;
using Microsoft.Practices.EnterpriseLibrary.Common.Configuration;
using Microsoft.Practices.ServiceLocation;
using Microsoft.Practices.Unity;
using Servers;
using WELRINIX.Clients.Office.Common;
using WELRINIX.Clients.Office.Common.FeatureFlags;
using WELRINIX.Clients.Office.Common.Security;
using WELRINIX.Clients.Office.Common.Storage.Folder;
using WELRINIX.Clients.Office.Common.Utilities;
using Xunit;

namespace Suite.Tests.ProductQuery
{
    // The add-ins' feature flags as their default flag service reads them (the MELMEFEN Pro one the settings enable):
    // once signed in, the flags of the add-ins' project come from the feature flag service (its stand-in); a flag it
    // does not serve, or any flag before the sign-in, keeps the caller's default.
    public class FeatureFlagServiceTests
    {
        /// <summary>The add-in's part, in an application domain of its own (the common module and the flag cache are process-wide).</summary>
        public class AddIn : MarshalByRefObject
        {
            public string[] ReadFlags(bool afterASignOut)
            {
                string application = "SuiteTests" + Guid.NewGuid().ToString("N");
                using (var servers = new ServerHost(new Random().Next(40001, 60000)).Start())
                using (var container = new UnityContainer())
                {
                    var metadata = Suite.Tests.Welrinix.MetadataTests.CreateManager(container, new Dictionary<string, object>
                    {
                        { "FFlagServiceDataUri", servers.Address(FlagService.FlagsPath).ToString() },
                        { "SettingsMELMEFENProFeatureFlagProjectId", "YOUR_FEATURE_FLAG_PROJECT_ID" },
                        { "MelmefenProFFlagServiceEnabled", true },
                        { "MELMEFENProFeatureFlagBypassCacheItems", string.Empty },
                        { "DataSendReceiveTimeoutInterval", 20000 },
                        { "LogLevel", "Information" },
                        { "MaxLogFileSize", 1024 },
                        { "MaxLogFileCount", 5 },
                    });
                    container.RegisterStorage(application, false, false);
                    EnterpriseLibraryContainer.Current = new UnityServiceLocator(container);
                    ServiceLocator.SetLocatorProvider(() => EnterpriseLibraryContainer.Current);
                    container.ConfigureEntLib(application, metadata);
                    // the module an add-in starts: the flag client takes the security provider from its container
                    new CommonModule(container);
                    if (afterASignOut)
                    {
                        // an earlier session's flag service, disposed as at a sign-out
                        new FeatureFlagServiceMELMEFENPro(metadata).Dispose();
                    }
                    var service = new FeatureFlagServiceMELMEFENPro(metadata);
                    service.Initialize(null, container.Resolve<StorageFolder>(@"security\loginSession"));
                    try
                    {
                        string signedOut = service.GetFeatureFlag("fflag_mios_enable_context_menu", false).ToString();
                        container.Resolve<SecurityProvider>().SecuritySessionFolder.SetStoreItemValue(CommonConstants.SecurityAccessTokenName, servers.SignIn.Issue("analyst"));
                        return new[] { signedOut, service.GetFeatureFlag("fflag_mios_enable_context_menu", false).ToString(), service.GetFeatureFlag("fflag_not_served", "fallback") };
                    }
                    finally
                    {
                        Directory.Delete(Path.Combine(EntLibUtilities.GetRootLogPath(), application), true);
                    }
                }
            }
        }

        private static string[] Run(bool afterASignOut = false)
        {
            var domain = AppDomain.CreateDomain("FeatureFlags", null, AppDomain.CurrentDomain.SetupInformation);
            try
            {
                return ((AddIn)domain.CreateInstanceAndUnwrap(typeof(AddIn).Assembly.FullName, typeof(AddIn).FullName)).ReadFlags(afterASignOut);
            }
            finally
            {
                AppDomain.Unload(domain);
            }
        }

        [Fact]
        public void OnceSignedInTheProjectsFlagsComeFromTheFlagService()
        {
            var flags = Run();

            // before the sign-in: the caller's default
            Assert.Equal("False", flags[0]);
            Assert.Equal("True", flags[1]);
            Assert.Equal("fallback", flags[2]);
        }

        [Fact]
        public void AFlagServiceMadeAfterAnotherWasDisposedStillServesTheFlags()
        {
            var flags = Run(true);

            Assert.Equal("True", flags[1]);
        }
    }
}
