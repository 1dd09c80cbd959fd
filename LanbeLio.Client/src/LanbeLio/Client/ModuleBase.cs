using Microsoft.Practices.Prism.Modularity;
using Microsoft.Practices.Prism.Regions;
using Microsoft.Practices.Unity;

namespace LanbeLio.Client
{
    /// <summary>
    /// A Prism module that registers its types with the bootstrapper's container.
    /// </summary>
    public abstract class ModuleBase : IModule
    {
        protected ModuleBase(IUnityContainer container, IRegionManager regionManager)
        {
            Container = container;
            RegionManager = regionManager;
        }

        protected IUnityContainer Container { get; private set; }

        protected IRegionManager RegionManager { get; private set; }

        public abstract void Initialize();
    }
}
