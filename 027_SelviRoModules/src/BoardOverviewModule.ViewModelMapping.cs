/*
 * Registers the board overview module's services, its page-to-view-model navigation routes and the
 * AutoMapper member rules used between DTOs and models, all inside one override of
 * RegisterViewModelMapping. The base version runs first. Each service interface is then bound to
 * its implementation, and each navigation page is paired with a view model. Member configuration
 * actions are passed to RegisterDtoToModel for each source and destination pair. Those actions
 * either point a destination member at a named source member with MapFrom or leave it untouched
 * with Ignore. Nothing here resolves a service or navigates to a page; the method only records
 * setup that later navigation and service calls rely on.
 */
using System;
using System.Collections.Generic;
using SelviRo.BoardOverview.DTOs;
using SelviRo.BoardOverview.Models;
using SelviRo.BoardOverview.Models.BoardInvoiceApproval;
using SelviRo.BoardOverview.Models.BoardWorkOrdersReview;
using SelviRo.BoardOverview.Services;
using SelviRo.BoardOverview.Services.InvoiceApproval;
using SelviRo.BoardOverview.Services.ViolationReview;
using SelviRo.BoardOverview.ViewModels;
using SelviRo.BoardOverview.ViewModels.ViolationReview;
using SelviRo.BoardOverview.Views;
using SelviRo.BoardOverview.Views.Overview;
using SelviRo.BoardOverview.Views.OverviewDetails;
using SelviRo.BoardOverview.Views.ViolationReview;
using SelviRo.BoardOverview.Views.WorkOrder;
using SelviRo.BoardOverview.Views.WorkOrderDetails;
using SelviRo.Core;
using SelviRo.Core.DTOs;
using SelviRo.Core.Services;
using SelviRo.WorkOrder.DTOs;
using Prism;
using Prism.Ioc;
using AutoMapper;
using SelviRo.WorkOrder.Models;
using SelviRo.BoardOverview.Views.InvoiceApproval;
using SelviRo.WorkOrder.Services;
using SelviRo.BoardOverview.ViewModels.InvoiceApproval;
using SelviRo.BoardOverview.Models.BoardAccountReceivables;
using SelviRo.BoardOverview.ViewModels.AccountsReceivables;
using SelviRo.BoardOverview.Services.AccountsReceivables;
using SelviRo.Violations.Models;
using SelviRo.BoardOverview.DTOs.Collection;
using SelviRo.BoardOverview.Views.Collection;
using SelviRo.BoardOverview.ViewModels.Collection;
using SelviRo.BoardOverview.Views.AccountsReceivables;
namespace SelviRo.Modules
{
    public partial class BoardOverviewModule : VelberelModuleBase
    {
        /// <summary>
        /// Receives the Prism container registry and performs all of this module's registrations in
        /// a single pass. It keeps no fields of its own, so everything it does is visible in the
        /// calls below.
        /// </summary>
        protected override void RegisterViewModelMapping(IContainerRegistry containerRegistry)
        {
            // The base version runs before anything else, so this override adds to the base
            // registrations instead of replacing them. Removing this call would drop whatever the
            // base class registers.
            base.RegisterViewModelMapping(containerRegistry);

            // Prism's Register binds the interface as transient, so each resolve builds a new
            // AccountsReceivablesService. State held inside a service is therefore not shared
            // between two view models that each request it.
            containerRegistry.Register<IAccountsReceivablesService, AccountsReceivablesService>();

            containerRegistry.Register<IBoardOverviewService, BoardOverviewService>();

            // To show work orders dashboard
            containerRegistry.Register<IBoardWorkOrderService, BoardWorkOrderService>();

            containerRegistry.Register<IBoardWorkOrderReviewService, BoardWorkOrderReviewService>();

            containerRegistry.Register<IBoardWorkOrderPhotosReviewService, BoardWorkOrderPhotosReviewService>();

            containerRegistry.Register<IViolationReviewService, ViolationReviewService>();

            // For Invoice Approval
            containerRegistry.Register<IInvoiceApprovalService, InvoiceApprovalService>();

            containerRegistry.Register<IInvoiceVendorService, InvoiceVendorService>();

            containerRegistry.Register<IInvoiceDetailsService, InvoiceDetailsService>();

            // The single action in the first argument names no destination member itself, so
            // RegisterDtoToModel chooses which member of InvoiceApproverResponseModel it
            // configures. The action only says that member is filled from ListInviteApproverDTO.
            RegisterDtoToModel<InviteApproverResponseDTO, InvoiceApproverResponseModel>(act =>
            {
                // When MapFrom points a list member at a list of DTOs, AutoMapper converts each
                // element with the map for the element types. That element map must also be
                // configured, or mapping fails at runtime. Under AutoMapper's defaults a null
                // source list yields an empty destination list, not null.
                act.MapFrom(src => src.ListInviteApproverDTO);
            });

            // The next four actions share one source and destination pair but differ in member
            // type: a List, a single model, an ObservableCollection and a bool. The third type
            // argument of IMemberConfigurationExpression fixes one member type per action, so each
            // needs its own variable and its own list below.
            var invoiceDetailsMappingCall = new Action<AutoMapper.IMemberConfigurationExpression<BoardInvoiceDetailResponseDTO, BoardInvoiceDetailsModel, List<VendorAccountInformationModel>>>(act =>
            {
                // The List<VendorAccountInformationModel> member is the only member of these four
                // types that receives vendor account data from the DTO.
                act.MapFrom(src => src.ListVendorAccountInformationDTO);
            });

            var vendorAccountInformationModelMappingCall = new Action<AutoMapper.IMemberConfigurationExpression<BoardInvoiceDetailResponseDTO, BoardInvoiceDetailsModel, VendorAccountInformationModel>>(act =>
            {
                // With Ignore, AutoMapper leaves the destination member at whatever value the
                // model's constructor gave it. For a reference-typed member that is null unless
                // the model initializes it.
                act.Ignore();
            });

            var vendorAccountInformationModelObservableColMappingCall = new Action<AutoMapper.IMemberConfigurationExpression<BoardInvoiceDetailResponseDTO, BoardInvoiceDetailsModel, System.Collections.ObjectModel.ObservableCollection<VendorAccountInformationModel>>>(act =>
            {
                // The ObservableCollection member is not filled by mapping. After a map it still
                // holds its constructed value, even though the List member above has been
                // populated.
                act.Ignore();
            });

            var boolsVendorAccountInformationModelMappingCall = new Action<AutoMapper.IMemberConfigurationExpression<BoardInvoiceDetailResponseDTO, BoardInvoiceDetailsModel, bool>>(act =>
            {
                // The bool member keeps its constructed value, which is false unless the model
                // sets it otherwise.
                act.Ignore();
            });

            // Passing null as the first argument selects the list form, and the list carries the
            // member-typed actions. This call and the next three target the same
            // BoardInvoiceDetailResponseDTO/BoardInvoiceDetailsModel pair and differ only in the
            // member type of their list.
            RegisterDtoToModel<BoardInvoiceDetailResponseDTO, BoardInvoiceDetailsModel>(null, new List<Action<AutoMapper.IMemberConfigurationExpression<BoardInvoiceDetailResponseDTO, BoardInvoiceDetailsModel, List<VendorAccountInformationModel>>>>
            {
                invoiceDetailsMappingCall,
            });

            RegisterDtoToModel<BoardInvoiceDetailResponseDTO, BoardInvoiceDetailsModel>(null, new List<Action<AutoMapper.IMemberConfigurationExpression<BoardInvoiceDetailResponseDTO, BoardInvoiceDetailsModel, VendorAccountInformationModel>>>
            {
                vendorAccountInformationModelMappingCall,
            });

            RegisterDtoToModel<BoardInvoiceDetailResponseDTO, BoardInvoiceDetailsModel>(null, new List<Action<AutoMapper.IMemberConfigurationExpression<BoardInvoiceDetailResponseDTO, BoardInvoiceDetailsModel, System.Collections.ObjectModel.ObservableCollection<VendorAccountInformationModel>>>>
            {
                vendorAccountInformationModelObservableColMappingCall,
            });

            RegisterDtoToModel<BoardInvoiceDetailResponseDTO, BoardInvoiceDetailsModel>(null, new List<Action<AutoMapper.IMemberConfigurationExpression<BoardInvoiceDetailResponseDTO, BoardInvoiceDetailsModel, bool>>>
            {
                boolsVendorAccountInformationModelMappingCall,
            });

            // The list holds four identical Ignore actions of member type string. None of them
            // names a member, so the number and order of entries is the only information they pass
            // to RegisterDtoToModel. Check how that method reads the list before merging or
            // removing entries.
            RegisterDtoToModel<BoardInvoiceListDTO, BoardInvoiceModel>(null, new List<Action<AutoMapper.IMemberConfigurationExpression<BoardInvoiceListDTO, BoardInvoiceModel, string>>>
            {
                (act) =>
                {
                    act.Ignore();
                },
                (act) =>
                {
                    act.Ignore();
                },
                (act) =>
                {
                    act.Ignore();
                },
                (act) =>
                {
                    act.Ignore();
                },
            });

            // A single string-typed Ignore for the recent-vendor model, in the same form as the
            // invoice list rule above.
            var invoiceVendorRecentMappingCall = new Action<AutoMapper.IMemberConfigurationExpression<InvoiceVendorRecentDTO, InvoiceVendorRecentModel, string>>(act =>
            {
                act.Ignore();
            });

            RegisterDtoToModel<InvoiceVendorRecentDTO, InvoiceVendorRecentModel>(null, new List<Action<AutoMapper.IMemberConfigurationExpression<InvoiceVendorRecentDTO, InvoiceVendorRecentModel, string>>>
            {
                invoiceVendorRecentMappingCall,
            });

            // The destination member is filled from ListInvoiceVendorRecentDTO. Each of its
            // elements is converted with the element map, which must be configured for this
            // mapping to succeed.
            RegisterDtoToModel<BoardInvoiceVendorResponseDTO, BoardInvoiceVendorResponseModel>((act) =>
            {
                act.MapFrom(src => src.ListInvoiceVendorRecentDTO);
            });

            // The attachment pair gets one string-typed Ignore and one byte[]-typed Ignore, each
            // in its own call because the member types differ.
            var invoiceAttachmentMappingCall = new Action<AutoMapper.IMemberConfigurationExpression<InvoiceAttachmentDTO, InvoiceAttachmentModel, string>>(act =>
            {
                act.Ignore();
            });

            var invoiceAttachmentUploadByMappingCall = new Action<AutoMapper.IMemberConfigurationExpression<InvoiceAttachmentDTO, InvoiceAttachmentModel, byte[]>>(act =>
            {
                // The byte[] member is never filled from the DTO. It stays at its constructed
                // value, null unless the model initializes it, until other code assigns it.
                act.Ignore();
            });

            RegisterDtoToModel<InvoiceAttachmentDTO, InvoiceAttachmentModel>(null, new List<Action<AutoMapper.IMemberConfigurationExpression<InvoiceAttachmentDTO, InvoiceAttachmentModel, string>>>
            {
                invoiceAttachmentMappingCall,
            });

            RegisterDtoToModel<InvoiceAttachmentDTO, InvoiceAttachmentModel>(null, new List<Action<AutoMapper.IMemberConfigurationExpression<InvoiceAttachmentDTO, InvoiceAttachmentModel, byte[]>>>
            {
                invoiceAttachmentUploadByMappingCall,
            });

            // The attachments model takes its collection from ListInvoiceAttachmentDTO. Each
            // element is converted with the InvoiceAttachmentDTO-to-InvoiceAttachmentModel rules
            // configured just above.
            RegisterDtoToModel<InvoiceAttachmentResponseDTO, InvoiceAttachmentsModel>((act) =>
            {
                act.MapFrom(src => src.ListInvoiceAttachmentDTO);
            });

            RegisterDtoToModel<MultipleInvoiceResponseDTO, MultipleInvoiceResponseModel>((act) =>
            {
                // The source property here is LstInvoice, not a List-prefixed name, so a rename on
                // the DTO side must be matched in this lambda. The expression is only evaluated
                // when a map runs, so a wrong name surfaces at runtime, not here.
                act.MapFrom(src => src.LstInvoice);
            });

            containerRegistry.Register<IWorkOrderService, WorkOrderService>();

            // RegisterForNavigation with no name uses the view class name as the navigation key,
            // so renaming a view changes the string that navigation calls must use.
            // ViolationReview and ViolationReviewDetail share the ViolationReviewViewModel class,
            // so a change to it affects both pages.
            containerRegistry.RegisterForNavigation<ViolationReview, ViolationReviewViewModel>();
            containerRegistry.RegisterForNavigation<ViolationReviewDetail, ViolationReviewViewModel>();
            // ViolationReviewAttachments, ViolationPhotos and ViolationPhotosImagesDetail all use
            // ViolationPhotosViewModel. That class has to handle the navigation parameters of all
            // three pages.
            containerRegistry.RegisterForNavigation<ViolationReviewAttachments, ViolationPhotosViewModel>();
            containerRegistry.RegisterForNavigation<ViolationPhotos, ViolationPhotosViewModel>();
            containerRegistry.RegisterForNavigation<ViolationPhotosImagesDetail, ViolationPhotosViewModel>();
            // Selecting a group and adding a violation are two pages backed by the same
            // ViolationReviewAddViewModel class.
            containerRegistry.RegisterForNavigation<ViolationSelectGroup, ViolationReviewAddViewModel>();
            containerRegistry.RegisterForNavigation<ViolationReviewAdd, ViolationReviewAddViewModel>();
            containerRegistry.RegisterForNavigation<ViolationReviewProp, ViolationReviewPropViewModel>();
            containerRegistry.RegisterForNavigation<SelectOwner, SelectOwnerViewModel>();
            containerRegistry.RegisterForNavigation<ViolationReviewAssignedTo, ViolationReviewAssignedToViewModel>();

            // The invite, approver list and approval pages share InvoiceApprovalViewModel, while
            // the details page has its own view model.
            containerRegistry.RegisterForNavigation<InviteNewApproverPage, InvoiceApprovalViewModel>();
            containerRegistry.RegisterForNavigation<InvoiceApprovers, InvoiceApprovalViewModel>();
            containerRegistry.RegisterForNavigation<InvoiceApproval, InvoiceApprovalViewModel>();
            containerRegistry.RegisterForNavigation<InvoiceDetailsPage, InvoiceDetailsViewModel>();

            containerRegistry.RegisterForNavigation<InvoiceVendorPage, InvoiceVendorViewModel>();
            // InvoiceAttachments is bound to AttachmentDownloadViewModel. The view named
            // AttachmentDownloadView further down uses a different view model.
            containerRegistry.RegisterForNavigation<InvoiceAttachments, AttachmentDownloadViewModel>();
            // The navigation key is the view name InvoiceAmountGLAccountViewAllPage, even though
            // the view model is named InvoiceDetailsListGLViewModel.
            containerRegistry.RegisterForNavigation<InvoiceAmountGLAccountViewAllPage, InvoiceDetailsListGLViewModel>();

            // Another transient service binding, registered between the invoice pages and the work
            // order pages.
            containerRegistry.Register<IBoardTaskWorkOrder, BoardTaskWorkOrder>();

            // The three board overview pages each have their own view model. Their keys are the
            // page class names.
            containerRegistry.RegisterForNavigation<BoardOverviewWorkOrderPage, BoardOverviewWorkOrderViewModel>();
            containerRegistry.RegisterForNavigation<BoardOverviewPage, BoardOverviewPageViewModel>();
            containerRegistry.RegisterForNavigation<BoardOverviewDetailsPage, BoardOverviewDetailsViewModel>();
            
            // To navigate to Dashboard page.
            containerRegistry.RegisterForNavigation<BoardWorkOrderDashBoard, BoardWorkOrderViewModel>();
            // The request approval page sits beside the dashboard registration, but its view model
            // is separate from BoardWorkOrderViewModel.
            containerRegistry.RegisterForNavigation<WorkOrderRequestApproval, WorkOrderRequestApprovalViewModel>();

            // The review list page and the review detail page use different view model classes, so
            // state does not pass between them through a shared view model type.
            containerRegistry.RegisterForNavigation<BoardWorkOrderReviewPage, BoardWorkOrderReviewViewModel>();
            containerRegistry.RegisterForNavigation<WorkOrderReviewDetailPage, WorkOrderReviewDetailViewModel>();

            containerRegistry.RegisterForNavigation<BoardWorkOrderPhotosReview, BoardWorkOrderPhotosReviewViewModel>();
            // AttachmentDownloadView is bound to BoardWorkOrderPhotosReviewViewModel, the same
            // class as the photos review page. Its key is still "AttachmentDownloadView", taken
            // from the view.
            containerRegistry.RegisterForNavigation<AttachmentDownloadView, BoardWorkOrderPhotosReviewViewModel>();

            //Accounts Receivables
            containerRegistry.RegisterForNavigation<AccountsReceivablesHomePage, AccountsReceivablesHomePageViewModel>();
            // From here, each accounts receivable page is registered with the key equal to its
            // class name. Several keys differ from their view model names, for example
            // WriteOfflistViewPage and the BoardCollection-prefixed pages.
            containerRegistry.RegisterForNavigation<PaymentArrangementListPage, PaymentArrangementListViewModel>();
            containerRegistry.RegisterForNavigation<ChargeAdjustmentPage, ChargeAdjustmentViewModel>();
            // CollectionPage shares CollectionViewModel with CollectionHistoryPage and
            // CollectionHistoryViewMorePage further down, so all three depend on the same class.
            containerRegistry.RegisterForNavigation<CollectionPage, CollectionViewModel>();
            containerRegistry.RegisterForNavigation<WriteoffApprovalPage, WriteoffApprovalViewModel>();
            containerRegistry.RegisterForNavigation<BankReconciliationPage, BankReconciliationViewModel>();
            containerRegistry.RegisterForNavigation<MoveOutAR, MoveOutARViewModel>();
            containerRegistry.RegisterForNavigation<MoveOutARDetailsPage, MoveOutARDetailsViewModel>();
            containerRegistry.RegisterForNavigation<WriteOfflistViewPage, WriteOfflistViewModel>();
            // The key is BoardCollectionCommunicationPreferencePage, although the view model omits
            // the Board prefix.
            containerRegistry.RegisterForNavigation<BoardCollectionCommunicationPreferencePage, CollectionCommunicationPreferenceViewModel>();
            containerRegistry.RegisterForNavigation<CollectionAssignedToPerson, CollectionAssignedToPersonViewModel>();
            containerRegistry.RegisterForNavigation<CollectionEmailMessagePage, CollectionEmailMessageViewModel>();
            containerRegistry.RegisterForNavigation<CollectionInformationPage, CollectionInformationViewModel>();
            containerRegistry.RegisterForNavigation<CollectionMessageSettingPage, CollectionMessageSettingViewModel>();
            containerRegistry.RegisterForNavigation<CollectionReopenPage, CollectionReopenViewModel>();
            containerRegistry.RegisterForNavigation<CollectionStopPage, CollectionStopViewModel>();
            containerRegistry.RegisterForNavigation<CollectionLevelPage, CollectionLevelViewModel>();
            containerRegistry.RegisterForNavigation<CollectionTextMessagePage, CollectionTextMessageViewModel>();
            containerRegistry.RegisterForNavigation<BankReconciliationDetailsPage, BankReconciliationDetailsViewModel>();
            containerRegistry.RegisterForNavigation<MoveOutAROwnerSettingsPage, MoveOutAROwnerSettingsViewModel>();
            containerRegistry.RegisterForNavigation<ChargeAdjustmentCreationPage, ChargeAdjustmentCreationViewModel>();
            // The history page reuses CollectionViewModel, so it is driven by the same class as
            // the main collection page.
            containerRegistry.RegisterForNavigation<CollectionHistoryPage, CollectionViewModel>();
            containerRegistry.RegisterForNavigation<PaymentArrangementCreatePage, PaymentArrangementCreateViewModel>();
            containerRegistry.RegisterForNavigation<PaymentArrangementsViewPage, PaymentArrangementViewModel>();
            containerRegistry.RegisterForNavigation<UnappliedBankAccount, UnappliedBankAccountViewModel>();
            containerRegistry.RegisterForNavigation<WriteOffApprovalDetailsPage, WriteOffApprovalDetailsViewModel>();
            containerRegistry.RegisterForNavigation<WriteOffApprovalRejectPage, WriteOffApprovalRejectViewModel>();
            containerRegistry.RegisterForNavigation<WriteOffApprovalViewPage, WriteOffApprovalViewViewModel>();
            containerRegistry.RegisterForNavigation<WriteOffPersonViewPage, WriteOffPersonViewModel>();
            containerRegistry.RegisterForNavigation<WriteOffTransactionReasonViewPage, WriteOffTransactionReasonViewModel>();
            // The key is BoardCollectionMessageResponsePage, while the view model is
            // CollectionMessageResponseViewModel.
            containerRegistry.RegisterForNavigation<BoardCollectionMessageResponsePage, CollectionMessageResponseViewModel>();
            containerRegistry.RegisterForNavigation<BankReconciliationCreationPage, BankReconciliationCreationViewModel>();
            containerRegistry.RegisterForNavigation<ChargeAdjustmentViewPage, ChargeAdjustmentViewViewModel>();
            containerRegistry.RegisterForNavigation<CollectionHistoryViewMorePage, CollectionViewModel>();
            containerRegistry.RegisterForNavigation<CollectionThreadViewPage, CollectionThreadViewModel>();
            containerRegistry.RegisterForNavigation<UnappliedBankAccountDetailsPage, UnappliedBankAccountDetailsViewModel>();
            // This page and the ones that follow up to PaymentArrangementCreateViewPage are "View"
            // variants. Each reuses the view model of the matching page registered above, for
            // example CollectionLevelPage and CollectionLevelViewPage both use
            // CollectionLevelViewModel.
            containerRegistry.RegisterForNavigation<CollectionLevelViewPage, CollectionLevelViewModel>();
            containerRegistry.RegisterForNavigation<CollectionReopenViewPage, CollectionReopenViewModel>();
            containerRegistry.RegisterForNavigation<CollectionInformationViewPage, CollectionInformationViewModel>();
            containerRegistry.RegisterForNavigation<CollectionAssignedToPersonViewPage, CollectionAssignedToPersonViewModel>();
            containerRegistry.RegisterForNavigation<CollectionEmailMessageViewPage, CollectionEmailMessageViewModel>();
            containerRegistry.RegisterForNavigation<CollectionTextMessageViewPage, CollectionTextMessageViewModel>();
            containerRegistry.RegisterForNavigation<PaymentArrangementCreateViewPage, PaymentArrangementCreateViewModel>();

            // The board work order response takes its list member from
            // ListBoardWorkOrderResponseDTO. Its elements need their own element map to convert.
            RegisterDtoToModel<BoardWorkOrderResponseDTO, BoardWorkOrderResponse>((act) =>
            {
                act.MapFrom(src => src.ListBoardWorkOrderResponseDTO);
            });

            // The action targets a List<WOLocationType> member and fills it from
            // ListWOLocationTypeDTO.
            var workOrderLocationTypeObservableCollectionMappingCall = new Action<AutoMapper.IMemberConfigurationExpression<WOLocationTypeReponseDTO, WOLocationTypeReponse, List<WOLocationType>>>(act =>
            {
                act.MapFrom(src => src.ListWOLocationTypeDTO);
            });

            RegisterDtoToModel<WOLocationTypeReponseDTO, WOLocationTypeReponse>(null, new List<Action<AutoMapper.IMemberConfigurationExpression<WOLocationTypeReponseDTO, WOLocationTypeReponse, List<WOLocationType>>>>
            {
                workOrderLocationTypeObservableCollectionMappingCall,
            });

            // The same pattern for work order types: a List<WOType> member filled from
            // ListWOTypeDTO.
            var workOrderTypesObservableCollectionMappingCall = new Action<AutoMapper.IMemberConfigurationExpression<WOTypeReponseDTO, WOTypeReponse, List<WOType>>>(act =>
            {
                act.MapFrom(src => src.ListWOTypeDTO);
            });

            RegisterDtoToModel<WOTypeReponseDTO, WOTypeReponse>(null, new List<Action<AutoMapper.IMemberConfigurationExpression<WOTypeReponseDTO, WOTypeReponse, List<WOType>>>>
            {
                workOrderTypesObservableCollectionMappingCall,
            });

            // MapFrom here points at a single nested object, not a list, so AutoMapper converts it
            // with the map for its type. A null source object leaves the destination member null
            // under AutoMapper's defaults.
            RegisterDtoToModel<BoardWorkOrderDetailResponseDTO, BoardWorkOrderDetailResponse>((act) =>
            {
                act.MapFrom(src => src.BoardWorkOrderResponseDTO);
            });
            // In this pair the destination is the DTO, so the rule converts a request model into
            // WorkOrderAttachmentRequestDTO. The UserVerificationDTO member is ignored and is not
            // set by the mapping.
            var WorkOrderAttachmentRequestMappingCall = new Action<IMemberConfigurationExpression<WorkOrderAttachmentRequest, WorkOrderAttachmentRequestDTO, UserVerificationDTO>>(act =>
            {
                act.Ignore();
            });
            RegisterDtoToModel<WorkOrderAttachmentRequest, WorkOrderAttachmentRequestDTO>(null, new List<Action<IMemberConfigurationExpression<WorkOrderAttachmentRequest, WorkOrderAttachmentRequestDTO, UserVerificationDTO>>>()
            {
                WorkOrderAttachmentRequestMappingCall,
            });

            // Work order statuses follow the same list pattern, mapping ListWOStatusDTO into a
            // List<WorkOrderStatus> member.
            var workOrderStatusObservableCollectionMappingCall = new Action<AutoMapper.IMemberConfigurationExpression<WOStatusReponseDTO, WOStatusReponse, List<WorkOrderStatus>>>(act =>
            {
                act.MapFrom(src => src.ListWOStatusDTO);
            });

            RegisterDtoToModel<WOStatusReponseDTO, WOStatusReponse>(null, new List<Action<AutoMapper.IMemberConfigurationExpression<WOStatusReponseDTO, WOStatusReponse, List<WorkOrderStatus>>>>
            {
                workOrderStatusObservableCollectionMappingCall,
            });

            // Four actions configure BoardWorkOrderImageResponse to WorkOrderAttachmentDetails.
            // Two are string-typed (an Ignore, and a MapFrom of Filename), one is byte[] and one
            // is DateTime?.
            var boardWorkOrderImageResponseFiledMapping = new Action<AutoMapper.IMemberConfigurationExpression<BoardWorkOrderImageResponse, WorkOrderAttachmentDetails, string>>(act =>
            {
                act.Ignore();
            });
            var boardWorkOrderImageResponseByteFiledMapping = new Action<AutoMapper.IMemberConfigurationExpression<BoardWorkOrderImageResponse, WorkOrderAttachmentDetails, byte[]>>(act =>
            {
                act.Ignore();
            });
            var boardWorkOrderImageResponseDateFiledMapping = new Action<AutoMapper.IMemberConfigurationExpression<BoardWorkOrderImageResponse, WorkOrderAttachmentDetails, DateTime?>>(act =>
            {
                // The DateTime? member is filled from dteCreated. The action's member type is
                // DateTime?, so its list cannot be merged with the string or byte[] lists.
                act.MapFrom(src => src.dteCreated);
            });
            var boardWorkOrderImageResponseFileNameFiledMapping = new Action<AutoMapper.IMemberConfigurationExpression<BoardWorkOrderImageResponse, WorkOrderAttachmentDetails, string>>(act =>
            {
                act.MapFrom(src => src.Filename);
            });
            // The two string-typed actions go to RegisterDtoToModel in separate calls, this one
            // and the one at the end of this group, even though they share a member type.
            RegisterDtoToModel<BoardWorkOrderImageResponse, WorkOrderAttachmentDetails>(null, new List<Action<IMemberConfigurationExpression<BoardWorkOrderImageResponse, WorkOrderAttachmentDetails, string>>>
            {
                boardWorkOrderImageResponseFiledMapping,
            });
            RegisterDtoToModel<BoardWorkOrderImageResponse, WorkOrderAttachmentDetails>(null, new List<Action<IMemberConfigurationExpression<BoardWorkOrderImageResponse, WorkOrderAttachmentDetails, byte[]>>>
            {
                boardWorkOrderImageResponseByteFiledMapping,
            });
            RegisterDtoToModel<BoardWorkOrderImageResponse, WorkOrderAttachmentDetails>(null, new List<Action<IMemberConfigurationExpression<BoardWorkOrderImageResponse, WorkOrderAttachmentDetails, DateTime?>>>
            {
                boardWorkOrderImageResponseDateFiledMapping,
            });
            RegisterDtoToModel<BoardWorkOrderImageResponse, WorkOrderAttachmentDetails>(null, new List<Action<IMemberConfigurationExpression<BoardWorkOrderImageResponse, WorkOrderAttachmentDetails, string>>>
            {
                boardWorkOrderImageResponseFileNameFiledMapping,
            });
            #region Board Overview Module

            // The request model is converted into PortfolioBoardTaskRequestDTO with its
            // UserVerificationDTO member ignored, so the mapping does not set that member on the
            // resulting DTO.
            var PortfolioBoardTaskRequestMappingCall = new Action<AutoMapper.IMemberConfigurationExpression<PortfolioBoardTaskRequestModel, PortfolioBoardTaskRequestDTO, UserVerificationDTO>>(act =>
            {
                act.Ignore();
            });

            // The detail list is filled from ListPortfolioBoardTaskDetailResponseDTO. Its elements
            // need a PortfolioBoardTaskDetailResponse map to convert.
            var PortfolioBoardTaskDetailResponseResponsMapping = new Action<AutoMapper.IMemberConfigurationExpression<PortfolioBoardTaskResponseDTO, PortfolioBoardTaskResponseModel, List<PortfolioBoardTaskDetailResponseModel>>>(act =>
            {
                act.MapFrom(src => src.ListPortfolioBoardTaskDetailResponseDTO);
            });

            var PortfolioBoardTaskMessageResponsMapping = new Action<AutoMapper.IMemberConfigurationExpression<PortfolioBoardTaskMessageDTO, PortfolioBoardTaskMessageModel, List<PortfolioBoardAttachmentModel>>>(act =>
            {
                // The source property is spelled listAttachmentDTO in lower camel case, and the
                // lambda must match that spelling exactly.
                act.MapFrom(src => src.listAttachmentDTO);
            });

            var AttachmentBoardTaskMessageResponsMapping = new Action<AutoMapper.IMemberConfigurationExpression<PortfolioTaskAttachmentDTO, PortfolioTaskAttachmentModel, int>>(act =>
            {
                // The int-typed member is filled from BoardTaskMsgId, and the long-typed member in
                // the next action is filled from FileSize. Because their member types differ, they
                // are registered in two separate calls below.
                act.MapFrom(src => src.BoardTaskMsgId);
            });

            var MessageTaskAttachmentsMapping = new Action<AutoMapper.IMemberConfigurationExpression<PortfolioTaskAttachmentDTO, PortfolioTaskAttachmentModel, long>>(act =>
            {
                act.MapFrom(src => src.FileSize);
            });

            // PortfolioBoardTaskDetailMessageResponseDTO has two list members: attachments here
            // and messages in the next action. Each list has a different element type, so each
            // action needs its own call.
            var ListPortfolioTaskAttachmentDTOMapping = new Action<AutoMapper.IMemberConfigurationExpression<PortfolioBoardTaskDetailMessageResponseDTO, PortfolioBoardTaskDetailMessageResponseModel, List<PortfolioTaskAttachmentModel>>>(act =>
            {
                act.MapFrom(src => src.ListPortfolioTaskAttachmentDTO);
            });

            var ListPortfolioBoardTaskMessageDTOMapping = new Action<AutoMapper.IMemberConfigurationExpression<PortfolioBoardTaskDetailMessageResponseDTO, PortfolioBoardTaskDetailMessageResponseModel, List<PortfolioBoardTaskMessageModel>>>(act =>
            {
                act.MapFrom(src => src.ListPortfolioBoardTaskMessageDTO);
            });

            // All actions in this region are built first and then registered one call per action.
            RegisterDtoToModel<PortfolioBoardTaskRequestModel, PortfolioBoardTaskRequestDTO>(null, new List<Action<IMemberConfigurationExpression<PortfolioBoardTaskRequestModel, PortfolioBoardTaskRequestDTO, UserVerificationDTO>>>()
            {
                PortfolioBoardTaskRequestMappingCall,
            });
            RegisterDtoToModel<PortfolioBoardTaskResponseDTO, PortfolioBoardTaskResponseModel>(null, new List<Action<IMemberConfigurationExpression<PortfolioBoardTaskResponseDTO, PortfolioBoardTaskResponseModel, List<PortfolioBoardTaskDetailResponseModel>>>>()
            {
                PortfolioBoardTaskDetailResponseResponsMapping,
            });
            RegisterDtoToModel<PortfolioBoardTaskMessageDTO, PortfolioBoardTaskMessageModel>(null, new List<Action<IMemberConfigurationExpression<PortfolioBoardTaskMessageDTO, PortfolioBoardTaskMessageModel, List<PortfolioBoardAttachmentModel>>>>()
            {
                PortfolioBoardTaskMessageResponsMapping,
            });
            RegisterDtoToModel<PortfolioTaskAttachmentDTO, PortfolioTaskAttachmentModel>(null, new List<Action<IMemberConfigurationExpression<PortfolioTaskAttachmentDTO, PortfolioTaskAttachmentModel, int>>>()
            {
                AttachmentBoardTaskMessageResponsMapping,
            });
            RegisterDtoToModel<PortfolioTaskAttachmentDTO, PortfolioTaskAttachmentModel>(null, new List<Action<IMemberConfigurationExpression<PortfolioTaskAttachmentDTO, PortfolioTaskAttachmentModel, long>>>()
            {
                MessageTaskAttachmentsMapping,
            });
            RegisterDtoToModel<PortfolioBoardTaskDetailMessageResponseDTO, PortfolioBoardTaskDetailMessageResponseModel>(null, new List<Action<IMemberConfigurationExpression<PortfolioBoardTaskDetailMessageResponseDTO, PortfolioBoardTaskDetailMessageResponseModel, List<PortfolioTaskAttachmentModel>>>>()
            {
                ListPortfolioTaskAttachmentDTOMapping,
            });
            RegisterDtoToModel<PortfolioBoardTaskDetailMessageResponseDTO, PortfolioBoardTaskDetailMessageResponseModel>(null, new List<Action<IMemberConfigurationExpression<PortfolioBoardTaskDetailMessageResponseDTO, PortfolioBoardTaskDetailMessageResponseModel, List<PortfolioBoardTaskMessageModel>>>>()
            {
                ListPortfolioBoardTaskMessageDTOMapping,
            });

            #endregion


            // Two identical string-typed Ignore actions in one list. As with the invoice list
            // rule, only their count and order reach RegisterDtoToModel.
            RegisterDtoToModel<InvoiceApproverDTO, InvoiceApproverModel>(null, new List<Action<AutoMapper.IMemberConfigurationExpression<InvoiceApproverDTO, InvoiceApproverModel, string>>>
            {
                (act) =>
                {
                    act.Ignore();
                },
                (act) =>
                {
                    act.Ignore();
                },
            });

            // The approver response takes its list member from ListInvoiceApproverDTO, which
            // relies on the InvoiceApproverDTO-to-InvoiceApproverModel rule registered just above.
            RegisterDtoToModel<BoardInvoiceApproverResponseDTO, BoardInvoiceApproverResponseModel>(act =>
            {
                act.MapFrom(src => src.ListInvoiceApproverDTO);
            });

            //COLLECTION#CollectionLevelDTO
            var collectionLevelDTOMappingCall = new Action<AutoMapper.IMemberConfigurationExpression<
            BoardAccountsReceivablesServiceOptionReponseDTO, BoardAccountsReceivablesServiceOptionReponseModel, List<CollectionLevelModel>>>(act =>
            {
                // The collection levels list is one of two list members configured on the same
                // service option response pair.
                act.MapFrom(src => src.ListCollectionLevelDTO);
            });

            // BoardAccountsReceivablesServiceOptionReponseDTO is configured here for
            // List<CollectionLevelModel> and again below for List<CollectionHoldReasonModel>. The
            // two element types differ, so the actions cannot share one list.
            RegisterDtoToModel<BoardAccountsReceivablesServiceOptionReponseDTO, BoardAccountsReceivablesServiceOptionReponseModel>(null, new List<Action<AutoMapper.IMemberConfigurationExpression<
            BoardAccountsReceivablesServiceOptionReponseDTO, BoardAccountsReceivablesServiceOptionReponseModel, List<CollectionLevelModel>>>>
            {
                collectionLevelDTOMappingCall,
            });


            //COLLECTION#CollectionHoldReasonDTO
            var boardCollectionHoldReasonDTOMappingCall = new Action<AutoMapper.IMemberConfigurationExpression<
            BoardAccountsReceivablesServiceOptionReponseDTO, BoardAccountsReceivablesServiceOptionReponseModel, List<CollectionHoldReasonModel>>>(act =>
            {
                // The hold reasons list is filled from ListCollectionHoldReasonDTO. Its elements
                // convert with the hold reason element map.
                act.MapFrom(src => src.ListCollectionHoldReasonDTO);
            });

            RegisterDtoToModel<BoardAccountsReceivablesServiceOptionReponseDTO, BoardAccountsReceivablesServiceOptionReponseModel>(null, new List<Action<AutoMapper.IMemberConfigurationExpression<
            BoardAccountsReceivablesServiceOptionReponseDTO, BoardAccountsReceivablesServiceOptionReponseModel, List<CollectionHoldReasonModel>>>>
            {
                boardCollectionHoldReasonDTOMappingCall,
            });


            //VIOLATION#Sub_ViolationDescriptionList
            var sub_ViolationDescriptionTaskReponseDTOMappingCall = new Action<AutoMapper.IMemberConfigurationExpression<
            BoardTaskViolationsListResponseDTO, BoardTaskViolationsListResponseModel, List<SubViolationDescriptionModel>>>(act =>
            {
                // The violations list response fills a List<SubViolationDescriptionModel> member
                // from ListSubViolationDescriptionDTO.
                act.MapFrom(src => src.ListSubViolationDescriptionDTO);
            });

            // This is the last registration in the method. Its single list follows the same
            // null-plus-list form used throughout.
            RegisterDtoToModel<BoardTaskViolationsListResponseDTO, BoardTaskViolationsListResponseModel>(null, new List<Action<AutoMapper.IMemberConfigurationExpression<
            BoardTaskViolationsListResponseDTO, BoardTaskViolationsListResponseModel, List<SubViolationDescriptionModel>>>>
            {
                sub_ViolationDescriptionTaskReponseDTOMappingCall,
            });
        }
    }
}
