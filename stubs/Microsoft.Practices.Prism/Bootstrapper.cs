// Stand-in for Prism 4's Bootstrapper and IActiveAware (Microsoft.Practices.Prism). The shell type is
// WindowsBase's DependencyObject, as the callers override it; nothing here creates WPF objects.
using System;
using System.Windows;
using Microsoft.Practices.Prism.Modularity;

namespace Microsoft.Practices.Prism
{
    /// <summary>Sets up an application: module catalog, container, shell, modules.</summary>
    public abstract class Bootstrapper
    {
        protected IModuleCatalog ModuleCatalog { get; set; }

        protected DependencyObject Shell { get; set; }

        public abstract void Run();

        protected virtual IModuleCatalog CreateModuleCatalog() => new ModuleCatalog();

        protected virtual void ConfigureModuleCatalog()
        {
        }

        protected abstract DependencyObject CreateShell();

        protected virtual void InitializeShell()
        {
        }

        protected virtual void InitializeModules()
        {
        }
    }

    public interface IActiveAware
    {
        bool IsActive { get; set; }

        event EventHandler IsActiveChanged;
    }
}

namespace Microsoft.Practices.Prism.PubSubEvents
{
    // Callers import this namespace; the stand-in has nothing of its own to put here.
    internal static class NamespaceAnchor
    {
    }
}
