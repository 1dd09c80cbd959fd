/*
 * Configures the Unity container for the Excel client when Prism initializes the module. Metadata
 * providers and their manager are registered and resolved first, the UI culture is then taken from
 * the settings metadata, logging and exception handling are configured, and the Excel models,
 * function helpers, persisted query and formula providers, browser host and feature flag service
 * are registered after that. Most services are singletons in the root container, while the Excel
 * document model is mapped in a child container handed to a reference-counting provider. A failure
 * during this setup is handled and then rethrown, so module loading stops.
 */
namespace WELRINIX.Clients.Office.Excel
{
    using System;
    using System.Configuration;
    using System.IO;
    using System.Reflection;
    using Microsoft.Practices.EnterpriseLibrary.Common.Configuration;
    using Microsoft.Practices.EnterpriseLibrary.Common.Configuration.Fluent;
    using Microsoft.Practices.Prism.Modularity;
    using Microsoft.Practices.Unity;
    using Microsoft.Practices.Unity.InterceptionExtension;
    using WELRINIX.Clients.Office.Common;
    using System.Globalization;
    using System.Threading;
    using WELRINIX.Clients.Office.Common.FeatureFlags;
    using WELRINIX.Clients.Office.Common.Models.Dependencies;
    using WELRINIX.Clients.Office.Excel.Models.ProductQuery.Functions;
    using WELRINIX.Clients.Office.Excel.Models.ProductQuery.Functions.PersistedQueries;
    using WELRINIX.Clients.Office.Excel.Models.ProductQuery.Functions.PersistedFormulas;
    using WELRINIX.Clients.Office.Common.Models.ProductQuery.Functions.PersistedQueries;
    using WELRINIX.Clients.Office.Common.Models.ProductQuery.Functions.PersistedFormulas;
    using WELRINIX.Services.Common.Client.Health;
    using WELRINIX.Clients.Office.Common.Modeling;
    using WELRINIX.Clients.Office.Excel.Modeling;
    using WELRINIX.Clients.Office.Excel.Models;
    using WELRINIX.Clients.Office.Excel.Models.OfficeDocument;
    using WELRINIX.Clients.Office.Common.Models;
    using WELRINIX.Clients.Office.Common.Models.Metadata;
    using WELRINIX.Clients.Office.Common.Security;
    using WELRINIX.Clients.Office.Common.Utilities;
    using WELRINIX.Clients.Office.Excel.Legacy;
    using WELRINIX.Clients.Office.Common.Legacy;
    using WELRINIX.Clients.Office.Common.Views;
    using WELRINIX.Clients.Office.Excel.Views;
    using WELRINIX.Clients.Office.Common.Storage.Folder;
    using WELRINIX.Clients.Office.Common.Genix;

    public class ExcelModule : IModule
    {
        public IUnityContainer Container { get; private set; }

        public ExcelModule(IUnityContainer container)
        {
            this.Container = container;
        }

        public void Initialize()
        {
            try
            {
                // Register MetadataManager and associated providers/behaviors. !!KEEP 
                // AT THE TOP!! Other Entlib and application registrations rely on this.
                RegisterMetadataManager(this.Container);

                // Resolving here builds the singleton MetadataManager and, through its injected
                // Add calls, the three metadata providers; every settings lookup below uses this
                // one instance.
                var metadataManager = this.Container.Resolve<MetadataManager>();

                // Runs before the logging and exception setup, so anything after it that loads
                // culture-specific resources on this thread already uses the override.
                this.OverrideUICulture(metadataManager);

                // The callback adds two custom post-handling handlers in this order: the proxy
                // credentials handler first, then the error report handler.
                EntLibUtilities.ConfigureEntLib(this.Container, "Excel", metadataManager, (postHandlingConfig) =>
                {
                    postHandlingConfig
                        .HandleCustom(typeof(ProxyCredentialsExceptionHandler))                        
                        .HandleCustom(typeof(ErrorReportExceptionHandler))
                        ;
                });

                this.Container.RegisterType<IDependencySettings, DependencySettings>(new ContainerControlledLifetimeManager());

                // Registrations with no lifetime manager, like this one and the error handler and
                // trace writer below, yield a new instance on every resolve, while
                // ContainerControlledLifetimeManager yields one shared instance per container.
                // TransparentProxyInterceptor is used where a class type is registered, and
                // InterfaceInterceptor only intercepts calls made through the registered
                // interface; both wrap calls in the exception-handling behavior.
                this.Container.RegisterType<ExcelFunctionCacheModel>(new Interceptor<TransparentProxyInterceptor>(), new InterceptionBehavior<ExceptionHandlingInterceptionBehavior>());
                this.Container.RegisterType<FunctionModel, ExcelFunctionModel>(new ContainerControlledLifetimeManager(), new Interceptor<TransparentProxyInterceptor>(), new InterceptionBehavior<ExceptionHandlingInterceptionBehavior>());
                this.Container.RegisterType<IFunctionResponseHelper, ExcelFunctionResponseHelper>(new ContainerControlledLifetimeManager(), new Interceptor<InterfaceInterceptor>(), new InterceptionBehavior<ExceptionHandlingInterceptionBehavior>());
                this.Container.RegisterType<IFunctionRequestHelper, ExcelFunctionRequestHelper>(new ContainerControlledLifetimeManager(), new Interceptor<InterfaceInterceptor>(), new InterceptionBehavior<ExceptionHandlingInterceptionBehavior>());
                this.Container.RegisterType<IFunctionErrorHandler, ExcelFunctionErrorHandler>(new Interceptor<InterfaceInterceptor>(), new InterceptionBehavior<ExceptionHandlingInterceptionBehavior>());
                this.Container.RegisterType<IFunctionTraceWriter, ExcelFunctionTraceWriter>(new Interceptor<InterfaceInterceptor>(), new InterceptionBehavior<ExceptionHandlingInterceptionBehavior>());

                this.Container.RegisterType<IOfficeDocumentService, ExcelDocumentService>(new ContainerControlledLifetimeManager());


                // OfficeModel is mapped to ExcelModel only in this child container, so resolving
                // OfficeModel from the root container does not use this mapping; the child is
                // passed to the reference-counting provider instead.
                var childContainer = this.Container.CreateChildContainer();
                childContainer.RegisterType<OfficeModel, ExcelModel>(new Interceptor<TransparentProxyInterceptor>(), new InterceptionBehavior<ExceptionHandlingInterceptionBehavior>());

                // InjectionParameter<Type> passes the ExcelModel Type object itself as the
                // argument; a bare typeof in an InjectionConstructor would instead be read by
                // Unity as a request to resolve an ExcelModel.
                this.Container.RegisterType<ReferenceCountingProvider<OfficeModel>>(new ContainerControlledLifetimeManager(), new InjectionConstructor(
                    childContainer,
                    new InjectionParameter<Type>(typeof(ExcelModel))));

                // The constructor gets the shared reference-counting provider plus the named
                // "CommonQueryProvider" registration of the same interface, which is separate from
                // this default unnamed one; that named registration has to be present by the time
                // this provider is first resolved, or resolution fails.
                this.Container.RegisterType<IPersistedQueryProvider, ExcelPersistedQueryProvider>(new ContainerControlledLifetimeManager(),
                    new InjectionConstructor(
                        new ResolvedParameter<ReferenceCountingProvider<OfficeModel>>(),
                        new ResolvedParameter<IPersistedQueryProvider>("CommonQueryProvider")),
                    new Interceptor<InterfaceInterceptor>(),
                    new InterceptionBehavior<ExceptionHandlingInterceptionBehavior>());

                // Built like the query provider, with the named "CommonFormulaProvider"
                // registration as its second argument.
                this.Container.RegisterType<IPersistedFormulaProvider, ExcelPersistedFormulaProvider>(new ContainerControlledLifetimeManager(),
                    new InjectionConstructor(
                        new ResolvedParameter<ReferenceCountingProvider<OfficeModel>>(),
                        new ResolvedParameter<IPersistedFormulaProvider>("CommonFormulaProvider")),
                    new Interceptor<InterfaceInterceptor>(),
                    new InterceptionBehavior<ExceptionHandlingInterceptionBehavior>());

                this.Container.RegisterType<OfficeModelingApiProvider, ExcelModelingApiProvider>(new ContainerControlledLifetimeManager());
                // ExcelAddIn, the legacy request manager and the Genix request manager are
                // transient, so each resolve creates a new object.
                this.Container.RegisterType<ExcelAddIn>();

                this.Container.RegisterType<BrowserHostProvider, ExcelBrowserHostProvider>(new ContainerControlledLifetimeManager());
                this.Container.RegisterType<OfficeLegacyRequestManager, ExcelLegacyRequestManager>();
                this.Container.RegisterType<OfficeGenixRequestManager>();
                this.Container.RegisterType<IFunctionPromptProvider, ExcelFunctionPromptProvider>(new ContainerControlledLifetimeManager());

                // Select appropriate feature flag service implementation.
                if (metadataManager.GetObject<bool>(MetadataType.Settings, "MelmefenProFFlagServiceEnabled"))
                {
                    // The settings value picks one of the two implementations once, during
                    // initialization; a later change to it does not swap the registered service.
                    this.Container.RegisterType<IFeatureFlagService, FeatureFlagServiceMELMEFENPro>(new ContainerControlledLifetimeManager());
                }
                else
                {
                    this.Container.RegisterType<IFeatureFlagService, FeatureFlagService>(new ContainerControlledLifetimeManager());
                }

            }
            catch (Exception ex)
            {
                // The exception is reported through HandleException and then rethrown with a bare
                // throw, which keeps the original stack trace, so the caller still sees module
                // initialization fail.
                ex.HandleException();
                throw;
            }
        }

        /// <summary>
        /// Applies an optional UI culture override from the settings metadata to the current thread
        /// only; a null or empty value leaves the culture unchanged. A name such as "de-DE"
        /// switches culture-specific resources to German, while an unknown name makes
        /// GetCultureInfo throw, and that exception is handled and not rethrown, so startup
        /// continues in the existing culture.
        /// </summary>
        private void OverrideUICulture(MetadataManager metadataManager)
        {
            try
            {
                var uiCultureOverride = metadataManager.GetObject<string>(MetadataType.Settings, "UICultureOverride");

                if (!string.IsNullOrEmpty(uiCultureOverride))
                {
                    Thread.CurrentThread.CurrentUICulture = CultureInfo.GetCultureInfo(uiCultureOverride);
                }
            }
            catch (Exception ex)
            {
                ex.HandleException();
            }
        }

        /// <summary>
        /// Registers three download folders, three named metadata providers, each a singleton
        /// MetadataProvider wrapped by behaviors configured under the provider's own name, and the
        /// singleton MetadataManager. After constructing the manager, Unity calls its Add once per
        /// provider, in the order UserInterface, Settings, Functions. Initialize relies on this
        /// running before the manager is resolved.
        /// </summary>
        internal static void RegisterMetadataManager(IUnityContainer container)
        {
            // The add-in assembly version is passed to each download behavior below.
            var version = typeof(ExcelModule).Assembly.GetName().Version;

            // Download folders
            container.RegisterType<StorageFolder>(
                "downloads\\resources",
                new ContainerControlledLifetimeManager(),
                new InjectionConstructor(Path.Combine("excel", @"downloads\resources"), true, typeof(IStorageFolderProvider)));
            // Each folder is a named singleton rooted under "excel", so Path.Combine gives paths
            // such as "excel\downloads\current"; the bare typeof(IStorageFolderProvider) argument
            // makes Unity resolve that interface and inject it.
            container.RegisterType<StorageFolder>(
                "downloads\\current",
                new ContainerControlledLifetimeManager(),
                new InjectionConstructor(Path.Combine("excel", @"downloads\current"), true, typeof(IStorageFolderProvider)));
            container.RegisterType<StorageFolder>(
                "downloads\\metadata",
                new ContainerControlledLifetimeManager(),
                new InjectionConstructor(Path.Combine("excel", @"downloads\metadata"), true, typeof(IStorageFolderProvider)));

            // UserInterface metadata provider
            container.RegisterType<MetadataDownloadBehavior, MetadataDownloadBehavior>(
                "UserInterfaceProvider",
                new InjectionConstructor(true, version));
            container.RegisterType<MetadataResourceBehavior>(
                "UserInterfaceProvider",
                new InjectionConstructor(Resources.UserInterface.ResourceManager));
            // The behaviors are looked up under the same name as the provider, which is why the
            // behavior registrations above use "UserInterfaceProvider"; those behavior
            // registrations are transient, while the provider is a singleton.
            container.RegisterType<IMetadataProvider, MetadataProvider>(
                "UserInterfaceProvider",
                new ContainerControlledLifetimeManager(),
                new InjectionConstructor(MetadataType.UserInterface),
                new Interceptor<InterfaceInterceptor>(),
                new InterceptionBehavior<MetadataDownloadBehavior>("UserInterfaceProvider"),
                new InterceptionBehavior<MetadataResourceBehavior>("UserInterfaceProvider"));

            // Settings metadata provider
            container.RegisterType<MetadataSettingsBehavior>(
                "SettingsProvider",
                new InjectionConstructor(Assembly.GetExecutingAssembly()));
            // The settings download behavior gets false where the user interface one gets true.
            container.RegisterType<MetadataDownloadBehavior, MetadataDownloadBehavior>(
                "SettingsProvider",
                new InjectionConstructor(false, version));
            // Default values come from ExcelSettings.Default, the shared static instance seeded
            // with the Excel defaults.
            container.RegisterType<MetadataDictionaryBehavior>(
                "SettingsProvider",
                new InjectionConstructor(ExcelSettings.Default));
            // Settings lookups are wrapped by three behaviors: the assembly-based settings
            // behavior, the download behavior and the ExcelSettings dictionary.
            container.RegisterType<IMetadataProvider, MetadataProvider>(
                "SettingsProvider",
                new ContainerControlledLifetimeManager(),
                new InjectionConstructor(MetadataType.Settings),
                new Interceptor<InterfaceInterceptor>(),
                new InterceptionBehavior<MetadataSettingsBehavior>("SettingsProvider"),
                new InterceptionBehavior<MetadataDownloadBehavior>("SettingsProvider"),
                new InterceptionBehavior<MetadataDictionaryBehavior>("SettingsProvider"));

            // Functions metadata provider
            container.RegisterType<MetadataDownloadBehavior, MetadataDownloadBehavior>(
                "FunctionsProvider",
                new InjectionConstructor(false, version));
            container.RegisterType<MetadataResourceBehavior>(
                "FunctionsProvider",
                new InjectionConstructor(Resources.Functions.ResourceManager));
            // Uses the same download and resource behavior pair as the user interface provider,
            // with the Functions resource set.
            container.RegisterType<IMetadataProvider, MetadataProvider>(
                "FunctionsProvider",
                new ContainerControlledLifetimeManager(),
                new InjectionConstructor(MetadataType.Functions),
                new Interceptor<InterfaceInterceptor>(),
                new InterceptionBehavior<MetadataDownloadBehavior>("FunctionsProvider"),
                new InterceptionBehavior<MetadataResourceBehavior>("FunctionsProvider"));

            // MetadataManager
            container.RegisterType<MetadataManager>(
                new ContainerControlledLifetimeManager(),
                new InjectionMethod("Add", new ResolvedParameter<IMetadataProvider>("UserInterfaceProvider")),
                new InjectionMethod("Add", new ResolvedParameter<IMetadataProvider>("SettingsProvider")),
                new InjectionMethod("Add", new ResolvedParameter<IMetadataProvider>("FunctionsProvider")));
        }
    }
}
