using System;
using System.Collections.Generic;
using System.Diagnostics;
using System.Runtime.Remoting;
using System.Threading;
using Microsoft.Practices.Unity;
using WELRINIX.Clients.Office.Common.Models.ProductQuery.Results;
using WELRINIX.Clients.Office.Common.Remote;
using Xunit;

namespace Suite.Tests.Welrinix
{
    public class RemoteHostTests
    {
        [Fact]
        public void HostProgramStartsAnswersCreateInstanceAndShutsDownOnRequest()
        {
            using (var container = new UnityContainer())
            {
                MetadataTests.CreateManager(container, new Dictionary<string, object>
                {
                    { "RemoteHostCloseDelay", 100 },
                    { "RemoteHostCallbackFrequency", 60000 },
                    { "UseChildProcessTracker", true },
                });
                var provider = container.Resolve<RemoteHostProvider>();

                // The token cancels itself after 60 seconds.
                IRemoteHost host = provider.Create(new CancellationTokenSource(TimeSpan.FromSeconds(60)).Token);
                var process = Process.GetProcessById(host.ProcessId.Value);
                // The host runs in a process of its own, not in the test process.
                Assert.NotEqual(Process.GetCurrentProcess().Id, process.Id);

                var results = host.CreateInstance<ProductQueryResults>();
                // The instance lives in the host process: the property set and read both travel
                // through the proxy.
                Assert.True(RemotingServices.IsTransparentProxy(results));
                results.Orientation = ProductQueryResults.OrientationTypes.Split;
                Assert.Equal(ProductQueryResults.OrientationTypes.Split, results.Orientation);

                host.RequestShutdown("test done");
                // Waits up to 30000 ms for the host process to exit after the shutdown request.
                Assert.True(process.WaitForExit(30000));
            }
        }
    }
}
