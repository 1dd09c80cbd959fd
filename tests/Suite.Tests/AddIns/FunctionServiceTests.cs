using System;
using System.Collections.Generic;
using System.Collections.Specialized;
using System.Net;
using System.Text;
using System.Threading;
using Microsoft.Practices.EnterpriseLibrary.Common.Configuration;
using Microsoft.Practices.ServiceLocation;
using Microsoft.Practices.Unity;
using Microsoft.Practices.Unity.InterceptionExtension;
using Newtonsoft.Json.Linq;
using Servers;
using WELRINIX.Clients.Office.Common;
using WELRINIX.Clients.Office.Common.Genix;
using WELRINIX.Clients.Office.Common.Security;
using WELRINIX.Clients.Office.Common.Storage.Folder;
using WELRINIX.Clients.Office.Common.Utilities;
using WELRINIX.Services.Common.Client.DataContract;
using Xunit;

namespace Suite.Tests.AddIns
{
    // Logging goes through the process-wide Enterprise Library container.
    [Collection("EnterpriseLibrary")]
    public class FunctionServiceTests
    {
        /// <summary>What the sign-in page does: asks the sign-in service for a token and keeps it in the security session folder.</summary>
        private static string SignIn(ServerHost servers, SecurityProvider security)
        {
            using (var client = new WebClient())
            {
                // This posts the username as a form to the token path and reads access_token from
                // the JSON reply.
                byte[] answer = client.UploadValues(servers.Address(SignInService.TokenPath), new NameValueCollection { { "username", "analyst" } });
                string token = (string)JObject.Parse(Encoding.UTF8.GetString(answer))["access_token"];
                // The tests below expect TokenAcquired to be raised after this store write.
                security.SecuritySessionFolder.SetStoreItemValue(CommonConstants.SecurityAccessTokenName, token);
                return token;
            }
        }

        /// <summary>The add-in's settings (the functions service address), logging and security storage, as its module registers them.</summary>
        private static OfficeGenixRequestManager CreateGenix(IUnityContainer container, ServerHost servers)
        {
            // A fresh name per call keeps the storage and logs of separate tests apart.
            string application = "SuiteTests" + Guid.NewGuid().ToString("N");
            var metadata = Suite.Tests.Welrinix.MetadataTests.CreateManager(container, new Dictionary<string, object>
            {
                { "DataUriGenix", servers.Address(FunctionsService.GenixPath).ToString() },
                { "DataSendReceiveTimeoutInterval", 20000 },
                { "LogLevel", "Information" },
                { "MaxLogFileSize", 1024 },
                { "MaxLogFileCount", 5 },
            });
            container.RegisterStorage(application, false, false);
            // Both the Enterprise Library container and the ServiceLocator are process-wide. They
            // are pointed at this test's container before ConfigureEntLib and the SecurityProvider
            // resolve, and the collection keeps other tests from running alongside.
            EnterpriseLibraryContainer.Current = new UnityServiceLocator(container);
            ServiceLocator.SetLocatorProvider(() => EnterpriseLibraryContainer.Current);
            container.ConfigureEntLib(application, metadata);
            var security = container.Resolve<SecurityProvider>();
            // The provider is initialized before the request manager is given it.
            security.Initialize();
            return new OfficeGenixRequestManager(metadata) { SecurityProvider = security };
        }

        [Fact]
        public void SignedInFunctionRequestsGetTheirValuesFromTheFunctionsService()
        {
            // Random.Next excludes the upper bound, so the port lies in 40001..59999. Picking it
            // at random lowers the chance of clashing with another run.
            using (var servers = new ServerHost(new Random().Next(40001, 60000)).Start())
            using (var container = new UnityContainer())
            {
                var genix = CreateGenix(container, servers);
                var security = genix.SecurityProvider;
                var tokenAcquired = new ManualResetEventSlim();
                security.TokenAcquired += (o, e) => tokenAcquired.Set();
                string token = SignIn(servers, security);
                // The event may be raised on another thread. Wait returns false after ten seconds
                // rather than hanging.
                Assert.True(tokenAcquired.Wait(TimeSpan.FromSeconds(10)));
                Assert.Equal(token, security.AccessToken);

                var request = new FunctionsRequest
                {
                    Requests = new[]
                    {
                        new FunctionRequest { Id = 0, DispId = 3, Parameters = new object[] { "IBM", "IQ_TOTAL_REV" } },
                        new FunctionRequest { Id = 1, DispId = 3, Parameters = new object[] { "MSFT", "IQ_COMPANY_NAME" } },
                        new FunctionRequest { Id = 2, DispId = 3, Parameters = new object[] { "NOSUCH", "IQ_TOTAL_REV" } },
                    }
                };

                // .Result blocks here, and a failure would surface wrapped in an
                // AggregateException.
                FunctionsResponse response = genix.ExecuteFunctionsAsync(CancellationToken.None, request).Result;

                Assert.Equal(62753.0, Convert.ToDouble(response.Responses[0].Result));
                Assert.Equal("Microsoft Corporation", response.Responses[1].Result);
                // An unknown ticker yields an empty result together with an error naming it.
                Assert.Equal(string.Empty, response.Responses[2].Result);
                Assert.Contains("NOSUCH", Convert.ToString(response.Responses[2].Error));
            }
        }

        [Fact]
        public void WithoutASignInNoFunctionRequestIsSent()
        {
            using (var servers = new ServerHost(new Random().Next(40001, 60000)).Start())
            using (var container = new UnityContainer())
            {
                var genix = CreateGenix(container, servers);

                Exception refused = null;
                try
                {
                    // The task is never awaited, so only an exception thrown by the call itself is
                    // caught. If the refusal came inside the task, refused would stay null and the
                    // assertion below would fail.
                    genix.ExecuteFunctionsAsync(CancellationToken.None, new FunctionsRequest { Requests = new FunctionRequest[0] });
                }
                catch (Exception ex)
                {
                    refused = ex;
                }

                Assert.Contains("access token", refused.Message);
                // The refusal happens before anything reaches the functions service.
                Assert.Equal(0, servers.Functions.RequestsAnswered);
            }
        }
    }
}
