/*
 * Registers the violations feature. AutoMapper maps turn violation DTOs into models, including the
 * attachment, note and sub-description types. The list, details and note pages are bound for
 * navigation, and the violation service and client are registered. Each method adds its entries
 * before calling the base.
 */
using SelviRo.Core;
using SelviRo.Core.Services;
using SelviRo.Violations.DTOs;
using SelviRo.Violations.Models;
using SelviRo.Violations.ServiceClients;
using SelviRo.Violations.Services;
using SelviRo.Violations.ViewModels;
using SelviRo.Violations.Views;
using Prism.Ioc;


namespace SelviRo.Modules
{
    public class ViolationsModule : VelberelModuleBase
    {
        public override void RegisterMappings(AutoMapper.IMapperConfigurationExpression expression)
        {
            expression.CreateMap<ViolationsListDTO, ViolationListModel>();
            expression.CreateMap<ViolationDetailResponseDTO, ViolationDetailResponseModel>();
            expression.CreateMap<ViolationsNoteResponseDTO, ViolationsNoteResponseModel>();
            expression.CreateMap<ViolationAttachmentResponseDTO, ViolationAttachmentResponseModel>();
            // Even this request type maps from DTO to model; this file declares no model-to-DTO
            // map.
            expression.CreateMap<ViolationAttachmentRequestDTO, ViolationAttachmentRequestModel>();
            expression.CreateMap<SubViolationDescriptionDTO, SubViolationDescriptionModel>();
            // The destination name differs from the DTO's, which does not matter here. CreateMap
            // pairs the types explicitly, and convention matching applies only to member names.
            expression.CreateMap<ViolationAttachmentDetailResponseDTO, ViolationsAttachmentDetails>();
            expression.CreateMap<ViolationsResponseDTO, ViolationsResponseModel>();
            base.RegisterMappings(expression);
        }

        public override void RegisterNavigation(IContainerRegistry registry)
        {
            registry.RegisterForNavigation<ViolationsPage, ViolationViewModel>();
            registry.RegisterForNavigation<ViolationDetailsPage, ViolationDetailsViewModel>();
            registry.RegisterForNavigation<ViolationViewNotePage, ViolationViewNoteViewModel>();

            base.RegisterNavigation(registry);
        }

        public override void RegisterServices(IContainerRegistry registry)
        {
            registry.Register<IMenuBuilder, ViolationsMenuBuilder>("ViolationsMenuBuilder");
            // The implementation class is ViolationService while the interface is
            // IViolationsService. Resolution goes by the registered pair, so the names need not
            // agree.
            registry.Register<IViolationsService, ViolationService>();
            registry.Register<IViolationsServiceClient, ViolationsServiceClient>();

            base.RegisterServices(registry);
        }
    }
}
