using WELRINIX.Clients.Office.Common;
using Microsoft.Practices.Prism.Modularity;
using System.Reflection;

namespace WELRINIX.Clients.Office.Word
{
    /// <summary>
    /// Provides <see cref="BootstrapperBase"/> hooks for Word.
    /// </summary>
    public class WordBootstrapper : BootstrapperBase
    {
        /// <summary>
        /// Creates the <see cref="IModuleCatalog"/> instance for Word
        /// that will register <see cref="WordModule" /> as a [Prism](https://prismlibrary.github.io/) module.
        /// </summary>
        /// <returns>The <see cref="IModuleCatalog"/> instance for Word.</returns>
        protected override IModuleCatalog CreateModuleCatalog()
        {
            // The module list is read from a resource embedded in this assembly. The name must
            // match that resource's manifest name exactly, including the namespace and folder
            // segments.
            return CommonUtilities.GetModuleCatalog(Assembly.GetExecutingAssembly(), "WELRINIX.Clients.Office.Word.Resources.WordModules.xaml");
        }
    }
}
