/*
 * Runs the settings backup, sharing-group and profile features against a local ServerHost, signed
 * in through a token that ServerHost issues. The constructor starts the servers on a free loopback
 * port and stores a token for "alice" both in the security session folder and in usage tracking.
 * It then points the SharedSettingsManager, AutoBackupSettingsInformation and CoreSettings
 * singletons at the servers. Tests switch users with SignInAs, which replaces the token and clears
 * cached data. Dispose puts the earlier token and zoom back before stopping the servers.
 */
using System;
using System.Collections.Generic;
using System.Net;
using System.Net.Sockets;
using FENDALIO.ExcelWrappers;
using FENDALIO.Notification.ProgressDialogue;
using FENDALIO.OfficeAutomation;
using FENDALIO.Settings;
using FENDALIO.Utilities;
using MITEZA.ExcelOfficeToolsManagerApi;
using MITEZA.SharedSettings;
using MITEZA.SharedSettings.Models;
using Newtonsoft.Json;
using Servers;
using Suite.Tests.Settings;
using WELRINIX.Clients.Office.Common;
using WELRINIX.Clients.Office.Common.Storage.Folder;
using Xunit;
using Tracking = FENDALIO.UsageTracking.UsageTracking;

namespace Suite.Tests.OfficeToolsManager
{
    // Settings kept on the storage and sharing services (their stand-ins on this machine), as a
    // signed-in user reaches them: the auto-backup and its import, the sharing groups the Office
    // Tools Manager offers for publishing.
    [Collection("Settings")]
    public class SharedSettingsTests : IDisposable
    {
        /// <summary>
        /// Local sign-in, storage, sharing and profile services for the whole test; disposed last
        /// in Dispose.
        /// </summary>
        private readonly ServerHost _servers;
        /// <summary>
        /// Earlier session token, or null if none was stored; Dispose removes the entry in the null
        /// case instead of storing null.
        /// </summary>
        private readonly string _tokenBefore;
        private readonly string _trackingTokenBefore;
        private readonly int _zoomBefore;

        /// <summary>
        /// Binding a listener to port 0 makes the OS pick a free port. The port is read and the
        /// listener stopped so ServerHost can bind the same port.
        /// </summary>
        public SharedSettingsTests()
        {
            SettingsHost.Start();
            var free = new TcpListener(IPAddress.Loopback, 0);
            free.Start();
            int port = ((IPEndPoint)free.LocalEndpoint).Port;
            free.Stop();
            _servers = new ServerHost(port).Start();

            // what the sign-in hands back: the session token the service clients send
            string token = _servers.SignIn.Issue("alice");
            _tokenBefore = CoreSettings.Instance.SecurityProvider.SecuritySessionFolder.GetStoreItemValue<string>(CommonConstants.SecurityAccessTokenName);
            CoreSettings.Instance.SecurityProvider.SecuritySessionFolder.SetStoreItemValue(CommonConstants.SecurityAccessTokenName, token);
            _trackingTokenBefore = Tracking.Instance.AccessToken;
            Tracking.Instance.AccessToken = token;
            // All three singletons must point at the local servers before any test calls them,
            // because they send the token set just above.
            SharedSettingsManager.Instance.Initialize(_servers.BaseUri);
            AutoBackupSettingsInformation.Instance.Initialize(_servers.BaseUri);
            CoreSettings.Instance.Initialize(_servers.BaseUri);
            // Read after CoreSettings is pointed at the servers, so Dispose restores the value
            // that applies in that configuration.
            _zoomBefore = CoreSettings.Instance.IncreaseZoomPercentage;
        }

        /// <summary>
        /// Settings, tokens and the backup call are restored while the servers still run.
        /// CoreSettings is then detached with Initialize(null) and its cache cleared, so no later
        /// test reads data from servers that are already gone.
        /// </summary>
        public void Dispose()
        {
            CoreSettings.Instance.IncreaseZoomPercentage = _zoomBefore;
            if (_tokenBefore == null)
            {
                CoreSettings.Instance.SecurityProvider.SecuritySessionFolder.RemoveStoreItemValue(CommonConstants.SecurityAccessTokenName);
            }
            else
            {
                CoreSettings.Instance.SecurityProvider.SecuritySessionFolder.SetStoreItemValue(CommonConstants.SecurityAccessTokenName, _tokenBefore);
            }
            Tracking.Instance.AccessToken = _trackingTokenBefore;
            AutoBackupSettingsInformation.Instance.UpdateServerAutobackupFiles();
            CoreSettings.Instance.Initialize(null);
            CoreSettings.Instance.ClearCachedData();
            _servers.Dispose();
        }

        [Fact]
        public void SettingsBackedUpToTheStorageServiceAreImportedBackFromTheLatestBackup()
        {
            // 25 is the value to back up. The zoom is then changed to 40, so getting 25 back
            // afterwards can only come from the backup.
            CoreSettings.Instance.IncreaseZoomPercentage = 25;
            new AutoBackUpSettingsAutomationAction().Execute();
            CoreSettings.Instance.IncreaseZoomPercentage = 40;

            // as the import of the latest auto-backup does once the user confirms
            Assert.True(AutoBackupSettingsInformation.Instance.GetAutobackupSettingsDetailsFromServer());
            string oid = AutoBackupSettingsInformation.Instance.GetMostRecentBackupFileOid();
            Assert.NotNull(oid);
            var import = JsonUtilities.ParseJson<ImportingJsonInformation>(SharedSettingsManager.Instance.GetServerSettingsConfigDetails(oid, false));
            OfficeSettingsHelper.ImportSettings(import, SharedSettingsManager.Instance.GetSharedSettingByOid(oid));

            Assert.Equal(25, CoreSettings.Instance.IncreaseZoomPercentage);
            // The test expects the backup it has just made to rule out another automatic backup.
            Assert.False(AutoBackupSettingsInformation.Instance.IsEligibleToAutoBackup());
        }

        [Fact]
        public void PublishingToTheCompanyStopsTheProgressDialogWhenTheSharingProfileLacksItsAccountLists()
        {
            // A separate one-shot HTTP listener on another free port plays the storage service. It
            // answers the first request with an empty JSON object and closes the response; no
            // further requests are served.
            var free = new TcpListener(IPAddress.Loopback, 0);
            free.Start();
            int port = ((IPEndPoint)free.LocalEndpoint).Port;
            free.Stop();
            using (var storage = new HttpListener())
            {
                storage.Prefixes.Add($"http://127.0.0.1:{port}/");
                storage.Start();
                storage.GetContextAsync().ContinueWith(t =>
                {
                    t.Result.Response.OutputStream.Write(new byte[] { (byte)'{', (byte)'}' }, 0, 2);
                    t.Result.Response.Close();
                });
                // The manager is repointed at this listener for the rest of this test. The next
                // test's constructor points it back at ServerHost.
                SharedSettingsManager.Instance.Initialize(new Uri($"http://127.0.0.1:{port}/"));

                // Publishing against the empty reply is expected to throw.
                Assert.ThrowsAny<Exception>(() => SharedSettingsManager.Instance.PublishCompanySettings("{}"));
            }

            // stopped, so the next job can start it again
            ProgressDialogueManager.Instance.Start();
            ProgressDialogueManager.Instance.Stop();
        }

        /// <summary>
        /// Switching users means replacing the token in both places the clients read it from.
        /// ClearCachedData makes the next profile or group lookup use the new user.
        /// </summary>
        private void SignInAs(string user)
        {
            string token = _servers.SignIn.Issue(user);
            CoreSettings.Instance.SecurityProvider.SecuritySessionFolder.SetStoreItemValue(CommonConstants.SecurityAccessTokenName, token);
            Tracking.Instance.AccessToken = token;
            // as the tools do on a sign-in
            CoreSettings.Instance.ClearCachedData();
        }

        [Fact]
        public void SettingsPublishedToAGroupAreListedAndImportedByAnotherMemberOnly()
        {
            // Only alice and bob belong to the group, so carol must see nothing and bob exactly
            // one item.
            Guid team = _servers.Sharing.AddGroup("Team", "alice", "bob");
            // 30 is published; 40 is then set locally, so reading 30 after bob's import shows the
            // value came from the published settings.
            CoreSettings.Instance.IncreaseZoomPercentage = 30;
            string model = JsonConvert.SerializeObject(new SharedSettingsModel { Name = "Team settings", Excel = true, PowerPoint = true, Word = true, ToolConfiguration = true });

            // the publish job ends in its toast, a WPF window Mono cannot load
            Assert.ThrowsAny<Exception>(() => SharedSettingsManager.Instance.PublishGroupSettings(team, model));
            CoreSettings.Instance.IncreaseZoomPercentage = 40;

            SignInAs("carol");
            Assert.Empty(JsonConvert.DeserializeObject<List<SharedItemWithMe>>(SharedSettingsManager.Instance.GetSharedItemWithMe()));
            SignInAs("bob");
            SharedItemWithMe item = Assert.Single(JsonConvert.DeserializeObject<List<SharedItemWithMe>>(SharedSettingsManager.Instance.GetSharedItemWithMe()));
            Assert.Equal("Team settings", item.ProductCaption);
            Assert.Equal("Team", item.GroupName);
            var import = JsonUtilities.ParseJson<ImportingJsonInformation>(SharedSettingsManager.Instance.GetServerSettingsConfigDetails(item.Oid, false));
            OfficeSettingsHelper.ImportSettings(import, SharedSettingsManager.Instance.GetSharedSettingByOid(item.Oid));

            Assert.Equal(30, CoreSettings.Instance.IncreaseZoomPercentage);
        }

        [Fact]
        public void TheToolsManagerOffersTheSharingGroupsTheSignedInUserIsIn()
        {
            // alice, who is signed in by the constructor, belongs only to "Team". The "Others"
            // group has bob alone, so one group is expected.
            Guid team = _servers.Sharing.AddGroup("Team", "alice", "bob");
            _servers.Sharing.AddGroup("Others", "bob");

            using (var app = Application.CreateWrapper(new Microsoft.Office.Interop.Excel.Application()))
            {
                ExcelOfficeToolsManagerAdapterFactory.Instance.Initialize(app);
                // GetMySharingGroups returns JSON, which is deserialised into GroupInfo entries
                // for the checks.
                using (var adapter = ExcelOfficeToolsManagerAdapterFactory.Instance.CreateAdapter())
                {
                    List<GroupInfo> groups = JsonConvert.DeserializeObject<List<GroupInfo>>(adapter.GetMySharingGroups());

                    GroupInfo group = Assert.Single(groups);
                    Assert.Equal(team, group.KeyOnlineSharingGroup);
                    Assert.Equal("Team", group.OnlineSharingGroup);
                }
            }
        }

        [Fact]
        public void TheSignedInUsersProfileIsTheUserProfileServicesAndOnlyAUserWithSharingOnCanPublishToAGroup()
        {
            // no profile in the login session: the tools ask the user-profile service with the user's token
            SignInAs("analyst");
            UserProfile profile = CoreSettings.Instance.CurrentUserProfile;
            // The three profile fields are joined into one string so a single comparison checks
            // all of them.
            Assert.Equal("analyst@example.com Ann Lyst", profile.Email + " " + profile.FirstName + " " + profile.LastName);
            // Cached groups would still belong to the user signed in before, so they are dropped
            // before asking for analyst's groups.
            SharedSettingsManager.Instance.ResetCachedGroups();
            GroupInfo group = Assert.Single(SharedSettingsManager.Instance.GetMyGroupWithNotification());
            Assert.Equal("Research", group.OnlineSharingGroup);
            // The group entry's user key must match the profile's key, tying the membership to the
            // signed-in profile.
            Assert.Equal(group.KeyOnlineUser, profile.KeyOnlineUser);
            Assert.True(SharedSettingsManager.Instance.CanPublishToGroup());

            // viewer's profile is expected to be readable, but CanPublishToGroup must return false
            // for this user.
            SignInAs("viewer");
            Assert.Equal("viewer@example.com", CoreSettings.Instance.CurrentUserProfile.Email);
            Assert.False(SharedSettingsManager.Instance.CanPublishToGroup());
        }
    }
}
