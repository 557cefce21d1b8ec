/*
 * Sets up the work-order feature by adding AutoMapper maps from server DTOs and request types to
 * client models, Prism page and view-model pairs for navigation, and container registrations for
 * its menu builder, service client and service. Each override adds its own entries first and then
 * calls the base implementation.
 */
using SelviRo.Core;
using SelviRo.Core.Services;
using SelviRo.WorkOrder.DTOs;
using SelviRo.WorkOrder.Models;
using SelviRo.WorkOrder.ServiceClients;
using SelviRo.WorkOrder.Services;
using SelviRo.WorkOrder.ViewModels;
using SelviRo.WorkOrder.Views;
using Prism;
using Prism.Ioc;
using Xamarin.Forms;

namespace SelviRo.Modules {
    public class WorkOrderModule : VelberelModuleBase {
        public override void RegisterMappings(AutoMapper.IMapperConfigurationExpression expression) {
            // StatusColor and the two row-height members are not filled from the DTO, so marking
            // them ignored keeps AutoMapper's configuration validation from reporting them as
            // unmapped.
            expression.CreateMap<WorkOrderDto, SelviRo.WorkOrder.Models.WorkOrder>()
                .ForMember(tar => tar.StatusColor, act => act.Ignore())
                .ForMember(tar => tar.RowHeightCategory, act => act.Ignore())
                .ForMember(tar => tar.RowHeightMaintainess, act => act.Ignore());

            // The status DTO's member names differ from the model's, so each status member is
            // mapped by hand.
            expression.CreateMap<WOStatusDTO, WorkOrderStatus>()
                  .ForMember(tar => tar.WorkOrderStatusID, act => act.MapFrom(src => src.numWorkOrderStatusID))
                  .ForMember(tar => tar.StatusDescription, act => act.MapFrom(src => src.txtStatusDescr))
                  .ForMember(tar => tar.Closed, act => act.MapFrom(src => src.numClosed));

            // The attachment's Id comes from WorkOrderImageID and its FileExtension from DocType,
            // while the display-text members for size and date stay unset.
            expression.CreateMap<WorkOrderAttachmentRequest, WorkOrderAttachment>()
                .ForMember(tar => tar.Id, act => act.MapFrom(src => src.WorkOrderImageID))
                .ForMember(tar => tar.FileSizeText, act => act.Ignore())
                .ForMember(tar => tar.CreatedDateText, act => act.Ignore())
                .ForMember(tar => tar.FileExtension, act => act.MapFrom(src => src.DocType));

            expression.CreateMap<WorkOrderRequestNote, WorkOrderNote>();

            // Attachment and note lists are copied element by element, using whatever maps are
            // registered for the element types, such as the attachment and note maps above.
            expression.CreateMap<WorkOrderDetailResponseDTO, WorkOrderDetails>()
                .ForMember(tar => tar.WorkOrderAttachments, act => act.MapFrom(src => src.ListWorkOrderAttachment))
                .ForMember(tar => tar.WorkOrderNotes, act => act.MapFrom(src => src.ListWorkOrderNote))
                .ForMember(tar => tar.FullAddress, act => act.Ignore())
                .ForMember(tar => tar.DueDateText, act => act.Ignore())
                .ForMember(tar => tar.FollowUpDateText, act => act.Ignore());

            // FileName takes its value from the differently cased Filename, and FileExtension and
            // Attachment are left for the client to set.
            expression.CreateMap<WorkOrderAttachmentDetailResponseDTO, WorkOrderAttachmentDetails>()
                .ForMember(tar => tar.FileExtension, act => act.Ignore())
                .ForMember(tar => tar.Attachment, act => act.Ignore())
                .ForMember(tar => tar.FileName, act => act.MapFrom(src => src.Filename));

            // Maps with no member rules rely on AutoMapper matching members of the same name.
            expression.CreateMap<WorkOrderResponseDTO, WorkOrderResponse>();
            expression.CreateMap<ResponsibilityOfMaintenanceItemByIDResponseDTO, WorkOrderResponsibilityItemResponse>();
            // The portfolio category and maintenance-item lists keep the server's names on both sides.
            expression.CreateMap<PortfolioMaintenanceItemCategory, WorkOrderCategory>();
            expression.CreateMap<PortfolioMaintenanceItemCategoryResponseDTO, WorkOrderCategories>();
            expression.CreateMap<PortfolioUsageMaintenanceItem, WorkOrderMaintenanceItem>();
            expression.CreateMap<PortfolioMaintenanceItemByAssocResponseDTO, WorkOrderMaintenanceItems>();
            base.RegisterMappings(expression);
        }

        /// <summary>
        /// Prism registers each page under its type name by default, so navigating to that name
        /// creates the page with its paired view model.
        /// </summary>
        public override void RegisterNavigation(IContainerRegistry registry) {
            registry.RegisterForNavigation<WorkOrdersPage, WorkOrdersViewModel>();
            registry.RegisterForNavigation<NewWorkOrderPage, NewWorkOrderViewModel>();
            registry.RegisterForNavigation<PreNewWorkOrderPage, PreNewWorkOrderViewModel>();
            registry.RegisterForNavigation<WorkOrderDetailsPage, WorkOrderDetailsViewModel>();
            registry.RegisterForNavigation<WorkOrderNotePage, WorkOrderNoteViewModel>();
            registry.RegisterForNavigation<NewWorkOrderMaintenanceItemPage, NewWorkOrderMaintenanceItemViewModel>();
            base.RegisterNavigation(registry);
        }

        public override void RegisterServices(IContainerRegistry registry) {
            // The menu builder is registered under a name, so several IMenuBuilder implementations
            // can sit in the container and be resolved by key.
            registry.Register<IMenuBuilder, WorkOrdersMenuBuilder>("WorkOrdersMenuBuilder");
            // Plain Register gives a new instance on each resolve rather than a shared singleton.
            registry.Register<IWorkOrderServiceClient, WorkOrderServiceClient>();
            registry.Register<IWorkOrderService, WorkOrderService>();

            base.RegisterServices(registry);
        }
    }
}
