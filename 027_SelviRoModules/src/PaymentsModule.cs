/*
 * Wires the payments feature into module startup. AutoMapper maps convert service DTOs to client
 * models and request models back to DTOs. Payment pages are bound to their view models for Prism
 * navigation. Payment services and service clients are registered in the container. Each override
 * adds its own entries before calling the base method.
 */
using SelviRo.Payments.DTOs;
using SelviRo.Payments.Models;
using SelviRo.Payments.Models.ECheck;
using SelviRo.Payments.ServiceClients;
using SelviRo.Payments.Services;
using SelviRo.Payments.ViewModels;
using SelviRo.Payments.ViewModels.Recurring;
using SelviRo.Payments.Views;
using SelviRo.Payments.Views.Recurring;
using SelviRo.Core;
using SelviRo.Core.Services;
using Prism.Ioc;

namespace SelviRo.Modules
{
    public class PaymentsModule : VelberelModuleBase
    {
        public override void RegisterMappings(AutoMapper.IMapperConfigurationExpression expression)
        {
            // A map that only names source and destination copies the members whose names match by
            // AutoMapper convention; most maps here run from response DTOs to models.
            expression.CreateMap<AccountTypeDTO, AccountTypeModel>();
            expression.CreateMap<SubledgerDTO, SubledgerModel>();
            expression.CreateMap<ECheckPaymentResponseDTO, ECheckPaymentResponseModel>();
            expression.CreateMap<PaymentResponseDTO, PaymentResponseModel>();
            expression.CreateMap<ConvenienceFeeResponseDTO, ConvenienceFeeResponseModel>();
            expression.CreateMap<RecurringPaymentResponseDTO, CreditCardPaymentResponseModel>();
            expression.CreateMap<PaymentOptionResponseDTO, PaymentOptionsModel>();
            // This map runs the other way, turning a request model into the DTO that is sent.
            // Amount becomes text through the "N" format, which adds current-culture group
            // separators and two decimals, so 1234.5 becomes "1,234.50" under en-US.
            expression.CreateMap<ECheckRequestModel, PaymentRequestDTO>()
                .ForMember(target => target.Amount, action => action.MapFrom(src => src.Amount.ToString("N")));
            // The three display-text members are ignored, so the mapper never writes them and
            // configuration validation does not report them as unmapped. They keep whatever value
            // RecurringPayment gives them itself.
            expression.CreateMap<RecurringPaymentListItemDTO, RecurringPayment>()
                .ForMember(tar => tar.FrequencyText, act => act.Ignore())
                .ForMember(tar => tar.AmountText, act => act.Ignore())
                .ForMember(tar => tar.CreatedDateText, act => act.Ignore());
            expression.CreateMap<RecurringPaymentListResponseDTO, RecurringPayments>();
            expression.CreateMap<RecurringPaymentEditDTO, RecurringPaymentDetail>();
            // UserVerficationDTO is ignored, so the mapped request leaves it unset and any value
            // must be assigned after mapping.
            expression.CreateMap<RecurringPaymentRequest, RecurringPaymentRequestDTO>()
                .ForMember(tar => tar.UserVerficationDTO, act => act.Ignore());
            base.RegisterMappings(expression);
        }
        public override void RegisterNavigation(IContainerRegistry registry)
        {
            // Each call registers the page under its type name as the navigation key and binds the
            // listed view model to it. One-time and recurring flows get separate pages.
            registry.RegisterForNavigation<PaymentsPage, PaymentsViewModel>();
            registry.RegisterForNavigation<GeneralInfoPage, GeneralInfoViewModel>();
            registry.RegisterForNavigation<OneTimeCreditCardDetailPage, CreditCardDetailViewModel>();
            registry.RegisterForNavigation<RecurringCreditCardDetailPage, RecurringCreditCardViewModel>();
            registry.RegisterForNavigation<OneTimePayabliPage, OneTimePayabliViewModel>();
            registry.RegisterForNavigation<RecurringPayabliPage, RecurringPayabliViewModel>();
            registry.RegisterForNavigation<OneTimeECheckDetailPage, ECheckDetailViewModel>();
            registry.RegisterForNavigation<RecurringECheckDetailPage, RecurringECheckViewModel>();
            registry.RegisterForNavigation<VerificationPage, VerificationViewModel>();
            registry.RegisterForNavigation<ConfirmationPage, ConfirmationViewModel>();
            registry.RegisterForNavigation<RecurringPaymentsPage, RecurringPaymentsViewModel>();
            registry.RegisterForNavigation<RecurringECheckPaymentPage, RecurringECheckPaymentViewModel>();
            registry.RegisterForNavigation<EditFrequencyPage, EditFrequencyViewModel>();
            registry.RegisterForNavigation<NewFrequencyPage, NewFrequencyViewModel>();
            base.RegisterNavigation(registry);
        }
        public override void RegisterServices(IContainerRegistry registry)
        {
            // The name lets one IMenuBuilder registration per module coexist, each resolved by its
            // own key.
            registry.Register<IMenuBuilder, PaymentsMenuBuilder>("PaymentsMenuBuilder");
            // RegisterSingleton makes every resolution share one PaymentService instance and any
            // state it holds. The plain Register calls give a new instance on each resolve.
            registry.RegisterSingleton<IPaymentService, PaymentService>();
            registry.Register<IPaymentServiceClient, PaymentServiceClient>();
            registry.Register<IRecurringPaymentServiceClient, RecurringPaymentServiceClient>();
            registry.Register<IRecurringPaymentService, RecurringPaymentService>();
            registry.Register<IPayabliService, PayabliService>();
            base.RegisterServices(registry);
        }
    }
}
