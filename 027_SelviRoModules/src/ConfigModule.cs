/*
 * Registers the configuration module: it maps the profile and payment-availability DTOs to models,
 * turning numeric flags into booleans, and binds the config service and its client as singletons.
 */
using AutoMapper;
using SelviRo.Config.Models;
using SelviRo.Config.ServiceClients;
using SelviRo.Config.Services;
using SelviRo.Core;
using SelviRo.Core.Models;
using Prism.Ioc;

namespace SelviRo.Modules
{
    public class ConfigModule : VelberelModuleBase
    {
        public override void RegisterMappings(IMapperConfigurationExpression expression)
        {
            expression.CreateMap<PaymentmoduleAvailabilityResponseDTO, PaymentmoduleAvailabilityResponseModel>();
            // IsBroadCastDone is true only when IsBroadcastDone equals exactly 1, so 2 gives
            // false, while AssociationAccessGranted is true for any value above 0, for example 3.
            expression.CreateMap<UserMyProfileResponseDTO, MyProfile>()
                .ForMember(tar => tar.IsBroadCastDone,
                            act => act.MapFrom(src => src.IsBroadcastDone == 1))
                .ForMember(tar => tar.AssociationAccessGranted, act => act.MapFrom(src => src.AssociationAccessGranted > 0));
            base.RegisterMappings(expression);
        }

        public override void RegisterServices(IContainerRegistry registry)
        {
            // As singletons, each has one instance per container, shared by every consumer, unlike
            // the transient registrations in the other modules.
            registry.RegisterSingleton<IConfigServiceClient, ConfigServiceClient>();
            registry.RegisterSingleton<IConfigService, ConfigService>();
            base.RegisterServices(registry);
        }
    }
}
