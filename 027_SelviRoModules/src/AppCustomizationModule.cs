/*
 * Registers the app customization service and its service client in the Prism container, then lets
 * the base module add its own registrations.
 */
using SelviRo.Core;
using Prism.Ioc;
using SelviRo.AppCustomization.ServiceClients;
using SelviRo.AppCustomization.Services;
using SelviRo.Core.Services;

namespace SelviRo.Modules
{
	public class AppCustomizationModule : VelberelModuleBase
	{
		public override void RegisterServices(IContainerRegistry registry)
		{
			registry.Register<IAppCustomizationService, AppCustomizationService>();
			registry.Register<IAppCustomizationServiceClient, AppCustomizationServiceClient>();
			base.RegisterServices(registry);
		}
	}
}
