/*
 * Adds a content-hub menu builder to the container under its own name, so it sits alongside other
 * named IMenuBuilder registrations; this module defines no mappings or pages.
 */
using SelviRo.Common.Services.ContentHub;
using SelviRo.Core;
using SelviRo.Core.Services;
using Prism.Ioc;

namespace SelviRo.Modules
{
    public class ContentHubModule : VelberelModuleBase
    {
        public override void RegisterServices(IContainerRegistry registry)
        {
            registry.Register<IMenuBuilder, ContentHubMenuBuilder>("ContentHubMenuBuilder");
            base.RegisterServices(registry);
        }
    }
}
