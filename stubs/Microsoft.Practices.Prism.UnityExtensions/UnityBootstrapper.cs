// Stand-in for Prism 4's Unity bootstrapper (Microsoft.Practices.Prism.UnityExtensions): builds the
// module catalog and the container, points the service locator at it, creates the shell (when there
// is one) and initializes the catalog's modules, resolved from the container, in dependency order.
using System;
using System.Linq;
using Microsoft.Practices.Prism.Events;
using Microsoft.Practices.Prism.Modularity;
using Microsoft.Practices.Prism.Regions;
using Microsoft.Practices.ServiceLocation;
using Microsoft.Practices.Unity;

namespace Microsoft.Practices.Prism.UnityExtensions
{
    public abstract class UnityBootstrapper : Bootstrapper
    {
        public IUnityContainer Container { get; protected set; }

        /// <summary>
        /// Unlike Prism's Run, this one creates no logger, registers no region adapters or
        /// behaviors, and neither attaches the region manager to the shell nor updates regions.
        /// </summary>
        public override void Run()
        {
            ModuleCatalog = CreateModuleCatalog();
            ConfigureModuleCatalog();
            Container = CreateContainer();
            ConfigureContainer();
            ConfigureServiceLocator();
            Shell = CreateShell();
            if (Shell != null)
                InitializeShell();
            InitializeModules();
        }

        protected virtual IUnityContainer CreateContainer() => new UnityContainer();

        protected virtual void ConfigureContainer()
        {
            Container.RegisterInstance<IModuleCatalog>(ModuleCatalog);
            Container.RegisterType<IServiceLocator, UnityServiceLocator>(new ContainerControlledLifetimeManager());
            Container.RegisterType<IEventAggregator, EventAggregator>(new ContainerControlledLifetimeManager());
            Container.RegisterType<IRegionManager, RegionManager>(new ContainerControlledLifetimeManager());
        }

        protected virtual void ConfigureServiceLocator()
        {
            var locator = Container.Resolve<IServiceLocator>();
            ServiceLocator.SetLocatorProvider(() => locator);
        }

        /// <summary>
        /// Prism runs an IModuleManager here; this stub resolves and initializes each WhenAvailable
        /// module itself, with no module loader.
        /// </summary>
        protected override void InitializeModules()
        {
            var modules = ModuleCatalog is ModuleCatalog catalog ? catalog.InDependencyOrder() : ModuleCatalog.Modules;
            foreach (var module in modules.Where(m => m.InitializationMode == InitializationMode.WhenAvailable).ToList())
            {
                var type = Type.GetType(module.ModuleType) ?? FindLoadedType(module.ModuleType);
                ((IModule)Container.Resolve(type)).Initialize();
            }
        }

        /// <summary>The type from an assembly already loaded (an add-in's assemblies need not be on the probing path).</summary>
        private static Type FindLoadedType(string assemblyQualifiedName)
        {
            var parts = assemblyQualifiedName.Split(',');
            var assemblyName = parts.Length > 1 ? parts[1].Trim() : null;
            return AppDomain.CurrentDomain.GetAssemblies()
                .Where(a => assemblyName == null || a.GetName().Name == assemblyName)
                .Select(a => a.GetType(parts[0].Trim()))
                .FirstOrDefault(t => t != null)
                ?? throw new TypeLoadException(string.Format("The module type {0} could not be found.", assemblyQualifiedName));
        }
    }
}
