/*
 * Turns the board task client's DTO responses into board models with AutoMapper, decrypting ids
 * that come back and encrypting ids before they go out. Beyond its three injected dependencies the
 * service keeps no state, so its calls can come in any order. The attachment fetch and the save,
 * however, expect a message whose ids are already plain, which is how GetBoardTaskMessages returns
 * them. SaveMessage chains two client calls, and GetBoardTaskLedger derives running balances plus
 * an opening row.
 */
using AutoMapper;
using SelviRo.BoardOverview.Models;
using SelviRo.BoardOverview.ServiceClients.Tasks;
using SelviRo.Core.Models;
using SelviRo.Core.Services;
using SelviRo.Core.Utility;
using SelviRo.WorkOrder.DTOs;
using System;
using System.Collections.Generic;
using System.Linq;
using System.Threading.Tasks;
using boardModels = SelviRo.BoardOverview.Models;
using boardDTOs = SelviRo.BoardOverview.DTOs;

namespace SelviRo.BoardOverview.Services.Tasks
{
    public class BoardTasksService : ServiceBase, IBoardTasksService
    {
        private readonly IBoardTaskServiceClient _boardTaskServiceClient;
        private readonly IEncryptionService _encryptionService;
        private readonly IMapper _mapperService;

        public BoardTasksService(IUserDataService userDataService, IBoardTaskServiceClient boardTaskServiceClient,
                                 IEncryptionService encryptionService, IMapper mapperService) : base(userDataService)
        {
            _boardTaskServiceClient = boardTaskServiceClient;
            _encryptionService = encryptionService;
            _mapperService = mapperService;
        }

        /// <summary>
        /// Flattens the per-category groups into one list in response order, category by category,
        /// and stamps each mapped task with its group's Category, because the inner list is mapped
        /// without its parent group.
        /// </summary>
        public async Task<List<boardModels.BoardTask>> GetBoardTasks()
        {
            var dtoResponse = await _boardTaskServiceClient.GetBoardTaskList();
            var tasks = new List<boardModels.BoardTask>();
            foreach (var taskCategory in dtoResponse.ListBoardTaskDetailResponseDTO)
            {
                var categoryTasks = _mapperService.Map<List<boardModels.BoardTask>>(taskCategory.BoardTaskResponseListDTO);
                foreach (var task in categoryTasks)
                {
                    task.Category = taskCategory.Category;
                }
                tasks.AddRange(categoryTasks);
            }
            return tasks;
        }

        /// <summary>
        /// Maps each message and decrypts its four id fields so callers hold plain ids;
        /// GetBoardTaskMessageAttachment encrypts two of them again before calling out.
        /// </summary>
        public async Task<List<boardModels.BoardTaskMessage>> GetBoardTaskMessages(int boardTaskId)
        {
            var dtoResponse = await _boardTaskServiceClient.GetBoardTaskMessage(boardTaskId);
            var tasksMessages = new List<boardModels.BoardTaskMessage>();
            foreach (var taskMessage in dtoResponse.ListBoardTaskMessageResponse)
            {
                var currentTaskMessage = _mapperService.Map<boardModels.BoardTaskMessage>(taskMessage);
                currentTaskMessage.AttachmentId = _encryptionService.Decrypt(currentTaskMessage.AttachmentId);
                currentTaskMessage.BoardTaskId = _encryptionService.Decrypt(currentTaskMessage.BoardTaskId);
                currentTaskMessage.BoardTaskMsgId = _encryptionService.Decrypt(currentTaskMessage.BoardTaskMsgId);
                currentTaskMessage.UserId = _encryptionService.Decrypt(currentTaskMessage.UserId);
                // Only the first attachment is used: its decrypted id replaces the one decrypted
                // above and its file name is copied, so a message with several attachments exposes
                // just that one.
                if (taskMessage.ListBoardTaskAttachmentResponse.Any())
                {
                    currentTaskMessage.AttachmentId = _encryptionService.Decrypt(taskMessage.ListBoardTaskAttachmentResponse[0].AttachmentID);
                    currentTaskMessage.FileName = taskMessage.ListBoardTaskAttachmentResponse[0].FileName;
                }
                tasksMessages.Add(currentTaskMessage);
            }
            return tasksMessages;
        }


        /// <summary>
        /// Returns null when the response has no attachment id or an empty payload; otherwise it
        /// decodes the base64 text, and Convert.FromBase64String throws FormatException on invalid
        /// input.
        /// </summary>
        public async Task<byte[]> GetBoardTaskMessageAttachment(boardModels.BoardTaskMessage boardTaskMessage)
        {
            var dtoResponse = await _boardTaskServiceClient.GetBoardTaskAttachment(
                     _encryptionService.Encrypt(boardTaskMessage.AttachmentId),_encryptionService.Encrypt(boardTaskMessage.BoardTaskId));
            return dtoResponse.AttachmentID == null || string.IsNullOrEmpty(dtoResponse.AttachmentToBase64String)
                      ? null
                      : Convert.FromBase64String(dtoResponse.AttachmentToBase64String);
        }

        public async Task<List<boardModels.BoardTaskViolation>> GetBoardTaskViolations(int propertyId)
        {
            var dtoResponse = await _boardTaskServiceClient.GetBoardTaskViolation(propertyId);
            return _mapperService.Map<List<boardModels.BoardTaskViolation>>(dtoResponse.BoardTaskViolationsListResponse);
        }

        public async Task<List<boardModels.BoardTaskWorkOrder>> GetBoardTaskWorkOrders(int propertyId)
        {
            var dtoResponse = await _boardTaskServiceClient.GetBoardTaskWorkOrder(propertyId);
            var workOrders = _mapperService.Map<List<boardModels.BoardTaskWorkOrder>>(dtoResponse.WorkOrderDtoList);
            foreach (var workOrder in workOrders)
            {
                workOrder.WorkOrderId = _encryptionService.Decrypt(workOrder.WorkOrderId); 
            }
            // OrderBy is stable and ascending, so work orders issued on the same date keep their
            // response order.
            return workOrders.OrderBy(wo => wo.IssuedDate).ToList();
        }

        public async Task<List<boardModels.BoardTaskCollection>> GetBoardTaskCollections(int propertyId)
        {
            var dtoResponse = await _boardTaskServiceClient.GetBoardTaskCollection(propertyId);
            return _mapperService.Map<List<boardModels.BoardTaskCollection>>(dtoResponse.ListCollectionDTO);
        }

        public async Task<boardModels.BoardTaskLedger> GetBoardTaskLedger(int historyId, int propertyId)
        {
            var dtoResponse = await _boardTaskServiceClient.GetBoardTaskAccountLedger(historyId, propertyId);

            var ledger = new boardModels.BoardTaskLedger
            {
                PreviousBalance = dtoResponse.PreviousBalance,
                BalanceDateThrough = dtoResponse.BalanceDateThrough,
                LedgerItems = _mapperService.Map<List<boardModels.BoardTaskLedgerItem>>(dtoResponse.ListLedgerPropertyDTO),
            };

            // The running total starts at PreviousBalance and adds each item's MoneyAmount in
            // order: with 100 carried in and items of 50 and -30, the rows show 150 and then 120.
            var balance = ledger.PreviousBalance;
            if (ledger.LedgerItems.Any())
            {
                foreach (var ledgerItem in ledger.LedgerItems)
                {
                    balance += ledgerItem.MoneyAmount;
                    ledgerItem.BalanceAmount = balance;
                }
                // The opening row is inserted only after the totals are set, so it never shifts
                // them, and it is skipped when historyId is 100 or there are no items. Its carried
                // balance is filed as paid when negative and as a charge when positive: -20 gives
                // paid -20 and charge 0, and zero leaves both at 0. Each slash in MM/dd/yyyy is
                // the current culture's date separator.
                if (historyId != 100)
                {
                    ledger.LedgerItems.Insert(0, new boardModels.BoardTaskLedgerItem
                    {
                        Date = ledger.BalanceDateThrough,
                        Description = $"Previous Balance Through {ledger.BalanceDateThrough:MM/dd/yyyy}",
                        BalanceAmount = ledger.PreviousBalance,
                        PreviousPaidAmount = (ledger.PreviousBalance < 0) ? ledger.PreviousBalance : 0,
                        PreviousChargeAmount = (ledger.PreviousBalance > 0) ? ledger.PreviousBalance : 0
                    });
                }
            }
            return ledger;
        }

        /// <summary>
        /// An attachment is posted only after the message saves, keyed by the returned MessageID
        /// encrypted as a string. Its Saved flag is then the result, so a saved message whose
        /// attachment fails still returns false.
        /// </summary>
        public async Task<bool> SaveMessage(int attentionId, int importanceId, boardModels.BoardTaskMessage boardTaskMessage,
                                            AttachmentModel attachment = null)
        {
            var requestDto = _mapperService.Map<boardDTOs.BoardTaskRequestDTO>(boardTaskMessage);
            requestDto.BoardTaskID = _encryptionService.Encrypt(boardTaskMessage.BoardTaskId);
            requestDto.Attention = attentionId;
            requestDto.Importance = importanceId;
            var responseDto = await _boardTaskServiceClient.SaveNewMessage(requestDto);

            if (responseDto.Saved && attachment != null)
            {
                var attachmentDto = _mapperService.Map<boardDTOs.BoardTaskAddAttachmentRequestDTO>(attachment);
                attachmentDto.BoardMessageID = _encryptionService.Encrypt(responseDto.MessageID.ToString());

                var attachmentResponse = await _boardTaskServiceClient.AddBoardTaskMessageAttachment(attachmentDto);
                return attachmentResponse.Saved;
            }
            return responseDto.Saved;
        }
    }
}
