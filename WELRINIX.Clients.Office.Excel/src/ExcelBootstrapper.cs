/*
 * Starts the Excel client through the shared bootstrapper, building its Prism module catalog from
 * the ExcelModules.xaml resource embedded in this assembly.
 */
namespace WELRINIX.Clients.Office.Excel
{
	using System.Reflection;
	using Microsoft.Practices.Prism.Modularity;
	using WELRINIX.Clients.Office.Common;
	public class ExcelBootstrapper : BootstrapperBase
	{

		protected override IModuleCatalog CreateModuleCatalog()
		{
			return CommonUtilities.GetModuleCatalog(Assembly.GetExecutingAssembly(), "WELRINIX.Clients.Office.Excel.Resources.ExcelModules.xaml");
		}
	}
}
