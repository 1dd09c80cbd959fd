/*
 * Extends the shared Prism bootstrapper so that the formula builder module is registered in the
 * module catalog after the base configuration.
 */
using LanbeLio.Client;
using Microsoft.Practices.ServiceLocation;
using Microsoft.Practices.Unity;

namespace LanbeLio.OfficeFormulas.FormulaBuilder
{
    public class PrismBootstrapper : PrismBootstrapperBase
    {
        protected override void ConfigureModuleCatalog()
        {
            base.ConfigureModuleCatalog();

            ModuleCatalog.AddModule(typeof(FormulaBuilderModule));

        }
    }
}
