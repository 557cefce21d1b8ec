/*
 * Registers the AutoMapper type maps that the board overview module uses to turn service response
 * DTOs into screen models and to turn models back into request DTOs. One override,
 * RegisterMappings, adds every map to the shared configuration expression and then passes that
 * expression on to the base implementation. Most maps rely on AutoMapper's same-name member
 * matching. The ForMember calls cover two cases: MapFrom links renamed members, and Ignore marks
 * destination members that get no value from the source. The region blocks only group the maps;
 * AutoMapper builds all of them together, so the order of registration does not matter.
 */
using System.Collections.ObjectModel;
using AutoMapper;
using SelviRo.AccRequests.DTOs;
using SelviRo.BoardOverview.DTOs;
using SelviRo.BoardOverview.Models;
using SelviRo.BoardOverview.Models.BoardAccountReceivables;
using SelviRo.BoardOverview.Models.BoardAccReview;
using SelviRo.BoardOverview.Models.BoardInvoiceApproval;
using SelviRo.BoardOverview.Models.BoardWorkOrdersReview;
using SelviRo.Core;
using SelviRo.Core.Models;
using SelviRo.Violations.Models;
using SelviRo.WorkOrder.DTOs;
using SelviRo.WorkOrder.Models;

namespace SelviRo.Modules
{
    public partial class BoardOverviewModule : VelberelModuleBase
    {
        /// <summary>
        /// Receives the configuration expression before the mapper is built, so every CreateMap
        /// here has to run before the first Map call can use it.
        /// </summary>
        public override void RegisterMappings(IMapperConfigurationExpression expression)
        {
            #region Maintenance Item Categories
            // The category and maintenance item maps come in pairs: the element map and the
            // wrapper map. A wrapper's list can only be converted if a map exists for its element
            // types.
            expression.CreateMap<PortfolioMaintenanceItemCategory, WorkOrderCategory>();
            expression.CreateMap<PortfolioMaintenanceItemCategoryResponseDTO, WorkOrderCategories>();
            #endregion

            #region Maintenance Items
            expression.CreateMap<PortfolioUsageMaintenanceItem, WorkOrderMaintenanceItem>();
            expression.CreateMap<PortfolioMaintenanceItemByAssocResponseDTO, WorkOrderMaintenanceItems>();
            #endregion

            // Member names match between these task DTOs and models, so no ForMember rules are
            // needed.
            expression.CreateMap<BoardTaskResponseListDTO, BoardTask>();
            expression.CreateMap<BoardTaskMessageResponse, BoardTaskMessage>();
            // Runs the other way from the maps around it, turning a message model into a request
            // DTO for sending.
            expression.CreateMap<BoardTaskMessage, BoardTaskRequestDTO>();
            
            expression.CreateMap<BoardTaskViolationsListResponseDTO, BoardTaskViolation>();
            // CollectionDTO is also mapped to CollectionModel further down; AutoMapper keeps one
            // map per source and destination pair, so both can coexist.
            expression.CreateMap<CollectionDTO, BoardTaskCollection>();
            expression.CreateMap<WorkOrderDto, BoardTaskWorkOrder>();
            // LedgerPropertyDTO has a second map, to LedgerPropertyModel, in the account leader
            // region.
            expression.CreateMap<LedgerPropertyDTO, BoardTaskLedgerItem>();

            // AttachmentModel is mapped to two request types here: this one for adding a board
            // task attachment, and AttachmentDTO for messages.
            expression.CreateMap<AttachmentModel, BoardTaskAddAttachmentRequestDTO>();

		    expression.CreateMap<BoardViolationResponseDTO, BoardViolationResponseModel>();
            expression.CreateMap<BoardViolationListDTO, BoardViolationListModel>();
			#region Board Work Order
			// UserVerficationDTO is ignored, so mapping leaves it as the new DTO's own default;
			// any value it needs must be set after Map returns.
			expression.CreateMap<BoardWorkOrderRequest, BoardWorkOrderRequestDTO>()
				.ForMember(tar => tar.UserVerficationDTO, act => { act.Ignore(); });
            expression.CreateMap<VendorDTO, Vendor>();
            // Copies the source Date into NoteDate, because the names differ and convention
            // matching would not find it.
            expression.CreateMap<BoardWorkOrderNoteDTO, BoardWorkOrderNote>()
                .ForMember(tar => tar.NoteDate, act => act.MapFrom(src => src.Date));
            // The size and date display strings have no source member, so they are ignored and
            // come out as their defaults after mapping.
            expression.CreateMap<BoardWorkOrderImageResponseDTO, BoardWorkOrderImageResponse>()
               .ForMember(tar => tar.FileSizeText, act => { act.Ignore(); })
               .ForMember(tar => tar.DateCreatedToShow, act => { act.Ignore(); });
               
            // The display members are ignored so the source cannot fill them. The two MapFrom
            // rules bridge short source names: for example, a DTO whose WO is 1234 gives a model
            // whose WorkOrderId is 1234, and its Txtstatusdescr text becomes StatusDescription.
            expression.CreateMap<BoardWorkOrderDTO, BoardWorkOrder>()
               .ForMember(tar => tar.CreatedDateToShow, act => { act.Ignore(); })
               .ForMember(tar => tar.EmailedDateToShow, act => { act.Ignore(); })
               .ForMember(tar => tar.DueDateToShow, act => { act.Ignore(); })
               .ForMember(tar => tar.IssueDateToShow, act => { act.Ignore(); })
               .ForMember(tar => tar.FollowUpDateToShow, act => { act.Ignore(); })
               .ForMember(tar => tar.PrintedDateToShow, act => { act.Ignore(); })
               .ForMember(tar => tar.PrintedEmailDateToShow, act => { act.Ignore(); })
               .ForMember(tar => tar.WorkOrderTypeDescription, act => { act.Ignore(); })
               .ForMember(tar => tar.Estimate, act => { act.Ignore(); })
               .ForMember(tar => tar.DecryptedWorkOrderId, act => { act.Ignore(); })
               .ForMember(tar => tar.WorkLocationText, act => { act.Ignore(); })
               .ForMember(tar => tar.StatusColor, act => { act.Ignore(); })
               .ForMember(tar => tar.WorkOrderId, act => act.MapFrom(src=>src.WO))
               .ForMember(tar => tar.StatusDescription, act => act.MapFrom(src => src.Txtstatusdescr));
            // Each item in ListBoardWorkOrderResponseDTO is converted with the registered map that
            // fits its element type, building ListBoardWorkOrder.
            expression.CreateMap<BoardWorkOrderResponseDTO, BoardWorkOrderResponse>()
                .ForMember(tar => tar.ListBoardWorkOrder, act => act.MapFrom(src => src.ListBoardWorkOrderResponseDTO));
            // Location type and work order type each have an element map and then a response map
            // that renames the list from the DTO name to the model name.
            expression.CreateMap<WOLocationTypeDTO, WOLocationType>();
            expression.CreateMap<WOTypeDTO, WOType>();
            expression.CreateMap<WOLocationTypeReponseDTO, WOLocationTypeReponse>()
                .ForMember(tar => tar.ListWOLocationType, act => act.MapFrom(src => src.ListWOLocationTypeDTO));
            expression.CreateMap<WOTypeReponseDTO, WOTypeReponse>()
                .ForMember(tar => tar.ListWOType, act => act.MapFrom(src => src.ListWOTypeDTO));
            // The single nested work order in the detail response is converted through the map
            // that matches its type.
            expression.CreateMap<BoardWorkOrderDetailResponseDTO, BoardWorkOrderDetailResponse>()
              .ForMember(tar => tar.BoardWorkOrder, act => act.MapFrom(src => src.BoardWorkOrderResponseDTO));
            expression.CreateMap<WorkOrderAttachmentResponseDTO, WorkOrderAttachmentResponse>();
            // As with the work order request, the verification member is skipped and must be
            // supplied separately.
            expression.CreateMap<WorkOrderAttachmentRequest, WorkOrderAttachmentRequestDTO>()
                .ForMember(tar => tar.UserVerficationDTO, act => { act.Ignore(); });
            // Renames the status list. Each status element needs its own map to convert.
            expression.CreateMap<WOStatusReponseDTO, WOStatusReponse>()
              .ForMember(tar => tar.ListWOStatus, act => act.MapFrom(src => src.ListWOStatusDTO));
            // Converts one model type into another: CreatedDate comes from dteCreated and FileName
            // from Filename. FileExtension and Attachment are ignored and stay at their defaults.
            expression.CreateMap<BoardWorkOrderImageResponse, WorkOrderAttachmentDetails>()
             .ForMember(tar => tar.FileExtension, act => { act.Ignore(); })
             .ForMember(tar => tar.Attachment, act => { act.Ignore(); })
             .ForMember(tar => tar.CreatedDate, act => act.MapFrom(src=>src.dteCreated))
             .ForMember(tar => tar.FileName, act => act.MapFrom(src=>src.Filename));
            #endregion

            #region Board Task
            // The board task region maps portfolio task DTOs to models both ways, depending on
            // whether data is being read or sent.
            expression.CreateMap<PortfolioBoardTaskDTO, PortfolioBoardTaskModel>();
            expression.CreateMap<PortfolioBoardTaskDetailResponseDTO, PortfolioBoardTaskDetailResponseModel>();

            // Send Message
            expression.CreateMap<InsertPortfolioBoardTaskNewMessagesModel, InsertPortfolioBoardTaskMessageRequestDTO>();
            // Lets attachments on an outgoing message convert when the message model itself is
            // mapped to its request DTO.
            expression.CreateMap<AttachmentModel, AttachmentDTO>();
            expression.CreateMap<PortfolioBoardTaskRequestModel, PortfolioBoardTaskRequestDTO>()
                .ForMember(tar => tar.UserVerficationDTO, act => { act.Ignore(); });
            // Renames the detail list. The destination name ends in a lowercase "model", which the
            // expression has to match exactly.
            expression.CreateMap<PortfolioBoardTaskResponseDTO, PortfolioBoardTaskResponseModel>()
                .ForMember(tar=>tar.ListPortfolioBoardTaskDetailResponsemodel, act=>act.MapFrom(src=>src.ListPortfolioBoardTaskDetailResponseDTO));
            expression.CreateMap<AttachmentDTO, PortfolioBoardAttachmentModel>();
            // Message attachments move from listAttachmentDTO to listAttachmentModel through the
            // AttachmentDTO to PortfolioBoardAttachmentModel map registered just above.
            expression.CreateMap<PortfolioBoardTaskMessageDTO, PortfolioBoardTaskMessageModel>()
                .ForMember(tar=>tar.listAttachmentModel, act=>act.MapFrom(src=>src.listAttachmentDTO));
            // PortfolioBoardTaskId takes its value from the source BoardTaskMsgId, so the model's
            // task id field holds the message id.
            expression.CreateMap<PortfolioTaskAttachmentDTO, PortfolioTaskAttachmentModel>()
                .ForMember(tar => tar.PortfolioBoardTaskId, act => act.MapFrom(src => src.BoardTaskMsgId))
                .ForMember(tar => tar.FileSize, act => act.MapFrom(src => src.FileSize));

            // Both the attachment list and the message list of the detail response are renamed
            // here, and each uses its own element map.
            expression.CreateMap<PortfolioBoardTaskDetailMessageResponseDTO, PortfolioBoardTaskDetailMessageResponseModel>()
                .ForMember(tar=>tar.ListPortfolioTaskAttachmentmodel, act=>act.MapFrom(src=>src.ListPortfolioTaskAttachmentDTO))
                .ForMember(tar=>tar.ListPortfolioBoardTaskMessagemodel, act=>act.MapFrom(src=>src.ListPortfolioBoardTaskMessageDTO));
            expression.CreateMap<PortfolioBoardTaskMessageRequestDTO, PortfolioBoardTaskMessageRequestModel>();

            // The insert request and response, and the file download request and response, map by
            // matching names alone.
            expression.CreateMap<InsertPortfolioBoardTaskMessageRequestDTO, InsertPortfolioBoardTaskMessageRequestModel>();
            expression.CreateMap<InsertPortfolioBoardTaskMessageResponseDTO, InsertPortfolioBoardTaskMessageResponseModel>();
            expression.CreateMap<DownLoadPortfolioBoardMessageFileRequestDTO, DownLoadPortfolioBoardMessageFileRequestModel>();
            expression.CreateMap<DownLoadPortfolioBoardMessageFileResponseDTO, DownLoadPortfolioBoardMessageFileResponseModel>();

            expression.CreateMap<BoardTaskAttachmentResponse, BoardTaskAttachmentResponseModel>();
            #endregion

            #region Board Invoice Approval

            expression.CreateMap<BoardApproveInvoiceResponseDTO, BoardApproveInvoiceResponseModel>();
            expression.CreateMap<BoardDeclineInvoiceResponseDTO, BoardDeclineInvoiceResponseModel>();

            // The approve date and approved-flag display texts have no source, so they are
            // ignored.
            expression.CreateMap<InvoiceApproverDTO, InvoiceApproverModel>()
                .ForMember(tar => tar.ApproveDateText, act => { act.Ignore(); })
                .ForMember(tar => tar.IsApprovedText, act => { act.Ignore(); });
            // Renames the approver list. Each approver goes through the InvoiceApproverDTO map,
            // which leaves its display texts unset.
            expression.CreateMap<BoardInvoiceApproverResponseDTO, BoardInvoiceApproverResponseModel>()
                .ForMember(tar => tar.ListInvoiceApprover, act => act.MapFrom(src => src.ListInvoiceApproverDTO));

            expression.CreateMap<Invoice, InvoiceModel>();
            expression.CreateMap<VendorAccountInformationDTO, VendorAccountInformationModel>();
            // Renames the vendor account list. FirstVendorAccount, RestVendorAccounts and
            // ShouldShowMoreOrLessButton get nothing from the DTO and stay at their defaults after
            // mapping.
            expression.CreateMap<BoardInvoiceDetailResponseDTO, BoardInvoiceDetailsModel>()
                .ForMember(tar => tar.ListVendorAccountInformation, act => act.MapFrom(src => src.ListVendorAccountInformationDTO))
                .ForMember(tar => tar.FirstVendorAccount, act => { act.Ignore(); })
                .ForMember(tar => tar.RestVendorAccounts, act => { act.Ignore(); })
                .ForMember(tar => tar.ShouldShowMoreOrLessButton, act => { act.Ignore(); });

            // The four text members are ignored so that only the raw invoice values come from the
            // list DTO.
            expression.CreateMap<BoardInvoiceListDTO, BoardInvoiceModel>()
                .ForMember(tar => tar.DueDateText, act => { act.Ignore(); })
                .ForMember(tar => tar.InvoiceDateText, act => { act.Ignore(); })
                .ForMember(tar => tar.MnyInvoiceTotalText, act => { act.Ignore(); })
                .ForMember(tar => tar.NetAmountText, act => { act.Ignore(); });

            expression.CreateMap<BoardInvoiceResponseDTO, BoardInvoiceResponseModel>();

            // InvoiceText is ignored. The response map below renames the recent vendor list from
            // the DTO name to the model name.
            expression.CreateMap<InvoiceVendorRecentDTO, InvoiceVendorRecentModel>()
                .ForMember(tar => tar.InvoiceText, act => { act.Ignore(); });
            expression.CreateMap<BoardInvoiceVendorResponseDTO, BoardInvoiceVendorResponseModel>()
                .ForMember(tar => tar.ListInvoiceVendorRecent, act => act.MapFrom(src => src.ListInvoiceVendorRecentDTO));

            // The attachment model keeps FileExtension and Attachment out of mapping, as the work
            // order attachment map does.
            expression.CreateMap<InvoiceAttachmentDTO, InvoiceAttachmentModel>()
                .ForMember(tar => tar.FileExtension, act => { act.Ignore(); })
                .ForMember(tar => tar.Attachment, act => { act.Ignore(); });

            expression.CreateMap<InvoiceAttachmentResponseDTO, InvoiceAttachmentsModel>()
                .ForMember(tar => tar.ListInvoiceAttachment, act => act.MapFrom(src => src.ListInvoiceAttachmentDTO));

            expression.CreateMap<InvoiceDTO, InvoiceOverviewModel>();
            // ListInvoice is taken from the abbreviated LstInvoice on the source.
            expression.CreateMap<MultipleInvoiceResponseDTO, MultipleInvoiceResponseModel>()
                .ForMember(tar => tar.ListInvoice, act => act.MapFrom(src => src.LstInvoice));
            #endregion

            #region  Account Receivables

            // The destination keeps "DTO" inside its model name, so this pairs the receivable DTO
            // with that model and not with the response model on the next line.
            expression.CreateMap<BoardAccountReceivableResponseDTO, BoardAccountReceivableResponseDTOModel>();
            expression.CreateMap<BoardAccountReceivableResponse, BoardAccountReceivableResponseModel>();
            expression.CreateMap<CollectionLevelDTO, CollectionLevelModel>();
            expression.CreateMap<CollectionHoldReasonDTO, CollectionHoldReasonModel>();
            // The service option response renames two lists, hold reasons and collection levels,
            // and each converts through the element maps registered just above.
            expression.CreateMap<BoardAccountsReceivablesServiceOptionReponseDTO, BoardAccountsReceivablesServiceOptionReponseModel>()
               .ForMember(tar => tar.CollectionHoldReasonListDataModel, act => act.MapFrom(src => src.ListCollectionHoldReasonDTO))
               .ForMember(tar => tar.CollectionLevelListDataModel, act => act.MapFrom(src => src.ListCollectionLevelDTO));
            #endregion

            #region Board Task Violation
            // Sub-violation descriptions are renamed from the DTO list to the model list. This is
            // the second map for this source, next to BoardTaskViolation.
            expression
              .CreateMap<BoardTaskViolationsListResponseDTO, BoardTaskViolationsListResponseModel>()
              .ForMember(tar => tar.ListSubViolationDescriptionModel, act => act.MapFrom(src => src.ListSubViolationDescriptionDTO));
            expression
              .CreateMap<BoardTaskViolationsResponseDTO, BoardTaskViolationsResponseModel>()
              .ForMember(tar => tar.BoardTaskViolationsListResponseModel, act => act.MapFrom(src => src.BoardTaskViolationsListResponse));
            // The destination is written with its full namespace, so this map targets the
            // BoardAccountReceivables model type whatever other imported namespace declares the
            // same name. WorkOrderDtoList fills WorkOrderListModel.
            expression
              .CreateMap<WorkOrderListResponseDTO, SelviRo.BoardOverview.Models.BoardAccountReceivables.WorkOrderListResponseModel>()
            .ForMember(tar => tar.WorkOrderListModel ,act => act.MapFrom(src => src.WorkOrderDtoList));
            #endregion

            #region Board Collection
            expression.CreateMap<CollectionDTO, CollectionModel>();
            // Renames the collection list, and each CollectionDTO element uses the CollectionModel
            // map.
            expression.CreateMap<BoardTaskCollectionResponseDTO, BoardTaskCollectionResponseModel>()
              .ForMember(tar => tar.ListCollectionModel, act => act.MapFrom(src => src.ListCollectionDTO));
            #endregion
            #region Board Task Account Leader
            expression.CreateMap<LedgerPropertyDTO, LedgerPropertyModel>();

            // Renames the ledger list, and each element converts through the LedgerPropertyModel
            // map.
            expression.CreateMap<AccountLeaderResponseDTO, AccountLeaderResponseModel>()
                .ForMember(tar => tar.ListLedgerPropertyModel, act => act.MapFrom(src => src.ListLedgerPropertyDTO));
            #endregion

            #region Board Work Order Acc Task
            // The architectural review maps in this region need no renames, since their DTO and
            // model members share names.
            expression.CreateMap<BoardACCResponseDTO,BoardACCResponseModel>();
            expression.CreateMap<BoardACCListResponseDTO, BoardACCListResponseModel>();
            expression.CreateMap<BoardACCNoteDTO, BoardACCNoteModel>();
            expression.CreateMap<BoardACCAttachmentDTO, BoardACCAttachmentModel>();
            expression.CreateMap<ACCNoteDTO, ACCNoteModel>();
            expression.CreateMap<CorrespondenceDTO, CorrespondenceModel>();
            expression.CreateMap<ACCStatusDTO, ACCStatusModel>();
            expression.CreateMap<BoardACCDetailResponseDTO, BoardACCDetailResponseModel>();
            expression.CreateMap<BoardACCAttachmentResponseDTO, BoardACCAttachmentResponseModel>();

            #endregion 
            // Runs after this module's maps are added, passing the same expression to the base
            // class implementation.
            base.RegisterMappings(expression);
        }
    }
}
