/*
 * Wires the message center into the app's Prism container and AutoMapper setup. The two maps have
 * no member rules, so only properties with matching names are copied. Each method calls the base
 * implementation after adding its own entries.
 */
using AutoMapper;
using SelviRo.Core;
using SelviRo.Core.Services;
using SelviRo.MessageCenter.Models;
using SelviRo.MessageCenter.ServiceClients;
using SelviRo.MessageCenter.Services;
using SelviRo.MessageCenter.ViewModels;
using SelviRo.MessageCenter.Views;
using Prism.Ioc;

namespace SelviRo.Modules
{
    /// <summary>
    /// Adds the message center mappings, its five pages, menu entry and service with its client.
    /// </summary>
    public class MessageCenterModule : VelberelModuleBase
    {
        public override void RegisterMappings(IMapperConfigurationExpression expression)
        {
            expression.CreateMap<GetMessageAttachmentDetailResponseDTO, GetMessageAttachmentDetailsModel>();
            expression.CreateMap<MessagesCountResponseDTO, MessagesCountResponseModel>();

            base.RegisterMappings(expression);
        }

        public override void RegisterNavigation(IContainerRegistry registry)
        {
            // Prism keys each route by the page type name, so every page here gets its own
            // navigation name.
            registry.RegisterForNavigation<MessageCenterPage, MessageCenterViewModel>();

            registry.RegisterForNavigation<MessageCenterComposePage, MessageCenterComposeViewModel>();
            // The reply page reuses the compose page's view model type, so replying and composing
            // share one logic class but keep separate routes.
            registry.RegisterForNavigation<MessageCenterReplyPage, MessageCenterComposeViewModel>();

            registry.RegisterForNavigation<MessageDetailsPage, MessageDetailsViewModel>();
            registry.RegisterForNavigation<AttachmentViewerPage, AttachmentViewerViewModel>();

            base.RegisterNavigation(registry);
        }


        public override void RegisterServices(IContainerRegistry registry)
        {
            registry.Register<IMenuBuilder, MessageCenterMenuBuilder>("MessageCenterMenuBuilder");

            // With a transient registration, each resolve creates a new service. The service
            // client is bound the same way below.
            registry.Register<IMessageCenterService, MessageCenterService>();

            registry.Register<IMessagesServiceClient, MessagesServiceClient>();

            base.RegisterServices(registry);
        }
    }
}
