/*
 * Sets up the Unity container that the client's shared services come from when the module loader
 * calls Initialize. The constructor keeps the container and publishes the module through the
 * static Instance, so code outside dependency injection can reach it. Initialize hooks
 * process-wide exception and unload events, enables interception, and registers the services, most
 * of them as container-wide singletons. It then forces TLS 1.2 and initializes the security
 * provider. Last, it registers a callback that gives each outgoing web request a user agent,
 * cookies and, for one configured host, a bearer token. Any failure is reported and then rethrown.
 */
using Microsoft.Practices.EnterpriseLibrary.Common.Configuration;
using Microsoft.Practices.Prism.Modularity;
using Microsoft.Practices.Unity;
using WELRINIX.Clients.Office.Common.ServiceProxies;
using WELRINIX.Services.Common.Client.Health;
using System;

namespace WELRINIX.Clients.Office.Common
{
    using LegacyStorage;
    using Microsoft.Practices.Unity.InterceptionExtension;
    using Net;
    using Security;
    using WELRINIX.Clients.Office.Common.AppCache;
    using WELRINIX.Clients.Office.Common.Models;
    using WELRINIX.Clients.Office.Common.Models.Files;
    using WELRINIX.Clients.Office.Common.Models.Metadata;
    using WELRINIX.Clients.Office.Common.Models.ProductQuery.Functions.PersistedFormulas;
    using WELRINIX.Clients.Office.Common.Models.ProductQuery.Functions.PersistedQueries;
    using WELRINIX.Clients.Office.Common.Models.Registry;
    using WELRINIX.Clients.Office.Common.Remote;
    using WELRINIX.Clients.Office.Common.Activities;
    using WELRINIX.Clients.Office.Common.Health;
    using System.Globalization;
    using System.Net;
    using appc = WELRINIX.Services.Common.Client.Net;
    using WELRINIX.Clients.Office.Common.OnlineStorage;

    public class CommonModule : IModule
    {
        /// <summary>
        /// Created with the module and used only inside the web request callback, so every
        /// intercepted request draws its cookies from this one provider.
        /// </summary>
        private readonly CookieContainerProvider cookieContainerProvider = new CookieContainerProvider();
        private readonly RegistrySettingsProvider registrySettingsProvider = new RegistrySettingsProvider();

        public CommonModule(IUnityContainer container)
        {
            // The most recently constructed module wins; MIWebView2EnvironmentFactory reads the
            // container through this static.
            Instance = this;
            Container = container;
        }

        public static CommonModule Instance { get; private set; }

        public IUnityContainer Container { get; private set; }

        public void Initialize()
        {
            try
            {
                // Routes any exception that reaches the AppDomain unhandled through the shared
                // exception handling.
                AppDomain.CurrentDomain.UnhandledException += (o, e) =>
                {
                    ((Exception)e.ExceptionObject).HandleException();
                };
                AppDomain.CurrentDomain.DomainUnload += (o, e) =>
                {
                    // Disposing the container on unload also disposes the singletons it owns.
                    Container.Dispose();
                };

                // The Interception extension must be added before the registrations below that use
                // Interceptor and InterceptionBehavior, or those settings have no effect.
                this.Container.AddNewExtension<Interception>();

                // Makes Enterprise Library resolve its own services, such as exception handling
                // policies, from this Unity container.
                EnterpriseLibraryContainer.Current = new UnityServiceLocator(Container);

                // Property injection sets PolicyName to "Default" on every resolved behavior, so
                // intercepted calls are handled under that policy.
                this.Container.RegisterType<ExceptionHandlingInterceptionBehavior>(
                    new InjectionProperty("PolicyName", "Default"));

                // With no lifetime manager, each Resolve returns a new FunctionManager wrapped in
                // a transparent proxy, so exceptions from its calls pass through the exception
                // handling behavior.
                this.Container.RegisterType<FunctionManager>(
                    new Interceptor<TransparentProxyInterceptor>(),
                    new InterceptionBehavior<ExceptionHandlingInterceptionBehavior>());

                //Initialize AppCache
                this.Container.RegisterType<FakeAppCache>(new ContainerControlledLifetimeManager());

                // A singleton that is also intercepted, so the one shared instance is a proxy.
                this.Container.RegisterType<HostModel>(new ContainerControlledLifetimeManager(),
                    new Interceptor<TransparentProxyInterceptor>(),
                    new InterceptionBehavior<ExceptionHandlingInterceptionBehavior>());

                this.Container.RegisterStorage("Production");

                //Initialize Error Reporting
                this.Container.RegisterType<IErrorReportFactory, ErrorReportFactory>(new ContainerControlledLifetimeManager());

                // The error manager gets the same "Default" policy name as the interception
                // behavior.
                this.Container.RegisterType<IErrorManager, ErrorManager>(new ContainerControlledLifetimeManager(),
                    new InjectionProperty("PolicyName", "Default"));

                // Initialize Security
                this.Container.RegisterType<SecurityProvider>(new ContainerControlledLifetimeManager());

                // Initialize the ProductQueryClient Factory and its datasource contexts and endpoints
                this.Container.RegisterType<ProductQueryServiceClientFactoryContext>(new ContainerControlledLifetimeManager());
                this.Container.RegisterType<ProductQueryServiceClientFactory>(new ContainerControlledLifetimeManager());

                // Both providers are named registrations, so they resolve only when the name is
                // given, for example Resolve<IPersistedQueryProvider>("CommonQueryProvider").
                this.Container.RegisterType<IPersistedQueryProvider, FilePersistedQueryProvider>("CommonQueryProvider", new ContainerControlledLifetimeManager());
                this.Container.RegisterType<IPersistedFormulaProvider, FilePersistedFormulaProvider>("CommonFormulaProvider", new ContainerControlledLifetimeManager());

                this.Container.RegisterType<ActivityManager>(new ContainerControlledLifetimeManager());

                this.Container.RegisterType<FileProvider>(new ContainerControlledLifetimeManager());
                this.Container.RegisterType<FileDownloadProvider>(new ContainerControlledLifetimeManager());

                this.Container.RegisterType<RegistryProvider>(new ContainerControlledLifetimeManager());

                this.Container.RegisterType<RemoteHostProvider>(new ContainerControlledLifetimeManager());
                this.Container.RegisterType<OnlineStorageClientService>(new ContainerControlledLifetimeManager());

                //Set connection settings to support security protocol used by LanbeLio
                ServicePointManager.Expect100Continue = false;
                // If assigning TLS 1.2 throws, the previous protocol setting is put back and
                // startup continues. Note that the assignment replaces the earlier protocol flags
                // instead of adding to them.
                var originalSettings = ServicePointManager.SecurityProtocol;
                try
                {
                    ServicePointManager.SecurityProtocol = SecurityProtocolType.Tls12;
                }
                catch
                {
                    ServicePointManager.SecurityProtocol = originalSettings;
                }

                //Initialize Security
                this.Container.Resolve<SecurityProvider>().Initialize();

                // The callback runs once for each web request it is handed and changes that
                // request in place before it is sent.
                appc.InterceptedWebRequestCreate.Register(webRequest =>
                    {
                        // The user agent is replaced only when the registry gives a non-empty
                        // value; otherwise the request keeps its default.
                        var userAgentString = this.registrySettingsProvider.UserAgentString;
                        if (!string.IsNullOrEmpty(userAgentString))
                        {
                            webRequest.UserAgent = userAgentString;
                        }
                        // Cookies come from the shared provider for the request's URI, so requests
                        // to the same site can share session cookies.
                        webRequest.CookieContainer = this.cookieContainerProvider.GetCookieContainer(webRequest.RequestUri);
                        // Both services are resolved on every request; SecurityProvider is a
                        // singleton, so this is the same instance initialized above.
                        var securityProvider = this.Container.Resolve<SecurityProvider>();
                        var metadataManager = this.Container.Resolve<MetadataManager>();
                        var melmefenHostname = metadataManager.GetObject<string>(MetadataType.Common, "LanbeLioHostName");
                        // The match is an exact, case-sensitive string comparison with the host
                        // stored in metadata; any other host gets no Authorization header.
                        if (webRequest.RequestUri.Host == melmefenHostname)
                        {
                            var melmefenOAuthToken = securityProvider.MelmefenAccessToken;
                            if (!String.IsNullOrEmpty(melmefenOAuthToken))
                            {
                                // For example, a token "abc" produces the header "Bearer abc". An
                                // empty or null token leaves the header unset.
                                webRequest.Headers["Authorization"] = string.Format(CultureInfo.InvariantCulture, "Bearer {0}", melmefenOAuthToken);
                            }
                        }
                    }
                );
            }
            catch (Exception ex)
            {
                // The exception is reported and then rethrown, so a failed setup still fails the
                // module load.
                ex.HandleException();
                throw;
            }
        }
    }
}
