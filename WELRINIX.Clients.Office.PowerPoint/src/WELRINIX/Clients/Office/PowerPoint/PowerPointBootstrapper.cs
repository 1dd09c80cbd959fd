/*
 * Builds the Prism module catalog for the PowerPoint add-in from a XAML resource embedded in this
 * assembly, using the shared helper.
 */
using Microsoft.Practices.Prism.Modularity;
using WELRINIX.Clients.Office.Common;
using System.Reflection;

namespace WELRINIX.Clients.Office.PowerPoint
{
    public class PowerPointBootstrapper : BootstrapperBase
    {
		protected override IModuleCatalog CreateModuleCatalog()
		{
			return CommonUtilities.GetModuleCatalog(Assembly.GetExecutingAssembly(), "WELRINIX.Clients.Office.PowerPoint.Resources.PowerPointModules.xaml");
		}
    }
}
