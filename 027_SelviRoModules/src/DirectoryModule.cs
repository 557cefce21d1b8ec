/*
 * Adds the directory feature to the container: a navigation route for its page, a named menu
 * builder, and transient bindings for its service and service client. It defines no mappings.
 */
using SelviRo.Core;
using SelviRo.Core.Services;
using SelviRo.Directory.Services;
using SelviRo.Directory.ServiceClients;
using SelviRo.Directory.ViewModels;
using SelviRo.Directory.Views;
using Prism.Ioc;

namespace SelviRo.Modules
{
    public class DirectoryModule : VelberelModuleBase
    {
        public override void RegisterNavigation(IContainerRegistry registry)
        {
            registry.RegisterForNavigation<DirectoryPage, DirectoryViewModel>();

            base.RegisterNavigation(registry);
        }


        public override void RegisterServices(IContainerRegistry registry)
        {
            // The name keeps this builder from replacing the other modules' IMenuBuilder
            // registrations.
            registry.Register<IMenuBuilder, DirectoryMenuBuilder>("DirectoryMenuBuilder");

            registry.Register<IDirectoryService, DirectoryService>();

            registry.Register<IDirectoryServiceClient, DirectoryServiceClient>();

            base.RegisterServices(registry);
        }
    }
}
