using System;
using System.Collections.Generic;
using System.IO;
using System.Net;
using System.Threading.Tasks;
using Microsoft.Practices.EnterpriseLibrary.Common.Configuration;
using Microsoft.Practices.ServiceLocation;
using Microsoft.Practices.Unity;
using WELRINIX.Clients.Office.Common;
using WELRINIX.Clients.Office.Common.Health;
using WELRINIX.Clients.Office.Common.Models.Metadata;
using WELRINIX.Clients.Office.Common.Security;
using WELRINIX.Clients.Office.Common.Utilities;
using WELRINIX.Services.Common.Client.Health;
using Xunit;

namespace Suite.Tests.Welrinix
{
    /// <summary>
    /// These tests set EnterpriseLibraryContainer.Current and the service locator, both
    /// process-wide, so they share a collection with the other tests that set them.
    /// </summary>
    [Collection("EnterpriseLibrary")]
    public class ErrorHandlingTests
    {
        [Fact]
        public void ExceptionUnderTheDefaultPolicyIsLoggedAndReportedToTheErrorsService()
        {
            using (var errorsService = new HttpListener())
            {
                // Next's upper bound is exclusive, so the port falls in 20000 to 39999 and never
                // meets the flag test's 40001 to 59999.
                int port = new Random().Next(20000, 40000);
                errorsService.Prefixes.Add($"http://127.0.0.1:{port}/errors/");
                errorsService.Start();
                // Listening starts before the exception is handled, so the report's POST has a
                // receiver; the 204 and Close let the client's request complete.
                Task<string> posted = errorsService.GetContextAsync().ContinueWith(t =>
                {
                    using (var reader = new StreamReader(t.Result.Request.InputStream))
                    {
                        var body = reader.ReadToEnd();
                        t.Result.Response.StatusCode = 204;
                        t.Result.Response.Close();
                        return body;
                    }
                });

                var application = "SuiteTests" + Guid.NewGuid().ToString("N");
                using (var container = new UnityContainer())
                {
                    // As an add-in module starts: settings, storage, sign-in holder, error reports, then the policies.
                    var manager = MetadataTests.CreateManager(container, new Dictionary<string, object>
                    {
                        { "LogLevel", "Information" },
                        { "MaxLogFileSize", 1024 },
                        { "MaxLogFileCount", 5 },
                        { "ErrorsUri", $"http://127.0.0.1:{port}/errors/" },
                    });
                    container.RegisterStorage(application, true, false);
                    container.RegisterType<SecurityProvider>(new ContainerControlledLifetimeManager());
                    container.RegisterType<IErrorReportFactory, ErrorReportFactory>(new ContainerControlledLifetimeManager());
                    EnterpriseLibraryContainer.Current = new UnityServiceLocator(container);
                    // Set before ConfigureEntLib and HandleException, which reach the policies
                    // through the locator.
                    ServiceLocator.SetLocatorProvider(() => EnterpriseLibraryContainer.Current);
                    container.ConfigureEntLib(application, manager, post => post.HandleCustom(typeof(ErrorReportExceptionHandler)));

                    new InvalidOperationException("the quick key table is missing").HandleException();

                    Assert.True(posted.Wait(TimeSpan.FromSeconds(10)));
                    Assert.Contains("the quick key table is missing", posted.Result);
                    Assert.Contains(typeof(InvalidOperationException).FullName, posted.Result);
                }

                var errorLog = Path.Combine(EntLibUtilities.GetRootLogPath(), application, "Error.txt");
                Assert.Contains("the quick key table is missing", File.ReadAllText(errorLog));
                // The log folder is named after this run's application, so deleting it removes
                // only this test's logs.
                Directory.Delete(Path.GetDirectoryName(errorLog), true);
            }
        }

        [Fact]
        public void CancellationIsNotHandledAsAnError()
        {
            // HandleException returns false for a cancellation, and also for one wrapped in an
            // AggregateException.
            Assert.False(new OperationCanceledException().HandleException());
            Assert.False(new AggregateException(new TaskCanceledException()).HandleException());
        }
    }
}
