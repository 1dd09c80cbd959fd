/*
 * Runs the add-in's storage layer against real stores and local HTTP listeners. Each test gets a
 * unique configuration or application name, so it starts from an empty store. Disposing a
 * container and building a new one over the same name stands in for a process restart. This shows
 * which items persist, that no value is stored as plain text, and that session items do not
 * outlive the provider. The network tests start an HttpListener on a random port. They wait on its
 * request handler to check what the add-in sent: the bearer token reaches only the services' host,
 * and the SOAP settings proxy completes its event-based call.
 */
using System;
using System.Collections.Generic;
using System.IO;
using System.Net;
using System.Text;
using System.Threading.Tasks;
using Microsoft.Practices.EnterpriseLibrary.Common.Configuration;
using Microsoft.Practices.Unity;
using Microsoft.Practices.Unity.InterceptionExtension;
using WELRINIX.Clients.Office.Common;
using WELRINIX.Clients.Office.Common.Legacy;
using WELRINIX.Clients.Office.Common.Legacy.Models;
using WELRINIX.Clients.Office.Common.Security;
using WELRINIX.Clients.Office.Common.Storage;
using WELRINIX.Clients.Office.Common.Storage.Folder;
using WELRINIX.Clients.Office.Common.Utilities;
using Xunit;

namespace Suite.Tests.Welrinix
{
    public class StorageTests
    {
        /// <summary>
        /// Interception is added before RegisterStorage. The secure flag is passed straight
        /// through, so one store can be opened both with its storage behaviours and as the raw
        /// provider.
        /// </summary>
        private static IUnityContainer CreateContainer(string configurationName, bool secure = true)
        {
            var container = new UnityContainer();
            container.AddNewExtension<Interception>();
            container.RegisterStorage(configurationName, secure, false);
            return container;
        }

        [Fact]
        public void SettingIsStoredEncryptedAndReadBackAfterRestart()
        {
            var configurationName = "SuiteTests" + Guid.NewGuid().ToString("N");
            // The container is disposed before the store is reopened, so the later reads see what
            // this one wrote.
            using (var container = CreateContainer(configurationName))
            {
                container.Resolve<StorageFolder>(@"settings\office").SetStoreItemValue("ProxyAddress", "proxy.example.test");
            }

            // The streams the store keeps, read without the compression and encryption behaviours, hold no plain value.
            using (var container = CreateContainer(configurationName, secure: false))
            {
                // The "local" named provider exposes the store's raw item streams.
                var raw = container.Resolve<IStorageProvider>("local");
                var items = raw.GetFolderItems(@"settings\office");
                Assert.NotEmpty(items);
                foreach (var item in items)
                {
                    // GetFolderItems yields paths, so the file name is rejoined to the folder path
                    // to form the item path that GetReadStream takes.
                    using (var stream = raw.GetReadStream(Path.Combine(@"settings\office", Path.GetFileName(item))))
                    using (var bytes = new MemoryStream())
                    {
                        stream.Stream.CopyTo(bytes);
                        // A plain UTF-8 copy of the value would show up here; a compressed or
                        // encrypted stream does not contain it.
                        Assert.DoesNotContain("proxy.example.test", Encoding.UTF8.GetString(bytes.ToArray()));
                    }
                }
            }

            using (var container = CreateContainer(configurationName))
            {
                // Reopened with secure true, the stored bytes decode back to the original string.
                Assert.Equal("proxy.example.test", container.Resolve<StorageFolder>(@"settings\office").GetStoreItemValue<string>("ProxyAddress"));
            }
        }

        [Fact]
        public void AListSettingIsReadBackAsAList()
        {
            var configurationName = "SuiteTests" + Guid.NewGuid().ToString("N");
            using (var container = CreateContainer(configurationName))
            {
                var folder = container.Resolve<StorageFolder>(@"settings\office");
                folder.SetStoreItemValue("RecentFolders", new[] { "Reports", "Budgets" });

                // The array round-trips with its element order kept.
                Assert.Equal(new[] { "Reports", "Budgets" }, folder.GetStoreItemValue<string[]>("RecentFolders"));
            }
        }

        [Fact]
        public void SessionItemsDoNotOutliveTheProvider()
        {
            var configurationName = "SuiteTests" + Guid.NewGuid().ToString("N");
            using (var container = CreateContainer(configurationName))
            {
                container.Resolve<StorageFolder>(@"security\session").SetStoreItemValue("accessToken", "abc");
                Assert.Equal("abc", container.Resolve<StorageFolder>(@"security\session").GetStoreItemValue<string>("accessToken"));
            }

            using (var container = CreateContainer(configurationName))
            {
                // A fresh container over the same configuration returns null for the token, so
                // session items live only as long as the provider that holds them.
                Assert.Null(container.Resolve<StorageFolder>(@"security\session").GetStoreItemValue<string>("accessToken"));
            }
        }

        [Fact]
        public void APageDownloadCarriesTheAccessTokenOnlyToTheServicesHost()
        {
            using (var resources = new HttpListener())
            {
                // Random.Next excludes its upper bound, so the port lies in 40001 to 59999. Both
                // prefixes are registered, so the listener answers either host name.
                int port = new Random().Next(40001, 60000);
                resources.Prefixes.Add($"http://127.0.0.1:{port}/");
                resources.Prefixes.Add($"http://localhost:{port}/");
                resources.Start();
                var application = "SuiteTests" + Guid.NewGuid().ToString("N");
                using (var container = new UnityContainer())
                {
                    var manager = MetadataTests.CreateManager(container, new Dictionary<string, object>
                    {
                        { "environmentUri", $"http://127.0.0.1:{port}/" },
                        { "LogLevel", "Information" },
                        { "MaxLogFileSize", 1024 },
                        { "MaxLogFileCount", 5 },
                    });
                    container.RegisterStorage(application, false, false);
                    // EnterpriseLibraryContainer.Current is process-wide and is set before
                    // ConfigureEntLib runs against it.
                    EnterpriseLibraryContainer.Current = new UnityServiceLocator(container);
                    container.ConfigureEntLib(application, manager);
                    var securityProvider = container.Resolve<SecurityProvider>();
                    // Putting the token in the session folder makes the security provider appear
                    // signed in.
                    securityProvider.SecuritySessionFolder.SetStoreItemValue(CommonConstants.SecurityAccessTokenName, "token-1");
                    var page = new StorageFolderProviderWebviewAdapter(container.Resolve<IStorageFolderProvider>(), null, securityProvider, manager);

                    // a resource of another host, then one of the services' host
                    var authorizations = new List<string>();
                    foreach (var host in new[] { "localhost", "127.0.0.1" })
                    {
                        // GetContextAsync is started before the download, so the request has a
                        // pending accept. Waiting on it records each header in host order, and an
                        // absent Authorization header is recorded as null.
                        var answered = resources.GetContextAsync().ContinueWith(t =>
                        {
                            authorizations.Add(t.Result.Request.Headers["Authorization"]);
                            t.Result.Response.Close();
                        });
                        page.DownloadResource($"http://{host}:{port}/resources/strings.json", "strings", "{}", @"downloads\resources");
                        answered.Wait();
                    }

                    Assert.Equal(new[] { null, "Bearer token-1" }, authorizations);
                }
                // Runs after the container is disposed and removes the log folder named after the
                // application under the root log path.
                Directory.Delete(Path.Combine(EntLibUtilities.GetRootLogPath(), application), true);
            }
        }

        [Fact]
        public void TheSettingsWebServiceFetchesTheUpgradedSettingsAsynchronously()
        {
            using (var settingsService = new HttpListener())
            {
                int port = new Random().Next(40001, 60000);
                settingsService.Prefixes.Add($"http://127.0.0.1:{port}/");
                settingsService.Start();
                // Answers the single request with an envelope holding an empty result, and returns
                // the request body so the test can check which SOAP operation was called.
                Task<string> called = settingsService.GetContextAsync().ContinueWith(t =>
                {
                    using (var reader = new StreamReader(t.Result.Request.InputStream))
                    {
                        var body = reader.ReadToEnd();
                        var reply = Encoding.UTF8.GetBytes("<soap:Envelope xmlns:soap=\"http://schemas.xmlsoap.org/soap/envelope/\"><soap:Body>" +
                            "<GetUpgradedSettingsForUserForMIResponse xmlns=\"https://www.settings-service.example/DotNet/Excel/SettingsWebService\">" +
                            "<GetUpgradedSettingsForUserForMIResult /></GetUpgradedSettingsForUserForMIResponse></soap:Body></soap:Envelope>");
                        t.Result.Response.ContentType = "text/xml; charset=utf-8";
                        t.Result.Response.OutputStream.Write(reply, 0, reply.Length);
                        t.Result.Response.Close();
                        return body;
                    }
                });
                // the proxy is reached late-bound: the tests do not reference its SOAP base's assembly
                dynamic service = Activator.CreateInstance(typeof(PresCenterSettings).Assembly.GetType("WELRINIX.Clients.Office.Common.Legacy.SettingsWebService"),
                    $"http://127.0.0.1:{port}/Excel/10.0.0.0/SettingsWebServiceForMI.asmx");
                // The TaskCompletionSource turns the completed event into a task that can be
                // waited on with a timeout.
                var completed = new TaskCompletionSource<GetUpgradedSettingsForUserCompletedEventArgs>();
                service.GetUpgradedSettingsForUserCompleted += new GetUpgradedSettingsForUserCompletedEventHandler((sender, e) => completed.SetResult(e));

                service.GetUpgradedSettingsForUserAsync(0, 1, new PresCenterSettings(), "#000000", "#FFFFFF", new SerializableDictionary<SettingId, object>());

                // The ten-second limit stops the test from hanging when no completion event
                // arrives.
                Assert.True(completed.Task.Wait(TimeSpan.FromSeconds(10)));
                Assert.Null(completed.Task.Result.Error);
                // Even the empty result element yields a non-null Result.
                Assert.NotNull(completed.Task.Result.Result);
                // Reading called.Result blocks until the listener's handler has returned the
                // request body.
                Assert.Contains("GetUpgradedSettingsForUserForMI", called.Result);
            }
        }
    }
}
