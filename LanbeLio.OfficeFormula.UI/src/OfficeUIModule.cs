/*
 * Prism module whose initialization registers one shared UserInteractionService as the container's
 * IUserInteractionService.
 */
using LanbeLio.Client;
using Microsoft.Practices.Prism.Regions;
using Microsoft.Practices.Unity;
using LanbeLio.Client.InternalServices.Interfaces;

namespace LanbeLio.OfficeFormula.UI
{
	public class OfficeUIModule : ModuleBase
	{
        public OfficeUIModule(IUnityContainer container, IRegionManager regionManager)
            : base(container, regionManager)
        { }

		public override void Initialize()
		{
			// RegisterInstance keeps this single instance, so every resolve of the interface
			// returns it.
			Container.RegisterInstance<IUserInteractionService>( new UserInteractionService() );
		}
	}
}
