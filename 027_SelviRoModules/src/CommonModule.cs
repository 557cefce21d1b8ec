/*
 * Sets up one app module in three passes: AutoMapper maps that turn service DTOs into client
 * models (and a few models back into request DTOs), Prism navigation entries that pair each page
 * with its view model, and container bindings from service and service-client interfaces to their
 * implementations. Each override adds its own entries and then calls the base implementation last.
 * Every service here uses Register, so in Prism each resolve gives a new instance rather than a
 * shared one.
 */
using AutoMapper;
using SelviRo.Common.DTOs.Account;
using SelviRo.Common.Models.Contact;
using SelviRo.Config.Models;
using SelviRo.Config.Services;
using SelviRo.Core;
using SelviRo.Core.DTOs;
using SelviRo.Core.Models;
using SelviRo.Core.Services;
using Prism.Ioc;
using SelviRo.Common.Services;
using SelviRo.Common.Services.About;
using SelviRo.Common.ServiceClients;
using SelviRo.Common.Services.Contact;
using SelviRo.Common.Views.Contact;
using SelviRo.Common.ViewModels.Contact;
using SelviRo.Common.Views.CustomContent;
using SelviRo.Common.ViewModels.CustomContent;
using SelviRo.Common.Services.Login;
using SelviRo.Common.Services.Registration;
using SelviRo.Common.Services.Ledger;
using SelviRo.Common.Views.Login;
using SelviRo.Common.ViewModels.Login;
using SelviRo.Common.Views.Registration;
using SelviRo.Common.ViewModels.Registration;
using SelviRo.Common.Views.Account;
using SelviRo.Common.ViewModels.Account;
using SelviRo.Common.ViewModels.OnBoarding;
using SelviRo.Common.Views.OnBoarding;
using SelviRo.Common.Views.About;
using SelviRo.Common.Views;
using SelviRo.Common.ViewModels.About;
using SelviRo.Core.ViewModels;
using SelviRo.Common.Models.Registration;

namespace SelviRo.Modules
{
    public class CommonModule : VelberelModuleBase
    {
        /// <summary>
        /// Properties whose names match on both sides map by AutoMapper convention, so ForMember
        /// appears only where a name differs or a nested list must be renamed.
        /// </summary>
        public override void RegisterMappings(IMapperConfigurationExpression expression)
        {
            expression.CreateMap<ContactInformationResponseDTO, ContactInfo>();
            // The company DTO puts a ManagementCompany prefix on every field (the name field is
            // spelled ManagementCompnayName), so each target property is wired explicitly;
            // ContactInfo members not listed still fall back to same-name matching.
            expression.CreateMap<ContactAddressCompanyInfoResponseDTO, ContactInfo>()
                .ForMember(tar => tar.CompanyName, act => act.MapFrom(src => src.ManagementCompnayName))
                .ForMember(tar => tar.Address1, act => act.MapFrom(src => src.ManagementCompanyAddress1))
                .ForMember(tar => tar.Address2, act => act.MapFrom(src => src.ManagementCompanyAddress2))
                .ForMember(tar => tar.EmailAddress, act => act.MapFrom(src => src.ManagementCompanyEmail))
                .ForMember(tar => tar.CompanyPhone, act => act.MapFrom(src => src.ManagementCompanyPhone))
                .ForMember(tar => tar.CompanyCity, act => act.MapFrom(src => src.ManagementCompanyCity))
                .ForMember(tar => tar.CompanyState, act => act.MapFrom(src => src.ManagementCompanyState))
                .ForMember(tar => tar.CompanyZip, act => act.MapFrom(src => src.ManagementCompanyZip));

            // This element map is needed so the two list MapFrom calls below can convert each
            // WSCCTDocumentsMobileAppListDTO item into a WSCCTDocumentsMobileAppListModel.
            expression.CreateMap<WSCCTDocumentsMobileAppListDTO, WSCCTDocumentsMobileAppListModel>();
            expression.CreateMap<CustomContentResponseDTO, CustomContentResponseModel>()
                .ForMember(tar => tar.WSCCTDocumentsMobileAppCustomContentList, act => act.MapFrom(src => src.WSCCTDocumentsMobileAppListDTO));
            // Same list rename as the map above, applied to the response for a single item by ID.
            expression.CreateMap<CustomcontentByIDResponse, CustomcontentByIDResponseModel>()
                .ForMember(tar => tar.WSCCTDocumentsMobileAppCustomContentList, act => act.MapFrom(src => src.WSCCTDocumentsMobileAppListDTO));


            /* Ledger */
            expression.CreateMap<AccountInformationDetail, LedgerTransaction>()
                .ForMember(tar => tar.Description, act => act.MapFrom(src => src.Descr))
                .ForMember(tar => tar.TransactionDate, act => act.MapFrom(src => src.Trandate))
                ;

            // Together with the next map, this lets a switch-list item become an
            // AdditionalProperty and then a SwitchAccountDTO.
            expression.CreateMap<SwitchLstAddionalProperty, AdditionalProperty>();
            expression.CreateMap<AdditionalProperty, SwitchAccountDTO>();

            // Maps in both directions, so an Account can be turned into a request DTO and that DTO
            // shape converted back into an Account.
            expression.CreateMap<Account, AdditionalAccountRequestDTO>();
            expression.CreateMap<AdditionalAccountRequestDTO, Account>();

            expression.CreateMap<AccountDeletionResposeDTO, AccountDeletionResposeModel>();

            expression.CreateMap<AssociationDTO, AssociationModel>();
            // The LstAssociation items are converted with the AssociationDTO map on the line
            // above.
            expression.CreateMap<AssociationsResponseDTO, AssociationsResponseModel>()
                .ForMember(tar => tar.LstAssociation, act => act.MapFrom(src => src.LstAssociation));

            /*Registration*/
            expression.CreateMap<RegistrationFormDetailsModel, RegistrationRequestDTO>();
            expression.CreateMap<RegistrationResponseDTO, RegistrationDetailsResponse>();
            base.RegisterMappings(expression);
        }

        /// <summary>
        /// Each call registers a page with the view model Prism attaches to it, so navigating to
        /// the page by its registered name (by default the page type name) creates both.
        /// </summary>
        public override void RegisterNavigation(IContainerRegistry registry)
        {
            registry.RegisterForNavigation<AboutAppPage, AboutAppViewModel>();
            registry.RegisterForNavigation<ContactUsPage, ContactUsViewModel>();
            registry.RegisterForNavigation<ContactInfoPage, ContactInfoViewModel>();
            registry.RegisterForNavigation<MainMenuPage, MainMenuViewModel>();

            registry.RegisterForNavigation<CustomContentDetailsPage, CustomContentDetailsViewModel>();

            registry.RegisterForNavigation<OnBoardingPage, OnBoardingViewModel>();

            registry.RegisterForNavigation<LoginPage, LoginViewModel>();
            registry.RegisterForNavigation<RegistrationPage, RegistrationViewModel>();
            registry.RegisterForNavigation<RegistrationConfirmationPage, RegistrationConfirmationViewModel>();

            registry.RegisterForNavigation<AccountInfoPage, AccountInfoViewModel>();
            registry.RegisterForNavigation<SwitchAccountPage, SwitchAccountViewModel>();
            base.RegisterNavigation(registry);
        }

        public override void RegisterServices(IContainerRegistry registry)
        {
            // Register is transient in Prism: the container creates a new object on every resolve
            // and shares no instance between consumers.
            registry.Register<IBiometricLoginService, BiometricLoginService>();
            registry.Register<IVersionService, AppStoreVersionChecker>();
            registry.Register<IAboutAppService, AboutAppService>();
            registry.Register<IAboutServiceClient, AboutServiceClient>();
            // The name lets several IMenuBuilder implementations coexist; ContentHubModule adds
            // another one under a different name.
            registry.Register<IMenuBuilder, ContactMenuBuilder>("ContactMenuBuilder");

            registry.Register<IContactInfoService, ContactInfoService>();
            registry.Register<IContactUsService, ContactUsService>();

            registry.Register<IContactUsServiceClient, ContactUsServiceClient>();
            registry.Register<IContactInfoServiceClient, ContactInfoServiceClient>();
            registry.Register<ICustomContentService, CustomContentService>();
            registry.Register<ICustomContentServiceClient, CustomContentServiceClient>();

            registry.Register<IAccountService, AccountService>();
            registry.Register<IAccountHelper, AccountHelper>();

            registry.Register<IAccountServiceClient, AccountServiceClient>();
            // ILoginService resolves to the same AccountService class as IAccountService, but
            // because both are transient, each resolve of either interface gets its own instance.
            registry.Register<ILoginService, AccountService>();
            registry.Register<ILoginServiceClient, LoginServiceClient>();
            registry.Register<IResetPasswordServiceClient, ResetPasswordServiceClient>();
            registry.Register<IResetPasswordService, ResetPasswordService>();
            registry.Register<IRegistrationService, RegistrationService>();
            registry.Register<IRegistrationServiceClient, RegistrationServiceClient>();

            registry.Register<ILedgerService, LedgerService>();
            base.RegisterServices(registry);
        }
    }
}
