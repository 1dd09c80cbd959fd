/*
 * Sets up the Unity container for the PowerPoint add-in when Prism initializes the module. The
 * metadata manager is registered and resolved first because its settings drive the UI culture, the
 * Enterprise Library setup and the choice of feature flag service. It combines two intercepted
 * metadata providers, one for user interface text and one for settings. The PowerPoint model is
 * mapped in a child container with exception-handling interception, and the views and API
 * providers go into the main container.
 */
using Microsoft.Practices.EnterpriseLibrary.Common.Configuration;
using Microsoft.Practices.EnterpriseLibrary.ExceptionHandling;
using Microsoft.Practices.EnterpriseLibrary.Logging;
using Microsoft.Practices.Prism.Modularity;
using Microsoft.Practices.Unity;
using Microsoft.Practices.Unity.InterceptionExtension;
using WELRINIX.Clients.Office.Common;
using WELRINIX.Clients.Office.Common.FeatureFlags;
using WELRINIX.Clients.Office.Common.Legacy;
using WELRINIX.Clients.Office.Common.Models;
using WELRINIX.Clients.Office.Common.Models.Metadata;
using WELRINIX.Clients.Office.Common.Modeling;
using WELRINIX.Clients.Office.Common.Security;
using WELRINIX.Clients.Office.Common.Storage.Folder;
using WELRINIX.Clients.Office.Common.Utilities;
using WELRINIX.Clients.Office.Common.Views;
using WELRINIX.Clients.Office.PowerPoint.Legacy;
using WELRINIX.Clients.Office.PowerPoint.Models;
using WELRINIX.Clients.Office.PowerPoint.Modeling;
using WELRINIX.Clients.Office.PowerPoint.Resources;
using WELRINIX.Clients.Office.PowerPoint.Views;
using WELRINIX.Services.Common.Client.Health;
using System;
using System.Globalization;
using System.IO;
using System.Reflection;
using System.Threading;

namespace WELRINIX.Clients.Office.PowerPoint
{
    public class PowerPointModule : IModule
    {
        public PowerPointModule(IUnityContainer container)
        {
            Container = container;
        }

        public IUnityContainer Container { get; private set; }

        public void Initialize()
        {
			try
			{
				RegisterMetadataManager(Container);
				var metadataManager = Container.Resolve<MetadataManager>();
				// This runs before the rest of the setup, so later resource lookups on this thread
				// already use the overridden UI culture.
				OverrideUICulture(metadataManager);

				// Enterprise Library is configured under the "PowerPoint" name from the metadata
				// settings. Post-handling adds the proxy credentials handler and then the error
				// report handler.
				EntLibUtilities.ConfigureEntLib(
					Container,
					"PowerPoint",
					metadataManager,
					postHandlingConfig => postHandlingConfig.HandleCustom(typeof(ProxyCredentialsExceptionHandler)).HandleCustom(typeof(ErrorReportExceptionHandler)));

				// The model mapping lives only in a child container. There, resolving OfficeModel
				// yields a PowerPointModel behind a transparent proxy carrying the
				// exception-handling interception behavior.
				var officeModelContainer = Container.CreateChildContainer().RegisterType<OfficeModel, PowerPointModel>(new Interceptor<TransparentProxyInterceptor>(), new InterceptionBehavior<ExceptionHandlingInterceptionBehavior>());
				// The reference counting provider is one shared instance, built from the child
				// container and the PowerPointModel type. The browser host and modeling API
				// providers are singletons too, while the add-in and legacy request manager get a
				// new instance on each resolve.
				Container
					.RegisterType<ReferenceCountingProvider<OfficeModel>>(new ContainerControlledLifetimeManager(), new InjectionConstructor(officeModelContainer, new InjectionParameter<Type>(typeof(PowerPointModel))))
					.RegisterType<PowerPointAddIn>()
					.RegisterType<BrowserHostProvider, PowerPointBrowserHostProvider>(new ContainerControlledLifetimeManager())
					.RegisterType<OfficeLegacyRequestManager, PowerPointLegacyRequestManager>()
					.RegisterType<OfficeModelingApiProvider, PowerPointModelingApiProvider>(new ContainerControlledLifetimeManager());

				// Only one of the two feature flag implementations is registered, chosen by this
				// setting, and either one is a container-wide singleton.
				if (metadataManager.GetObject<bool>(MetadataType.Settings, "MelmefenProFFlagServiceEnabled"))
				{
					Container.RegisterType<IFeatureFlagService, FeatureFlagServiceMELMEFENPro>(new ContainerControlledLifetimeManager());
				}
				else
				{
					Container.RegisterType<IFeatureFlagService, FeatureFlagService>(new ContainerControlledLifetimeManager());
				}
			}
			catch (Exception ex)
			{
				// The error is reported through the shared handler and then rethrown, so a failed
				// setup still stops module initialization.
				ex.HandleException();
				throw;
			}
        }

        /// <summary>
        /// Applies the "UICultureOverride" setting to the current thread only; a null or empty
        /// value leaves the culture as it was.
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
                // An unknown culture name makes GetCultureInfo throw; the error is handled here
                // and not rethrown, so initialization goes on with the existing culture.
                ex.HandleException(true, false);
            }
        }

        /// <summary>
        /// Initialize must call this before resolving MetadataManager. The user interface provider
        /// adds a download behavior (true plus the assembly version) and a resource behavior over
        /// UserInterface.ResourceManager. The settings provider adds settings, download (false) and
        /// dictionary behaviors, the last over PowerPointSettings.Default. Registration names keep
        /// the two MetadataDownloadBehavior setups apart. The singleton manager has Add called with
        /// the user interface provider first, then the settings provider.
        /// </summary>
        internal static void RegisterMetadataManager(IUnityContainer container)
        {
            var assemblyVersion = typeof(PowerPointModule).Assembly.GetName().Version;
            var officeTypeString = "powerpoint";

            // Each folder is a singleton under the "powerpoint" prefix. For example,
            // Path.Combine("powerpoint", "downloads\\resources") gives
            // "powerpoint\\downloads\\resources", and the unprefixed path is the registration
            // name.
            container
                .RegisterType<StorageFolder>("downloads\\resources", new ContainerControlledLifetimeManager(), new InjectionConstructor(Path.Combine(officeTypeString, "downloads\\resources"), true, typeof(IStorageFolderProvider)))
                .RegisterType<StorageFolder>("downloads\\current", new ContainerControlledLifetimeManager(), new InjectionConstructor(Path.Combine(officeTypeString, "downloads\\current"), true, typeof(IStorageFolderProvider)))
                .RegisterType<StorageFolder>("downloads\\metadata", new ContainerControlledLifetimeManager(), new InjectionConstructor(Path.Combine(officeTypeString, "downloads\\metadata"), true, typeof(IStorageFolderProvider)))

                .RegisterType<MetadataDownloadBehavior, MetadataDownloadBehavior>(
                    "UserInterfaceProvider",
                    new InjectionConstructor(true, assemblyVersion))
                .RegisterType<MetadataResourceBehavior>(
                    "UserInterfaceProvider",
                    new InjectionConstructor(UserInterface.ResourceManager))

                .RegisterType<IMetadataProvider, MetadataProvider>(
                    "UserInterfaceProvider",
                    new ContainerControlledLifetimeManager(),
                    new InjectionConstructor(MetadataType.UserInterface),
                    new Interceptor<InterfaceInterceptor>(),
                        new InterceptionBehavior<MetadataDownloadBehavior>("UserInterfaceProvider"),
                        new InterceptionBehavior<MetadataResourceBehavior>("UserInterfaceProvider"))

                .RegisterType<MetadataSettingsBehavior>(
                    "SettingsProvider",
                    new InjectionConstructor(Assembly.GetExecutingAssembly()))
                .RegisterType<MetadataDownloadBehavior, MetadataDownloadBehavior>(
                    "SettingsProvider",
                    new InjectionConstructor(false, assemblyVersion))
                .RegisterType<MetadataDictionaryBehavior>(
                    "SettingsProvider",
                    new InjectionConstructor(PowerPointSettings.Default))

                .RegisterType<IMetadataProvider, MetadataProvider>(
                    "SettingsProvider",
                    new ContainerControlledLifetimeManager(),
                    new InjectionConstructor(MetadataType.Settings),
                    new Interceptor<InterfaceInterceptor>(),
                        new InterceptionBehavior<MetadataSettingsBehavior>("SettingsProvider"),
                        new InterceptionBehavior<MetadataDownloadBehavior>("SettingsProvider"),
                        new InterceptionBehavior<MetadataDictionaryBehavior>("SettingsProvider"))

                .RegisterType<MetadataManager>(
                    new ContainerControlledLifetimeManager(),
                    new InjectionMethod("Add", new ResolvedParameter<IMetadataProvider>("UserInterfaceProvider")),
                    new InjectionMethod("Add", new ResolvedParameter<IMetadataProvider>("SettingsProvider")));
        }
    }
}
