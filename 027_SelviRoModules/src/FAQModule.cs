/*
 * Adds the FAQ feature: a navigation route for its page, a named menu builder and its service. It
 * has no mappings and no service client.
 */
using SelviRo.Core;
using SelviRo.Core.Services;
using SelviRo.FAQs.Services;
using SelviRo.FAQs.ViewModels;
using SelviRo.FAQs.Views;
using Prism.Ioc;

namespace SelviRo.Modules
{
    public class FAQModule : VelberelModuleBase
    {
        public override void RegisterNavigation(IContainerRegistry registry)
        {
            registry.RegisterForNavigation<FAQPage, FAQViewModel>();

            base.RegisterNavigation(registry);
        }

        public override void RegisterServices(IContainerRegistry registry)
        {
            registry.Register<IMenuBuilder, FAQMenuBuilder>("FAQMenuBuilder");

            // This is a singleton, so every resolution shares one FAQ service instance.
            registry.RegisterSingleton<IFAQService, FAQService>();

            base.RegisterServices(registry);
        }
    }
}
