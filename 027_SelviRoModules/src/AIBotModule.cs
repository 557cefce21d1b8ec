/*
 * Plugs the AI bot feature into the Prism container: its page and view model for navigation, then
 * its menu builder and bot service.
 */
using SelviRo.AIBot.Services;
using SelviRo.AIBot.Views;
using SelviRo.Core;
using Prism.Ioc;
using SelviRo.AIBot.ViewModels;
using SelviRo.Core.Services;

namespace SelviRo.Modules
{
    public class AIBotModule : VelberelModuleBase
    {
        public override void RegisterNavigation(IContainerRegistry registry)
        {
            registry.RegisterForNavigation<AIBotPage, AIBotViewModel>();
            base.RegisterNavigation(registry);

        }

        public override void RegisterServices(IContainerRegistry registry)
        {
            // The name lets this menu builder sit beside other modules' IMenuBuilder
            // implementations without replacing them.
            registry.Register<IMenuBuilder, AIBotMenuBuilder>("AIBotMenuBuilder");
            registry.Register<IAIBotService, AIBotService>();

            base.RegisterServices(registry);

        }

    }
}
