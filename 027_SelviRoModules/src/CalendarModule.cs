/*
 * Wires the calendar feature into the Prism container and AutoMapper. It adds maps from calendar
 * DTOs and the user profile, registers two calendar pages with their view models for navigation,
 * and registers the calendar service, service client and a menu builder. Each override adds its
 * own entries first and then calls the base implementation, so the base class's registrations
 * still run.
 */
using AutoMapper;
using SelviRo.Calendar.DTOs;
using SelviRo.Calendar.ServiceClients;
using SelviRo.Calendar.Services;
using SelviRo.Calendar.ViewModels;
using SelviRo.Calendar.Views;
using SelviRo.Core;
using SelviRo.Core.Models;
using SelviRo.Core.Services;
using Prism.Ioc;

namespace SelviRo.Modules
{
    public class CalendarModule : VelberelModuleBase
    {
        public override void RegisterMappings(IMapperConfigurationExpression expression)
        {
            // The source name differs from the target only in letter case, so this pair is named
            // explicitly.
            expression.CreateMap<CalendarCategoryDTO, CalendarCategoryModel>()
                .ForMember(tar => tar.NoOfDaysDefaultNotification,
                           act => act.MapFrom(src => src.NoofDaysDefaultNotification));

            expression.CreateMap<CalendarDetailResponseDTO, CalendarDetailModel>()
                      .ForMember(tar => tar.CalendarCategories,
                                 act => act.MapFrom(src => src.ListCalendarCategoryDTO))
                      .ForMember(tar => tar.UserCategories,
                                 act => act.MapFrom(src => src.ListUserCategoryDTO));

            // The request takes a number for the profile's boolean flag: true maps to 1 and false
            // maps to 0.
            expression.CreateMap<MyProfile, CalendarNotificationRequestDTO>()
                      .ForMember(tar => tar.ReceiveStatements,
                                 act => act.MapFrom(src => src.ReceiveStatements ? 1 : 0));

            base.RegisterMappings(expression);
        }


        public override void RegisterNavigation(IContainerRegistry registry)
        {
            registry.RegisterForNavigation<CalendarPage, CalendarViewModel>();
            registry.RegisterForNavigation<EventDetailsPage, EventDetailsViewModel>();
            base.RegisterNavigation(registry);
        }

        public override void RegisterServices(IContainerRegistry registry)
        {
            // The registration is named, so this builder is resolved by that key alongside any
            // other IMenuBuilder registrations.
            registry.Register<IMenuBuilder, CalendarMenuBuilder>("CalendarMenuBuilder");
            registry.Register<ICalendarService, CalendarService>();
            registry.Register<ICalendarServiceClient, CalendarServiceClient>();

            base.RegisterServices(registry);
        }

    }
}
