/*
 * Adds the home owner feature: a page route, a named menu builder, its service and its service
 * client.
 */
using SelviRo.Core;
using SelviRo.Core.Services;
using SelviRo.HomeOwners.Services;
using SelviRo.HomeOwners.ServiceClients;
using SelviRo.HomeOwners.ViewModels;
using SelviRo.HomeOwners.Views;
using Prism.Ioc;

namespace SelviRo.Modules
{
    public class HomeOwnerModule : VelberelModuleBase
    {
        public override void RegisterNavigation(IContainerRegistry registry)
        {
            registry.RegisterForNavigation<HomeOwnersPage, HomeOwnerViewModel>();

            base.RegisterNavigation(registry);
        }

        public override void RegisterServices(IContainerRegistry registry)
        {
            registry.Register<IMenuBuilder, HomeOwnerMenuBuilder>("HomeOwnerMenuBuilder");

            // The service is a singleton shared by every resolution. The client below is
            // transient, so a new client is created each time one is resolved.
            registry.RegisterSingleton<IHomeOwnerService, HomeOwnerService>();

            registry.Register<IHomeOwnerServiceClient, HomeOwnerServiceClient>();

            base.RegisterServices(registry);
        }
    }
}
