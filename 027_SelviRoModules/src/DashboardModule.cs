/*
 * Adds the dashboard feature: one AutoMapper map from the user-profile response to the dashboard
 * model, a named menu builder, the dashboard service and client, and the page route.
 */
using AutoMapper;
using SelviRo.Core;
using SelviRo.Core.Services;
using SelviRo.Dashboard.Models;
using SelviRo.Dashboard.Services;
using SelviRo.Dashboard.Services.DTOs;
using SelviRo.Dashboard.Services.ServiceClients;
using SelviRo.Dashboard.Services.Services;
using SelviRo.Dashboard.ViewModels;
using SelviRo.Dashboard.Views;
using Prism.Ioc;

namespace SelviRo.Modules
{
    public class DashboardModule : VelberelModuleBase
    {
        public override void RegisterMappings(IMapperConfigurationExpression expression)
        {
            // Two target counts come from source properties whose names differ
            // (PedningAccReviewCount, BoardVoilationCount), so convention alone would leave them
            // unset. All other members map by matching name.
            expression.CreateMap<UserProfileResponseDTO, DashboardDataModel>()
                .ForMember(tar => tar.PendingAccReviewCount, act => act.MapFrom(src => src.PedningAccReviewCount))
                .ForMember(tar => tar.BoardViolationCount, act => act.MapFrom(src => src.BoardVoilationCount));

            base.RegisterMappings(expression);
        }

        public override void RegisterServices(IContainerRegistry registry)
        {
            registry.Register<IMenuBuilder, DashboardMenuBuilder>("DashboardMenuBuilder");

            registry.Register<IDashboardService, DashboardService>();

            registry.Register<IDashboardServiceClient, DashboardServiceClient>();
            // This registers the page type itself under a name, in addition to its navigation
            // registration below.
            registry.Register<DashboardPage>("DashboardPage");

            base.RegisterServices(registry);
        }

        public override void RegisterNavigation(IContainerRegistry registry)
        {
            registry.RegisterForNavigation<DashboardPage, DashboardViewModel>();

            base.RegisterNavigation(registry);
        }
    }
}
