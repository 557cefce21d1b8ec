/*
 * Configures the app's shared layer for Prism and AutoMapper: maps from shared DTOs and message
 * types to models, navigation routes for the general pages, and bindings for the common services.
 * Each override adds its own entries and then calls the base implementation.
 */
using AutoMapper;
using SelviRo.Core;
using SelviRo.Core.DTOs;
using SelviRo.Core.Extensions;
using SelviRo.Core.Logging;
using SelviRo.Core.Models;
using SelviRo.Core.Services;
using SelviRo.Core.ServiceClients;
using SelviRo.Core.ViewModels;
using SelviRo.Core.Views;
using Prism.Ioc;
using Xamarin.Forms;

namespace SelviRo.Modules
{
    public sealed class CoreModule : VelberelModuleBase
    {
        public override void RegisterMappings(IMapperConfigurationExpression expression)
        {
            // These maps have no member rules, so AutoMapper copies only the properties whose
            // names match between source and target.
            expression.CreateMap<UserCategoryDTO, UserCategoryModel>();
            expression.CreateMap<StateDTO, StateModel>();
            expression.CreateMap<ValidationMessage, ValidationMessageModel>();
            expression.CreateMap<ExceptionMessage, ExceptionMessageModel>();

            base.RegisterMappings(expression);
        }

        public override void RegisterNavigation(IContainerRegistry registry)
        {
            // This page is registered without a view model, so navigation paths can wrap pages in
            // a Xamarin.Forms navigation stack.
            registry.RegisterForNavigation<NavigationPage>();

            registry.RegisterForNavigation<TabbedItemsPage, TabbedItemsViewModel>();
            registry.RegisterForNavigation<AddNotePage, AddNoteViewModel>();
            registry.RegisterForNavigation<AttachmentPage, AttachmentViewModel>();

            base.RegisterNavigation(registry);
        }

        public override void RegisterServices(IContainerRegistry registry)
        {
            // Every resolution of IApiService gets this one singleton instance; the transient
            // registrations below create a new object on each resolve.
            registry.RegisterSingleton<IApiService, ApiService>();
            // Each module adds its own IMenuBuilder under a distinct name, so these registrations
            // coexist instead of replacing one another.
            registry.Register<IMenuBuilder, SignOffMenuBuilder>("SignOffMenuBuilder");

            registry.Register<ILogger, DefaultLogger>();

            registry.Register<IResponseStatusCodeService, ResponseStatusCodeService>();
            registry.Register<IEncryptionService, EncryptionService>();
            registry.Register<IDialogService, DialogService>();
            registry.Register<IEventService, EventService>();

            registry.Register<IExceptionLogServiceClient, ExceptionLogServiceClient>();
            registry.Register<IExceptionLogService, ExceptionLogService>();
            registry.Register<IExceptionHandlingService, ExceptionHandlingService>();
            registry.Register<IUserDataService, UserDataService>();
            
            base.RegisterServices(registry);
        }
    }
}
