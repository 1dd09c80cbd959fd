using System.Windows;
using Microsoft.Practices.Prism.UnityExtensions;

namespace LanbeLio.Client
{
    /// <summary>
    /// Unity bootstrapper of the add-in's modules; the add-in has no shell window of its own.
    /// </summary>
    public abstract class PrismBootstrapperBase : UnityBootstrapper
    {
        protected override DependencyObject CreateShell()
        {
            return null;
        }
    }
}
