using System;
using System.Collections.Generic;
using System.IO;
using System.Net;
using System.Runtime.Remoting.Messaging;
using System.Runtime.Remoting.Proxies;
using System.Text;
using System.Threading.Tasks;
using Microsoft.Practices.EnterpriseLibrary.Common.Configuration;
using Microsoft.Practices.ServiceLocation;
using Microsoft.Practices.Unity;
using WELRINIX.Clients.Office.Common;
using WELRINIX.Clients.Office.Common.FeatureFlags;
using WELRINIX.Clients.Office.Common.Models;
using WELRINIX.Clients.Office.Common.Storage.Folder;
using WELRINIX.Clients.Office.Common.Utilities;
using Xunit;

namespace Suite.Tests.Welrinix
{
    [Collection("EnterpriseLibrary")]
    public class FeatureFlagTests
    {
        /// <summary>The add-in's model as the flag service reads it: the machine id and client version.</summary>
        private class OfficeModelDouble : RealProxy
        {
            public OfficeModelDouble() : base(typeof(IOfficeModel)) { }

            public override IMessage Invoke(IMessage msg)
            {
                var call = (IMethodCallMessage)msg;
                object value = call.MethodName == "get_MachineId" ? "machine-7" : call.MethodName == "get_ClientVersion" ? "1.2.3.4" : null;
                // No out arguments, so the argument array is null with a count of 0.
                return new ReturnMessage(value, null, 0, call.LogicalCallContext, call);
            }
        }

        [Fact]
        public void FlagsComeFromTheFlagServiceForTheMachineAndOthersKeepTheirDefault()
        {
            using (var flagService = new HttpListener())
            {
                // Kept apart from the error-report test's ports, 20000 to 39999, so the two
                // listeners never ask for the same port.
                int port = new Random().Next(40001, 60000);
                flagService.Prefixes.Add($"http://127.0.0.1:{port}/");
                flagService.Start();
                Task<string> contextPosted = flagService.GetContextAsync().ContinueWith(t =>
                {
                    string body;
                    using (var reader = new StreamReader(t.Result.Request.InputStream))
                    {
                        body = reader.ReadToEnd();
                    }
                    // The answer serves a single flag; every other flag falls back to the caller's
                    // default.
                    var answer = Encoding.UTF8.GetBytes("{\"fflag_mios_use_invoke3_feature\": true}");
                    t.Result.Response.ContentType = "application/json";
                    t.Result.Response.OutputStream.Write(answer, 0, answer.Length);
                    t.Result.Response.Close();
                    return body;
                });
                // The service's address comes from this process-wide variable, which points it at
                // the listener above.
                Environment.SetEnvironmentVariable("LAUNCHDARKLY_SERVICE_URI", $"http://127.0.0.1:{port}/");

                var application = "SuiteTests" + Guid.NewGuid().ToString("N");
                using (var container = new UnityContainer())
                {
                    var manager = MetadataTests.CreateManager(container, new Dictionary<string, object>
                    {
                        { "LogLevel", "Information" },
                        { "MaxLogFileSize", 1024 },
                        { "MaxLogFileCount", 5 },
                        { "LaunchDarklyEnabled", true },
                        { "LaunchDarklyMobileId", "mobile-key" },
                    });
                    container.RegisterStorage(application, true, false);
                    EnterpriseLibraryContainer.Current = new UnityServiceLocator(container);
                    ServiceLocator.SetLocatorProvider(() => EnterpriseLibraryContainer.Current);
                    container.ConfigureEntLib(application, manager);
                    var service = new FeatureFlagService(manager);

                    // The proxy stands in for the add-in's model; the login-session folder comes
                    // from the same storage registration the add-in uses.
                    service.Initialize((IOfficeModel)new OfficeModelDouble().GetTransparentProxy(), container.Resolve<StorageFolder>(@"security\loginSession"));

                    // Initialisation runs in the background, so the wait is bounded to 20 seconds.
                    Assert.True(service.FeatureFlagServiceInit.Wait(TimeSpan.FromSeconds(20)));
                    Assert.True(service.FeatureFlagServiceInit.Result);
                    // The request body carries the machine id the double returns.
                    Assert.Contains("\"machineId\":\"machine-7\"", contextPosted.Result);
                    Assert.True(service.GetFeatureFlag("fflag_mios_use_invoke3_feature", false));
                    // A flag the service did not serve returns the default passed in, whatever its
                    // type.
                    Assert.Equal("fallback", service.GetFeatureFlag("fflag_not_served", "fallback"));
                }
                // The log folder is named after this run's application, so deleting it removes
                // only this test's logs.
                Directory.Delete(Path.Combine(EntLibUtilities.GetRootLogPath(), application), true);
            }
        }
    }
}
