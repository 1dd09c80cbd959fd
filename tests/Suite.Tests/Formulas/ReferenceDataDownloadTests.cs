using System;
using System.IO;
using System.Reflection;
using System.Runtime.Serialization;
using System.Xml;
using FENDALIO.Settings;
using FENDALIO.Utilities.Helper;
using LanbeLio.Client;
using LanbeLio.Client.Permissions;
using Microsoft.Practices.Unity;
using Microsoft.Practices.Unity.InterceptionExtension;
using Servers;
using WELRINIX.Clients.Office.Common;
using WELRINIX.Clients.Office.Common.Security;
using WELRINIX.Clients.Office.Common.Storage.Folder;
using Xunit;

namespace Suite.Tests.Formulas
{
    // The download at login: the user's entitlements come from the reference-data server (its https
    // stand-in) with the signed-in user's token and are kept in the local metadata store.
    [Collection("RefDataManager")]
    public class ReferenceDataDownloadTests
    {
        /// <summary>
        /// These private fields are found by name. If a field is renamed, GetField returns null and
        /// the test fails with a NullReferenceException.
        /// </summary>
        private static readonly FieldInfo Instance = typeof(CoreSettings).GetField("_instance", BindingFlags.NonPublic | BindingFlags.Static);
        private static readonly FieldInfo InstanceSecurity = typeof(CoreSettings).GetField("_securityProvider", BindingFlags.NonPublic | BindingFlags.Instance);
        private static readonly FieldInfo AppDataDir = typeof(RegistryOfficeSettings).GetField("_appDataDir", BindingFlags.NonPublic | BindingFlags.Static);

        /// <summary>Runs the download with a signed-in (or not) user's settings and the XML root at the stand-in; puts the settings back.</summary>
        internal static void WithSettings(ServerHost servers, string melmefenToken, Action<string> download)
        {
            // Every static the helper replaces is read first, so the finally block can put each
            // one back.
            object previous = Instance.GetValue(null);
            SecurityProvider previousProvider = CoreSettings._melmefenSecurityProvider;
            object previousDir = AppDataDir.GetValue(null);
            string previousRoot = RegistryOfficeSettings.Default.XMLRoot;
            using (var container = new UnityContainer())
            {
                container.AddNewExtension<Interception>();
                // A storage name unique to each call, so a token stored by one test never reaches
                // another.
                container.RegisterStorage("SuiteTests" + Guid.NewGuid().ToString("N"), false, false);
                var security = container.Resolve<SecurityProvider>();
                // A null token leaves nothing stored, which stands for a user who is not signed
                // in.
                if (melmefenToken != null)
                {
                    security.SecuritySessionFolder.SetStoreItemValue(CommonConstants.SecurityMelmefenAccessTokenName, melmefenToken);
                }

                // The settings are built without a constructor. The security provider is set both
                // on the instance field and on the static field, and the download reads it from
                // there.
                var settings = (CoreSettings)FormatterServices.GetUninitializedObject(typeof(CoreSettings));
                InstanceSecurity.SetValue(settings, security);
                Instance.SetValue(null, settings);
                CoreSettings._melmefenSecurityProvider = security;
                string metadata = Path.Combine(Path.GetTempPath(), "formulas-tests-" + Guid.NewGuid().ToString("N"));
                RegistryOfficeSettings.SetAppDataDir(metadata);
                // The XML root is host and port only, and it points at the server host started by
                // the test.
                RegistryOfficeSettings.Default.XMLRoot = "127.0.0.1:" + servers.Port;
                try
                {
                    // The folder is read after SetAppDataDir, so it lies under the temp folder
                    // made above.
                    download(RegistryOfficeSettings.Default.FormulaBuilderMetadata);
                }
                finally
                {
                    RegistryOfficeSettings.Default.XMLRoot = previousRoot;
                    RegistryOfficeSettings.SetAppDataDir((string)previousDir);
                    CoreSettings._melmefenSecurityProvider = previousProvider;
                    Instance.SetValue(null, previous);
                    // Deleted recursively, after the statics are restored and even when an
                    // assertion fails.
                    Directory.Delete(metadata, true);
                }
            }
        }

        [Fact]
        public void TheSignedInUsersPermissionsAreDownloadedAndKept()
        {
            // Next's upper bound is exclusive, so the port falls in 40001..59999.
            using (var servers = new ServerHost(new Random().Next(40001, 60000), true).Start())
            {
                WithSettings(servers, servers.SignIn.Issue("analyst"), metadata =>
                {
                    // Force skips any cached copy. Result blocks until the download ends.
                    var permissions = (XmlDocument)new FunctionalityPermissionRefData().GetRefDataAsync(RefDataManager.DataRefreshMode.Force).Result;

                    Assert.Equal("analyst", permissions.DocumentElement.GetAttribute("user"));
                    // The kept file must hold exactly the XML that was returned.
                    Assert.Equal(permissions.OuterXml, File.ReadAllText(Path.Combine(metadata, "officeItemPermissions.xml")));
                    Assert.False(OfficeItemPermissionManager.Default.AuthorizationFailureDetected);
                });
            }
        }

        [Fact]
        public void ARefusedTokenIsMarkedAsAnAuthorizationFailure()
        {
            using (var servers = new ServerHost(new Random().Next(40001, 60000), true).Start())
            {
                WithSettings(servers, "not-issued", metadata =>
                {
                    var download = new FunctionalityPermissionRefData().GetRefDataAsync(RefDataManager.DataRefreshMode.Force);

                    // Wait wraps a failed task in an AggregateException, hence ThrowsAny rather
                    // than the server's own exception type.
                    Assert.ThrowsAny<Exception>(() => download.Wait());
                    Assert.True(OfficeItemPermissionManager.Default.AuthorizationFailureDetected);
                    Assert.False(File.Exists(Path.Combine(metadata, "officeItemPermissions.xml")));
                });
                // The failure flag lives on the process-wide Default, so it is cleared here for
                // the tests that follow.
                OfficeItemPermissionManager.Default.AuthorizationFailureDetected = false;
            }
        }
    }
}
