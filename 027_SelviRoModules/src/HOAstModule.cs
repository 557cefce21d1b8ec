/*
 * Adds the HOAst page route and its named menu builder; the module registers no mappings or
 * services beyond these.
 */
using SelviRo.Core;
using SelviRo.Core.Services;
using SelviRo.HOAst.Services;
using SelviRo.HOAst.ViewModels;
using SelviRo.HOAst.Views;
using Prism.Ioc;

namespace SelviRo.Modules
{
    public class HOAstModule : VelberelModuleBase
    {
        public override void RegisterNavigation(IContainerRegistry registry)
        {
            registry.RegisterForNavigation<HOAstPage, HOAstViewModel>();

            base.RegisterNavigation(registry);
        }

        public override void RegisterServices(IContainerRegistry registry)
        {
            // The name keeps this builder alongside the other modules' IMenuBuilder registrations
            // instead of replacing them.
            registry.Register<IMenuBuilder, HOAstMenuBuilder>("HOAstMenuBuilder");

            base.RegisterServices(registry);
        }
    }
}
