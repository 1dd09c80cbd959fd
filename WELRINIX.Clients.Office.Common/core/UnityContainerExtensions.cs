/*
 * Registers the storage stack in a Unity container: a CommonDomain, a crypto stream factory, a
 * persistent "local" storage provider, an in-memory "session" provider, a folder provider over
 * those two, and a set of named StorageFolder instances. Every registration uses
 * ContainerControlledLifetimeManager, so each resolves to one shared instance per container. Order
 * matters here: the crypto factory and the local provider must be registered before the method
 * resolves them to decide whether to reset local storage. Each StorageFolder receives whichever
 * IStorageFolderProvider the sandbox choice registered.
 */
using WELRINIX.Clients.Office.Common.Encryption;
using WELRINIX.Clients.Office.Common.Remote;
using WELRINIX.Clients.Office.Common.Storage;
using WELRINIX.Clients.Office.Common.Storage.Folder;
using System;
using System.IO;
using Microsoft.Practices.Unity;
using Microsoft.Practices.Unity.InterceptionExtension;
using System.Security.Principal;
using WELRINIX.Clients.Office.Common.Utilities;

namespace WELRINIX.Clients.Office.Common
{
    public static class UnityContainerExtensions
    {
        public static void RegisterStorage(this IUnityContainer container, string configurationName = "", bool secure = true, bool useSandbox = false)
        {
            // Null or empty falls back to the configuration name from CommonSettings, which is
            // then passed to the local provider's constructor.
            if (String.IsNullOrEmpty(configurationName))
            {
                configurationName = CommonSettings.Instance.ConfigurationName;
            }

            container.RegisterType<CommonDomain>(new ContainerControlledLifetimeManager(), new InjectionConstructor(8));

            //Register Crypto Stream Factory
            container.RegisterType<ICryptoStreamFactory, ProtectedDataCryptoStreamFactory>(new ContainerControlledLifetimeManager());

            // When secure is set, calls made through IStorageProvider on the local provider go
            // through an interface interceptor that carries the compression and encryption
            // behaviors. Otherwise the provider is registered without interception.
            if (secure)
            {
                //LocalStorageProvider
                container.RegisterType<IStorageProvider, OfficeFileStorageProvider>("local", new ContainerControlledLifetimeManager(),
                    new InjectionConstructor(configurationName, typeof(CommonDomain)), new Interceptor<InterfaceInterceptor>(),
                    new InterceptionBehavior<StorageCompressionBehavior>(), new InterceptionBehavior<StorageEncryptionBehavior>());
            }
            else
            {
                //LocalStorageProvider
                container.RegisterType<IStorageProvider, OfficeFileStorageProvider>("local", new ContainerControlledLifetimeManager(),
                    new InjectionConstructor(configurationName, typeof(CommonDomain)));
            }

            //Reset local storage when crypto keys are created due to failure to load
            if (container.Resolve<ICryptoStreamFactory>().CreatedKeys)
            {
                // These Resolve calls create the factory and local provider singletons now rather
                // than on first use. The reset therefore happens during registration, and later
                // callers receive that same instance.
                container.Resolve<IStorageProvider>("local").Reset();
            }

            //SessionStorageProvider
            container.RegisterType<IStorageProvider, MemoryStorageProvider>("session", new ContainerControlledLifetimeManager(),
                new Interceptor<InterfaceInterceptor>(), new InterceptionBehavior<StorageEncryptionBehavior>());

            // StorageFolderProvider/SandboxedStorageFolderProvider
            if (useSandbox)
            {
                // In sandbox mode the plain folder provider is registered under its concrete type
                // only, over the local and session providers. It then becomes the
                // LocalStorageFolderProvider of the sandboxed one, with both set by property
                // injection after construction.
                container.RegisterType<StorageFolderProvider>(new ContainerControlledLifetimeManager(),
                    new InjectionProperty("LocalStorageProvider", new ResolvedParameter<IStorageProvider>("local")),
                    new InjectionProperty("SessionStorageProvider", new ResolvedParameter<IStorageProvider>("session")));

                container.RegisterType<IStorageFolderProvider, SandboxedStorageFolderProvider>(new ContainerControlledLifetimeManager(),
                    new InjectionProperty("LocalStorageFolderProvider", new ResolvedParameter<StorageFolderProvider>()),
                    new InjectionProperty("RemoteHostProvider", new ResolvedParameter<RemoteHostProvider>()));
            }
            else
            {
                // Without the sandbox, IStorageFolderProvider resolves straight to the plain
                // provider, wired to the same named local and session providers.
                container.RegisterType<IStorageFolderProvider, StorageFolderProvider>(new ContainerControlledLifetimeManager(),
                    new InjectionProperty("LocalStorageProvider", new ResolvedParameter<IStorageProvider>("local")),
                    new InjectionProperty("SessionStorageProvider", new ResolvedParameter<IStorageProvider>("session")));
            }

            // Each StorageFolder is keyed by its path and resolved with
            // Resolve<StorageFolder>(name), and the verbatim strings keep the backslashes literal.
            // The constructor gets the path, a flag and the IStorageFolderProvider chosen above;
            // the flag is false only for security\session, errors\functions and office\state.
            container.RegisterType<StorageFolder>("redirects", new ContainerControlledLifetimeManager(),
                new InjectionConstructor(@"redirects", true, typeof(IStorageFolderProvider)));

            container.RegisterType<StorageFolder>(@"redirects\map", new ContainerControlledLifetimeManager(),
                new InjectionConstructor(@"redirects\map", true, typeof(IStorageFolderProvider)));

            container.RegisterType<StorageFolder>(@"security\local", new ContainerControlledLifetimeManager(),
                new InjectionConstructor(@"security\local", true, typeof(IStorageFolderProvider)));

            container.RegisterType<StorageFolder>(@"security\session", new ContainerControlledLifetimeManager(),
               new InjectionConstructor(@"security\session", false, typeof(IStorageFolderProvider)));

            container.RegisterType<StorageFolder>(@"security\loginSession", new ContainerControlledLifetimeManager(),
               new InjectionConstructor(@"security\loginSession", true, typeof(IStorageFolderProvider)));

            container.RegisterType<StorageFolder>(@"settings\office", new ContainerControlledLifetimeManager(),
                new InjectionConstructor(@"settings\office", true, typeof(IStorageFolderProvider)));

            container.RegisterType<StorageFolder>(@"errors\functions", new ContainerControlledLifetimeManager(),
                new InjectionConstructor(@"errors\functions", false, typeof(IStorageFolderProvider)));

            container.RegisterType<StorageFolder>(@"office\state", new ContainerControlledLifetimeManager(),
                new InjectionConstructor(@"office\state", false, typeof(IStorageFolderProvider)));

            container.RegisterType<StorageFolder>(@"legacy\settings", new ContainerControlledLifetimeManager(), 
                new InjectionConstructor(@"legacy\settings", true, typeof(IStorageFolderProvider)));
        }
    }
}
