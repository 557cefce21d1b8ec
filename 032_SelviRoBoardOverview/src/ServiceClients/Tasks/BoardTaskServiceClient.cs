/*
 * Wraps the board task endpoints: the task list, per-property violations, work orders, collections
 * and ledger, and task messages and attachments. The property-scoped calls share one pattern. Each
 * takes the base class's user verification object and overwrites AssociationID and PropertyID with
 * the current user's values and PropertyID2 with the requested property id, all encrypted through
 * the injected encryption service, then posts it. The message-saving call copies the current
 * user's name into the request. Nothing is cached, and each property-scoped or save call reads the
 * current user again.
 */
using SelviRo.BoardOverview.DTOs;
using SelviRo.Core.DTOs;
using SelviRo.Core.ServiceClients;
using SelviRo.Core.Services;
using SelviRo.Core.Models;
using SelviRo.WorkOrder.DTOs;
using System;
using System.Threading.Tasks;

namespace SelviRo.BoardOverview.ServiceClients.Tasks
{
    public class BoardTaskServiceClient : ServiceClientBase, IBoardTaskServiceClient
    {

        private readonly IEncryptionService _encryptionService;
        private readonly IUserDataService _userDataService;
        public BoardTaskServiceClient(IUserDataService userDataService, IEncryptionService encryptionService)
        {
            _encryptionService = encryptionService;
            _userDataService = userDataService;

        }

        public async Task<BoardTaskResponseDTO> GetBoardTaskList()
        {
            // This overload sends only the URL and flag, with no request body.
            BoardTaskResponseDTO resultList = await Post<BoardTaskResponseDTO>(ServiceUrls.GetBoardTaskListUrl,true);
            return resultList;
        }
        public async Task<BoardTaskViolationsResponseDTO> GetBoardTaskViolation(int propertyId)
        {
            var userVerification = base.GetEncryptedUserVerification();
            User currentUser = _userDataService.GetUser();

            // The base object's AssociationID and PropertyID are replaced by the current user's
            // values, so the request reflects the signed-in user. currentUser.UserDto must be
            // non-null, or this line throws.
            userVerification.AssociationID = _encryptionService.Encrypt(currentUser.AssociationID);
            userVerification.PropertyID = _encryptionService.Encrypt(currentUser.UserDto.PropertyID);
            // The integer is encrypted as its decimal string, so a property id of 42 is encrypted
            // as the text "42".
            userVerification.PropertyID2 = _encryptionService.Encrypt(propertyId.ToString());

            BoardTaskViolationsResponseDTO result = await Post<UserVerificationDTO, BoardTaskViolationsResponseDTO>(ServiceUrls.GetBoardTaskViolationUrl,userVerification,true);

            return result;
        }
        public async Task<WorkOrderListResponseDTO> GetBoardTaskWorkOrder(int propertyId)
        {
            var userVerification = base.GetEncryptedUserVerification();
            User currentUser = _userDataService.GetUser();

            // Uses the same verification setup as GetBoardTaskViolation; only the endpoint and
            // response type differ.
            userVerification.AssociationID = _encryptionService.Encrypt(currentUser.AssociationID);
            userVerification.PropertyID = _encryptionService.Encrypt(currentUser.UserDto.PropertyID);
            userVerification.PropertyID2 = _encryptionService.Encrypt(propertyId.ToString());

            WorkOrderListResponseDTO result = await Post<UserVerificationDTO, WorkOrderListResponseDTO>(ServiceUrls.GetBoardTaskWorkOrderUrl,userVerification,true);

            return result;
        }
        public async Task<BoardTaskCollectionResponseDTO> GetBoardTaskCollection(int propertyId)
        {
            var userVerification = base.GetEncryptedUserVerification();
            User currentUser = _userDataService.GetUser();

            userVerification.AssociationID = _encryptionService.Encrypt(currentUser.AssociationID);
            userVerification.PropertyID = _encryptionService.Encrypt(currentUser.UserDto.PropertyID);
            userVerification.PropertyID2 = _encryptionService.Encrypt(propertyId.ToString());

            BoardTaskCollectionResponseDTO result = await Post<UserVerificationDTO, BoardTaskCollectionResponseDTO>(ServiceUrls.GetBoardTaskCollectionUrl, userVerification,true);

            return result;
        }

        public async Task<BoardTaskMessageResponseDTO> GetBoardTaskMessage(int boardTaskId)
        {
            // The task id is converted to its decimal string and encrypted before sending,
            // matching how property ids are handled.
            var boardTaskMessageRequest = new BoardTaskMessageRequestDTO {BoardTaskID = _encryptionService.Encrypt(boardTaskId.ToString()) };
            BoardTaskMessageResponseDTO resultList = await Post<BoardTaskMessageResponseDTO>(ServiceUrls.GetBoardTaskMessagesUrl, boardTaskMessageRequest, true);
            return resultList;
        }

        public async Task<TaskMessageResponseDTO> SaveNewMessage(BoardTaskRequestDTO requestDTO)
        {
            // The author name comes from the signed-in user and overwrites any names already on
            // the caller's request object, which is mutated in place.
            User currentUser = _userDataService.GetUser();
            requestDTO.UserFirstName = currentUser.FirstName;
            requestDTO.UserLastName = currentUser.LastName;

            TaskMessageResponseDTO result = await Post<TaskMessageResponseDTO>(ServiceUrls.SaveBoardTaskMessageUrl, requestDTO,true);

            return result;
        }

        public async Task<AccountLeaderResponseDTO> GetBoardTaskAccountLedger(int historyId, int propertyId)
        {
            var userVerification = base.GetEncryptedUserVerification();
            User currentUser = _userDataService.GetUser();

            userVerification.AssociationID = _encryptionService.Encrypt(currentUser.AssociationID);
            userVerification.PropertyID = _encryptionService.Encrypt(currentUser.UserDto.PropertyID);
            userVerification.PropertyID2 = _encryptionService.Encrypt(propertyId.ToString());


            // Only the property identifiers are encrypted. The history id is sent as its plain
            // decimal string, so 7 becomes "7".
            var accountLeaderRequest = new AccountLeaderRequestDTO {HistoryID = historyId.ToString(), UserVerficationDTO= userVerification };
            AccountLeaderResponseDTO result = await Post<AccountLeaderRequestDTO, AccountLeaderResponseDTO>(ServiceUrls.GetBoardTaskAccountLeaderUrl, accountLeaderRequest, true);

            return result;
        }

        public async Task<BoardTaskAttachmentResponse> GetBoardTaskAttachment(string boardTaskAttachmentID, string boardTaskID)
        {
            // The attachment id arrives encrypted and is decrypted and encrypted again with the
            // injected service. The board task id is forwarded exactly as received.
            var requestDTO = new BoardTaskAttachmentRequestDTO { BoardTaskAttachmentID = _encryptionService.Encrypt(_encryptionService.Decrypt(boardTaskAttachmentID)), BoardTaskID = boardTaskID };

            BoardTaskAttachmentResponse resultList = await Post<BoardTaskAttachmentResponse>(ServiceUrls.GetBoardTaskAttachmentUrl, requestDTO,true);
            return resultList;
        }
        public async Task<BoardTaskAddAttachmentResponseDTO> AddBoardTaskMessageAttachment(BoardTaskAddAttachmentRequestDTO requestDTO)
        {
            // The caller's request is posted untouched; no user name or encryption is added here.
            var result = await Post<BoardTaskAddAttachmentResponseDTO>(ServiceUrls.AddBoardTaskMessageUrl, requestDTO,true);
            return result;
        }
    }
}
