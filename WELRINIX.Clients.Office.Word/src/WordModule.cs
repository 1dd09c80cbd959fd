using System;
using System.IO;
using System.Reflection;
using System.Threading;
using System.Globalization;
using Microsoft.Practices.EnterpriseLibrary.Common.Configuration;
using Microsoft.Practices.EnterpriseLibrary.Common.Configuration.Fluent;
using Microsoft.Practices.EnterpriseLibrary.Logging;
using Microsoft.Practices.Prism.Modularity;
using Microsoft.Practices.Unity;
using WELRINIX.Clients.Office.Common;
using WELRINIX.Clients.Office.Common.FeatureFlags;
using WELRINIX.Clients.Office.Common.Legacy;
using WELRINIX.Clients.Office.Common.Models;
using WELRINIX.Clients.Office.Common.Models.Metadata;
using WELRINIX.Clients.Office.Common.Modeling;
using WELRINIX.Clients.Office.Common.Security;
using WELRINIX.Clients.Office.Common.Storage.Folder;
using WELRINIX.Clients.Office.Common.Utilities;
using WELRINIX.Clients.Office.Word.Legacy;
using WELRINIX.Clients.Office.Word.Modeling;
using WELRINIX.Services.Common.Client.Health;
using WELRINIX.Clients.Office.Word.Models;
using WELRINIX.Clients.Office.Word.Resources;
using WELRINIX.Clients.Office.Word.Views;
using WELRINIX.Clients.Office.Common.Views;

namespace WELRINIX.Clients.Office.Word
{
    /// <summary>
    /// Initializes Word specific implementation and services.
    /// </summary>
    /// <seealso cref="IModule" />
    public class WordModule : IModule
    {
        #region Properties

        /// <summary>
        /// Gets the Unity <see cref="IUnityContainer"/> instance.
        /// </summary>
        /// <value>
        /// The Unity container.
        /// </value>
        public IUnityContainer Container { get; private set; }

        #endregion

        #region Constructors

        /// <summary>
        /// Initializes a new instance of the <see cref="WordModule"/> class.
        /// </summary>
        /// <param name="container">The Unity container.</param>
        public WordModule(IUnityContainer container)
        {
            // Initialize registers all of the module's types into this container.
            Container = container;
        }

        #endregion

        #region IModule members

        /// <summary>
        /// Initializes the module and services.
        /// </summary>
        public void Initialize()
        {
            // Every failure is handled and then rethrown, so module initialization fails instead
            // of going on with only part of the registration.
            try
            {
                // Must run before the resolve below. The culture override and the EntLib
                // configuration both need the resolved manager.
                RegisterMetadataManager(Container);

                // Resolved as a singleton. Both named providers are added to it through its
                // injected Add calls.
                MetadataManager metadataManager = Container.Resolve<MetadataManager>();

                // NOTE: Because this is done within the Prism module initialization process, UI culture changes
                //       are not reflected in the Ribbon... because culture assignment is determined in static
                //       constructors, which have already initialized before module initialization has occured.
                OverrideUICulture(metadataManager);

                // configure common handling policies for the overall module
                EntLibUtilities.ConfigureEntLib(Container, "Word", metadataManager,
                    postHandlingConfig => postHandlingConfig.HandleCustom(typeof(ProxyCredentialsExceptionHandler)).HandleCustom(typeof(ErrorReportExceptionHandler)));

                // set up a child container to create model instances with interception
                IUnityContainer childContainer = Container.CreateChildContainer();
                // Registered only in the child container, so interception applies to models built
                // through the reference counting provider and nowhere else. The transparent proxy
                // interceptor works only for MarshalByRefObject types or interfaces.
                childContainer.RegisterType<OfficeModel, WordModel>(
                    new Microsoft.Practices.Unity.InterceptionExtension.Interceptor<Microsoft.Practices.Unity.InterceptionExtension.TransparentProxyInterceptor>(),
                    new Microsoft.Practices.Unity.InterceptionExtension.InterceptionBehavior<ExceptionHandlingInterceptionBehavior>());

                // register a reference counting provider to manage model instances
                Container.RegisterType<ReferenceCountingProvider<OfficeModel>>(new ContainerControlledLifetimeManager(),
                    new InjectionConstructor(childContainer, new InjectionParameter<Type>(typeof(WordModel))));

                // register the add-in class.
                Container.RegisterType<WordAddIn>();

                // register a host provider for Word
                Container.RegisterType<BrowserHostProvider, WordBrowserHostProvider>(new ContainerControlledLifetimeManager());

                // register a legacy request manager for Word specific requests
                Container.RegisterType<OfficeLegacyRequestManager, WordLegacyRequestManager>();

                // register modeling api handler for Cloud Content modeling.
                Container.RegisterType<OfficeModelingApiProvider, WordModelingApiProvider>(new ContainerControlledLifetimeManager());

                // This setting is read once, during module initialization. Changing it later does
                // not swap the service that is already registered.
                if(metadataManager.GetObject<bool>(MetadataType.Settings, "MelmefenProFFlagServiceEnabled"))
                {
                    // Either way the feature flag service is a container singleton.
                    Container.RegisterType<IFeatureFlagService, FeatureFlagServiceMELMEFENPro>(new ContainerControlledLifetimeManager());
                }
                else
                {
                    Container.RegisterType<IFeatureFlagService, FeatureFlagService>(new ContainerControlledLifetimeManager());
                }
            }
            catch (Exception ex)
            {
                // Handled here and rethrown, so the module loader still sees the failure.
                ex.HandleException();
                throw;
            }
        }

        /// <summary>
        /// Configures a <see cref="CultureInfo"/> for overriding UI strings from metadata.
        /// </summary>
        /// <remarks>This establishes resolution of strings in a non-default language. This is
        /// especially useful during development when the default language strings are not available.</remarks>
        /// <param name="metadataManager">The metadata manager instance for retrieving the culture info setting.</param>
        private void OverrideUICulture(MetadataManager metadataManager)
        {
            // Culture errors are only handled, never rethrown. A bad culture name, which
            // GetCultureInfo rejects, leaves the current UI culture as it was.
            try
            {
                // retrieve culture info from settings
                string culture = metadataManager.GetObject<string>(MetadataType.Settings, "UICultureOverride");
                // A null or empty setting keeps the current culture. Only the current thread's UI
                // culture changes; other threads keep their own.
                if (!string.IsNullOrEmpty(culture))
                {
                    // assign the culture into the current thread's UI culture
                    Thread.CurrentThread.CurrentUICulture = CultureInfo.GetCultureInfo(culture);
                }
            }
            catch (Exception ex)
            {
                // fail safe and log the error
                ex.HandleException(true);
            }
        }

        /// <summary>
        /// Registers three storage folders as singletons; for example, Path.Combine gives
        /// "word\downloads\resources". It then registers two metadata providers and the manager.
        /// The names tie each behavior to its provider, so a name must match exactly across
        /// RegisterType, InterceptionBehavior and ResolvedParameter.
        /// </summary>
        internal static void RegisterMetadataManager(IUnityContainer container)
        {
            // get assembly version to associate with the metadata 
            Version assemblyVersion = typeof(WordModule).Assembly.GetName().Version;

            // register a folder for user interface resources downloaded from the cloud
            container.RegisterType<StorageFolder>("downloads\\resources", new ContainerControlledLifetimeManager(),
                new InjectionConstructor(Path.Combine("word", @"downloads\resources"), true, typeof(IStorageFolderProvider)));

            // register a folder for user settings for the officeName assembly
            container.RegisterType<StorageFolder>("downloads\\current", new ContainerControlledLifetimeManager(),
                new InjectionConstructor(Path.Combine("word", @"downloads\current"), true, typeof(IStorageFolderProvider)));

            // register a folder for metadata files downloaded from from the cloud
            container.RegisterType<StorageFolder>("downloads\\metadata", new ContainerControlledLifetimeManager(),
                new InjectionConstructor(Path.Combine("word", @"downloads\metadata"), true, typeof(IStorageFolderProvider)));

            // register user interface metadata and metadata manager
            container.RegisterType<MetadataDownloadBehavior, MetadataDownloadBehavior>("UserInterfaceProvider", new InjectionConstructor(true, assemblyVersion));
            // User interface strings and images fall back to this assembly's UserInterface
            // resources.
            container.RegisterType<MetadataResourceBehavior>("UserInterfaceProvider", new InjectionConstructor(UserInterface.ResourceManager));
            // Behaviors are chained in the order listed, so reordering them changes which behavior
            // sees a call first.
            container.RegisterType<IMetadataProvider, MetadataProvider>("UserInterfaceProvider", new ContainerControlledLifetimeManager(),
                new InjectionConstructor(MetadataType.UserInterface),
                new Microsoft.Practices.Unity.InterceptionExtension.Interceptor<Microsoft.Practices.Unity.InterceptionExtension.InterfaceInterceptor>(),
                new Microsoft.Practices.Unity.InterceptionExtension.InterceptionBehavior<MetadataDownloadBehavior>("UserInterfaceProvider"),
                new Microsoft.Practices.Unity.InterceptionExtension.InterceptionBehavior<MetadataResourceBehavior>("UserInterfaceProvider"));

            // register application settings metadata and metadata manager
            container.RegisterType<MetadataSettingsBehavior>("SettingsProvider", new InjectionConstructor(Assembly.GetExecutingAssembly()));
            // Takes false here but true for the user interface provider. Each provider gets its
            // own named download behavior.
            container.RegisterType<MetadataDownloadBehavior, MetadataDownloadBehavior>("SettingsProvider", new InjectionConstructor(false, assemblyVersion));
            // Setting defaults come from the shared static WordSettings.Default instance.
            container.RegisterType<MetadataDictionaryBehavior>("SettingsProvider", new InjectionConstructor(WordSettings.Default));
            // Settings calls pass through the settings, download and dictionary behaviors, in that
            // order.
            container.RegisterType<IMetadataProvider, MetadataProvider>("SettingsProvider", new ContainerControlledLifetimeManager(),
                new InjectionConstructor(MetadataType.Settings),
                new Microsoft.Practices.Unity.InterceptionExtension.Interceptor<Microsoft.Practices.Unity.InterceptionExtension.InterfaceInterceptor>(),
                new Microsoft.Practices.Unity.InterceptionExtension.InterceptionBehavior<MetadataSettingsBehavior>("SettingsProvider"),
                new Microsoft.Practices.Unity.InterceptionExtension.InterceptionBehavior<MetadataDownloadBehavior>("SettingsProvider"),
                new Microsoft.Practices.Unity.InterceptionExtension.InterceptionBehavior<MetadataDictionaryBehavior>("SettingsProvider"));

            // register metadata manager after the providers have been registered
            container.RegisterType<MetadataManager>(new ContainerControlledLifetimeManager(),
                new InjectionMethod("Add", new ResolvedParameter<IMetadataProvider>("UserInterfaceProvider")),
                new InjectionMethod("Add", new ResolvedParameter<IMetadataProvider>("SettingsProvider")));
        }

        #endregion
    }
}
