/*
 * Starts a windowless host process and builds a Unity container for it. The process then exposes a
 * singleton remoting object named "RemoteHost" over a channel keyed by the name in its first
 * argument. It signals a named event of the same name so the launcher knows it is ready. Finally
 * it runs a message loop until the application exits, and the container is disposed afterwards.
 */
using System;
using System.Threading;
using System.Windows.Forms;
using System.Windows.Threading;
using Microsoft.Practices.EnterpriseLibrary.Common.Configuration;
using Microsoft.Practices.ServiceLocation;
using Microsoft.Practices.EnterpriseLibrary.Logging;
using Microsoft.Practices.Unity;
using Microsoft.Practices.Unity.InterceptionExtension;
using WELRINIX.Clients.Office.Common;
using WELRINIX.Clients.Office.Common.Models;
using WELRINIX.Clients.Office.Common.Models.Metadata;
using WELRINIX.Clients.Office.Common.Remote;
using WELRINIX.Clients.Office.Common.Security;
using WELRINIX.Clients.Office.Common.Utilities;
using WELRINIX.Clients.Office.Common.Views;
using WELRINIX.Clients.Office.Excel.Views;
using WELRINIX.Services.Common.Client.Health;
using System.Configuration;
using System.Net;
using System.Runtime.Remoting;
using WELRINIX.Clients.Office.Common.Models.Files;
using System.Reflection;

namespace WELRINIX.Clients.Office.Host
{
    static class Program
    {
        /// <summary>
        /// The main entry point for the application.
        /// </summary>
        [STAThread]
        static void Main(string[] args)
        {
            // A first argument is required; with no arguments this throws before the
            // unhandled-exception handler is attached.
            string uniqueName = args[0];

            AppDomain.CurrentDomain.UnhandledException += (o, e) =>
            {
                Logger.Writer.WriteErrorMessage($"Unhandled exception: {e}");
                ((Exception) e.ExceptionObject).HandleException(false, false);
            };

            using (IUnityContainer container = CreateUnityContainer())
            {
                // Set before the remoting service is registered, so both are in place before any
                // remote call can arrive.
                RemoteHost.UnityContainer = container;
                RemoteHost.MainThreadDispatcher = Dispatcher.CurrentDispatcher;

                RemoteUtilities.RegisterChannel(uniqueName);

                RemotingConfiguration.RegisterWellKnownServiceType(
                    typeof(CommonRemoteHost), "RemoteHost", WellKnownObjectMode.Singleton);

                // The manual-reset event is created unsignaled, or opened if another process
                // already created it, then set. It stays signaled for every process still holding
                // a handle after this one is closed.
                using (EventWaitHandle readyHandle = new EventWaitHandle(
                    false, EventResetMode.ManualReset, uniqueName))
                {
                    readyHandle.Set();
                }

                // Runs a message loop with no form until Application.Exit is called; only then is
                // the container disposed.
                Application.Run();
            }
        }

        private static IUnityContainer CreateUnityContainer()
        {
            IUnityContainer container = RegisterMetadataManager(
                new UnityContainer());

            // Points Enterprise Library and the common service locator at this container, so their
            // lookups resolve from the registrations below.
            EnterpriseLibraryContainer.Current =
                new UnityServiceLocator(container);
            ServiceLocator.SetLocatorProvider(() =>
                EnterpriseLibraryContainer.Current);

            ServicePointManager.Expect100Continue = false;
            // The previous protocol is saved so it can be restored if assigning TLS 1.2 throws.
            SecurityProtocolType defaultProtocol = ServicePointManager.SecurityProtocol;
            try
            {
                ServicePointManager.SecurityProtocol =
                    SecurityProtocolType.Tls12;
            }
            catch
            {
                ServicePointManager.SecurityProtocol = defaultProtocol;
            }

            // The interception extension must be added before the registrations below that use
            // Interceptor or InterceptionBehavior.
            container.AddNewExtension<Interception>();

            container.RegisterType<ExceptionHandlingInterceptionBehavior>(
                new InjectionProperty("PolicyName", "Default"));

            container.RegisterStorage(
                "Production",
                true, false);

            // SecurityProvider is a container-wide singleton that is resolved and initialized
            // immediately during setup, before the remaining registrations.
            container.RegisterType<SecurityProvider>(
                new ContainerControlledLifetimeManager());

            container.Resolve<SecurityProvider>().Initialize();

            container.RegisterType<FileProvider>(
                new ContainerControlledLifetimeManager());
            
            // HostModel is wrapped in a transparent proxy, so exceptions from its calls pass
            // through the "Default" exception-handling policy.
            container.RegisterType<HostModel>(
                new Interceptor<TransparentProxyInterceptor>(),
                new InterceptionBehavior<ExceptionHandlingInterceptionBehavior>());

            container.RegisterType<BrowserHostProvider, ExcelBrowserHostProvider>(
                new ContainerControlledLifetimeManager());

            // Runs last, after every registration, using the metadata manager registered by
            // RegisterMetadataManager.
            container.ConfigureEntLib(
                "Host", container.Resolve<MetadataManager>(), null);

            return container;
        }

        /// <summary>
        /// Registers a settings metadata provider under the name "SettingsProvider" behind an
        /// interface proxy with two behaviors. One behavior is built from the executing assembly
        /// and the other from HostSettings.Default. The singleton MetadataManager then receives
        /// this provider through Add when it is first resolved. The same container is returned for
        /// chaining.
        /// </summary>
        internal static IUnityContainer RegisterMetadataManager(
            IUnityContainer container)
        {
            container.RegisterType<MetadataSettingsBehavior>(
                "SettingsProvider",
                new InjectionConstructor(Assembly.GetExecutingAssembly()));

            container.RegisterType<MetadataDictionaryBehavior>(
                "SettingsProvider",
                new InjectionConstructor(HostSettings.Default));

#pragma warning disable 612
            container.RegisterType<IMetadataProvider, MetadataProvider>(
                "SettingsProvider", new ContainerControlledLifetimeManager(),
                new InjectionConstructor(MetadataType.Settings),
#pragma warning restore 612
                new Interceptor<InterfaceInterceptor>(),
                new InterceptionBehavior<MetadataSettingsBehavior>("SettingsProvider"),
                new InterceptionBehavior<MetadataDictionaryBehavior>("SettingsProvider"));

            container.RegisterType<MetadataManager>(
                new ContainerControlledLifetimeManager(),
                new InjectionMethod("Add",
                    new ResolvedParameter<IMetadataProvider>("SettingsProvider")));
            return container;
        }
    }

}
