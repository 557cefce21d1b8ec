/*
 * Adds the news feature: one AutoMapper map from the shared message DTO to the news model, two
 * page routes, a named menu builder, and transient service and client bindings.
 */
using AutoMapper;
using SelviRo.Common.Models;
using SelviRo.Core;
using SelviRo.Core.DTOs;
using SelviRo.Core.Services;
using SelviRo.News.Services.ServiceClients;
using SelviRo.News.Services.Services;
using SelviRo.News.ViewModels;
using SelviRo.News.Views;
using Prism.Ioc;

namespace SelviRo.Modules
{
    public class NewsModule : VelberelModuleBase
    {
        public override void RegisterMappings(IMapperConfigurationExpression expression)
        {
            // ShouldShowDates is the negation of IsNotShowDateOnHO: a source value of true gives
            // false, and false gives true. Other members map by name.
            expression.CreateMap<ListMessageDetailDTO, News.Models.NewsMessage>()
                .ForMember(tar => tar.ShouldShowDates, act => act.MapFrom(src => !src.IsNotShowDateOnHO));

            base.RegisterMappings(expression);
        }

        public override void RegisterNavigation(IContainerRegistry registry)
        {
            registry.RegisterForNavigation<NewsDetailsPage, NewsDetailsViewModel>();
            registry.RegisterForNavigation<NewsPage, NewsViewModel>();

            base.RegisterNavigation(registry);
        }

        public override void RegisterServices(IContainerRegistry registry)
        {
            // The News.Services types carry their namespace prefix because no using directive
            // brings that namespace in. Inside SelviRo.Modules, News resolves to SelviRo.News.
            registry.Register<IMenuBuilder, News.Services.NewsMenuBuilder>("NewsMenuBuilder");

            registry.Register<News.Services.INewsService, NewsService>();

            registry.Register<News.Services.ServiceClients.INewsServiceClient, NewsServiceClient>();

            base.RegisterServices(registry);
        }
    }
}
