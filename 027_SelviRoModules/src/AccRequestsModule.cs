/*
 * Sets up the ACC requests feature in three phases on the module. The phases add AutoMapper maps
 * from service DTOs to client models, navigation pairs for its four pages, and the menu builder
 * plus service clients and services in the container. Each phase adds its own entries and then
 * calls the base implementation.
 */
using SelviRo.AccRequests;
using SelviRo.AccRequests.DTOs;
using SelviRo.AccRequests.Models;
using SelviRo.AccRequests.ServiceClients;
using SelviRo.AccRequests.Services;
using SelviRo.AccRequests.Views;
using SelviRo.Core;
using Prism.Ioc;
using AutoMapper;
using SelviRo.AccRequests.ViewModels;
using SelviRo.Core.Models;
using SelviRo.Core.DTOs;
using SelviRo.Core.Services;

namespace SelviRo.Modules
{
    public class AccRequestsModule : VelberelModuleBase
    {
		/// <summary>
		/// Maps with no ForMember rely on AutoMapper matching property names between the DTO and
		/// the model.
		/// </summary>
		public override void RegisterMappings(IMapperConfigurationExpression expression)
		{
			expression.CreateMap<ACCRequestListDTO, ACCRequest>();
			expression.CreateMap<ACCRequestResponseDTO, AccRequestsDetailsResponseModel>();
			expression.CreateMap<ACCRequestAttachmentDetailResponseDTO, AccRequestAttachmentDetailsModel>();
			expression.CreateMap<ACCRequestTypeDTO, ACCRequestType>();
			expression.CreateMap<ACCStatusDTO, ACCStatusTypeModel>();
			expression.CreateMap<ACCRequestStatusTypeResponseDTO, ACCRequestStatusTypeResponseModel>();
			expression.CreateMap<ACCRequestResponseNoteDTO, ACCRequestResponseModel>();
			expression.CreateMap<ACCRequestTempResponseDTO, ACCRequestTempResponseModel>();
			expression.CreateMap<CustomACCRequestStatusDTO, CustomACCRequestStatus>();
			expression.CreateMap<CustomAccRequestFieldDTO, CustomAccRequestField>();
			// The custom field and status collections have different names on each side, so they
			// are mapped explicitly. Their elements use the field and status maps above, so a DTO
			// carrying two custom fields yields a model with two CustomAccRequestField items.
			expression.CreateMap<CustomACCTemplateResponseDTO, CustomACCTemplateResponse>()
				.ForMember(tar => tar.CustomFields, act => act.MapFrom(src => src.LstCustomAccFieldsDTO))
				.ForMember(tar => tar.CustomStatus, act => act.MapFrom(src => src.LstCustomACCRequestStatusDTO));

			// The message lists get a Response suffix on the model, so name matching alone would
			// leave them unset.
			expression.CreateMap<RevoPayResponseDTO, RevoPayResponseModel>()
			.ForMember(tar => tar.ValidationMessagesResponse, act => act.MapFrom(src => src.ValidationMessages))
			.ForMember(tar => tar.ExceptionMessagesResponse, act => act.MapFrom(src => src.ExceptionMessages));

			expression.CreateMap<PolicyAgreementResponseDTO, PolicyAgreementResponseModel>();

			base.RegisterMappings(expression);
		}

        public override void RegisterNavigation(IContainerRegistry registry)
        {
            registry.RegisterForNavigation<AccRequestsDetailsPage, AccRequestDetailsViewModel>();
            registry.RegisterForNavigation<AccRequestsNotePage, AccRequestNotePageViewModel>();
            registry.RegisterForNavigation<AccRequestsPage, AccRequestsViewModel>();
            registry.RegisterForNavigation<NewAccRequestPage, NewAccRequestViewModel>();
            base.RegisterNavigation(registry);

        }

        public override void RegisterServices(IContainerRegistry registry)
        {
            // The name lets this registration sit beside other modules' IMenuBuilder
            // registrations.
            registry.Register<IMenuBuilder, AccRequestsMenuBuilder>("AccRequestsMenuBuilder");

            registry.Register<IACCRequestServiceClient, AccRequestServiceClient>();
            registry.Register<IACCRequestServices, AccRequestServices>();
            registry.Register<IMiscPaymentServiceClient, MiscPaymentServiceClient>();

            base.RegisterServices(registry);

        }

    }
}
