/*
 * Registers the profile feature at module startup. AutoMapper maps carry data both ways: response
 * DTOs become models, while request models and MyProfile become request DTOs. Fifteen pages,
 * covering profile details, email, notifications, list opt-out and property addresses, are bound
 * to view models. The profile and communication-preference services are singletons, while the
 * other services resolve a fresh instance each time.
 */
using SelviRo.Core;
using SelviRo.Core.DTOs;
using SelviRo.Core.Models;
using SelviRo.Core.Models.Common;
using SelviRo.Core.Services;
using SelviRo.Profile.DTOs;
using SelviRo.Profile.DTOs.ArcEmail;
using SelviRo.Profile.Models;
using SelviRo.Profile.Models.ArcEmail;
using SelviRo.Profile.Models.Notification;
using SelviRo.Profile.ServiceClients;
using SelviRo.Profile.Services;
using SelviRo.Profile.ViewModels;
using SelviRo.Profile.ViewModels.ArcEmail;
using SelviRo.Profile.ViewModels.PropertyAddress;
using SelviRo.Profile.Views;
using SelviRo.Profile.Views.ArcEmail;
using SelviRo.Profile.Views.PropertyAddress;
using Prism.Ioc;

namespace SelviRo.Modules
{
    public class ProfileModule : VelberelModuleBase
    {
        public override void RegisterMappings(AutoMapper.IMapperConfigurationExpression expression)
        {
            expression.CreateMap<ARCEmailNotificationDetailsResponseDTO, ARCEmailNotificationDetailsResponseModel>();
            expression.CreateMap<ARCEmailNotificationRequestModel, ARCEmailNotificationRequestDTO>();
            expression.CreateMap<ARCEmailNotificationResponseDTO, ARCEmailNotificationResponseModel>();
            // Convention mapping matches by name only, so Text has to be pulled explicitly from
            // the DTO's HelpText member. Without this line, Text would not be filled from
            // HelpText.
            expression.CreateMap<HelpTextDTO, HelpText>()
                .ForMember(tar => tar.Text, act => act.MapFrom(src => src.HelpText));
            // Builds a phone-number request DTO straight from the MyProfile model, copying only
            // the members whose names match.
            expression.CreateMap<MyProfile, PhoneNumberRequestDTO>();
            expression.CreateMap<InterestGroupDTO, MyProfileInterestGroup>();
            expression.CreateMap<PhoneNumberDTO, PhoneNumberModel>();
            expression.CreateMap<PhoneDetailResponseDTO, PhoneDetailModel>();
            expression.CreateMap<MembershipListOptoutResponseDTO, MembershipListOptoutModel>();
            // This is the outgoing half of the membership opt-out pair: a request model becomes
            // the DTO that is sent.
            expression.CreateMap<MembershipListOptoutDetailsRequestModel, MembershipListOptoutDetailsRequestDTO>();
            expression.CreateMap<MembershipListOptoutDetailsResponseDTO, MembershipOptOutDetailsResponseModel>();
            base.RegisterMappings(expression);
        }
        public override void RegisterNavigation(IContainerRegistry registry)
        {
            registry.RegisterForNavigation<MyProfilePage, MyProfileViewModel>();
            registry.RegisterForNavigation<MyProfileTenantLoginsPage, MyProfileTenantLoginsViewModel>();
            registry.RegisterForNavigation<MyProfileInterestGroupsPage, MyProfileInterestGroupsViewModel>();
            registry.RegisterForNavigation<CommunicationPreferencesPage, CommunicationPreferencesViewModel>();
            registry.RegisterForNavigation<MyProfileBillingInformationPage, MyProfileBillingInformationViewModel>();
            registry.RegisterForNavigation<MyProfileNotificationsPage, MyProfileNotificationsViewModel>();
            registry.RegisterForNavigation<MyProfileChangeEmailPasswordPage, MyProfileChangeEmailPasswordViewModel>();
            registry.RegisterForNavigation<ProfileUpdatePage, ProfileUpdateViewModel>();
            registry.RegisterForNavigation<AddAccountPage, AddAccountViewModel>();
            registry.RegisterForNavigation<MyProfileMembershipListOptOutPage, MyProfileMembershipListOptOutViewModel>();
            registry.RegisterForNavigation<MyProfileARCEmailNotificationsPage, MyProfileARCEmailNotificationsViewModel>();
            // This view model type carries a "PageViewModel" suffix, unlike its neighbours. The
            // navigation key still comes from the page type, so it is MyProfileManageEmailPage.
            registry.RegisterForNavigation<MyProfileManageEmailPage, MyProfileManageEmailPageViewModel>();
            registry.RegisterForNavigation<PropertyAddressesPage, PropertyAddressesViewModel>();
            registry.RegisterForNavigation<PropertyAddressDetailPage, PropertyAddressDetailViewModel>();
            registry.RegisterForNavigation<NewPropertyAddressPage, NewPropertyAddressViewModel>();
            base.RegisterNavigation(registry);
        }
        public override void RegisterServices(IContainerRegistry registry)
        {
            // As a singleton, one ProfileService instance and any state it holds is shared by
            // every page that resolves IProfileService.
            registry.RegisterSingleton<IProfileService, ProfileService>();
            // The name keeps this menu builder distinct from the other modules' IMenuBuilder
            // registrations.
            registry.Register<IMenuBuilder, ProfileMenuBuilder>("ProfileMenuBuilder");
            registry.Register<IProfileServiceClient, ProfileServiceClient>();
            registry.Register<IManageEmailService, ManageEmailService>();
            registry.Register<IPropertyAddressService, PropertyAddressService>();
            registry.Register<IBillingInformationService, BillingInformationService>();
            // Also a singleton, so whatever state this service holds persists across page visits
            // for the container's lifetime.
            registry.RegisterSingleton<ICommunicationPreferencesService, CommunicationPreferencesService>();
            base.RegisterServices(registry);
        }
    }
}
