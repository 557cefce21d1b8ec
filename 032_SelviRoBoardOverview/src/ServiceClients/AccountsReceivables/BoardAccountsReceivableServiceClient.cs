/*
 * Wraps the board accounts-receivable endpoints. The list and option calls post plain request
 * DTOs. The violation, work order, collection and ledger calls start from the base class's user
 * verification object and put the given property identifier into PropertyID2 before posting it.
 * That identifier arrives in encrypted form, and each of those methods decrypts it and encrypts it
 * again with the base EncryptionService. The methods share no state beyond the base class and may
 * run in any order.
 */
using SelviRo.BoardOverview.DTOs;
using SelviRo.Core.DTOs;
using SelviRo.Core.ServiceClients;
using SelviRo.Core.Services;
using SelviRo.Core.Models;
using SelviRo.Violations.DTOs;
using SelviRo.WorkOrder.DTOs;
using System.Threading.Tasks;
using System;

namespace SelviRo.BoardOverview.ServiceClients.AccountsReceivables
{
    public class BoardAccountsReceivableServiceClient : ServiceClientBase, IBoardAccountsReceivablesServiceClient
    {
        private readonly IUserDataService _userDataService;

        public BoardAccountsReceivableServiceClient(IUserDataService userDataService)
        {
            _userDataService = userDataService;
        }

        /// <summary>
        /// All filters are passed through as given. Nothing is defaulted or range-checked here, so
        /// zero or null values reach the server unchanged.
        /// </summary>
        public async Task<BoardAccountReceivableResponseDTO> GetBoardAccountReceivableList(int holdReasonId, int collectionLevelId, int partialPayment, int days, string additionalSearch)
        {
            var requestDTO = new BoardAccountReceivableRequestDTO
            {
                HoldReasonID = holdReasonId,
                CollectionLevelID = collectionLevelId,
                PartialPayment = partialPayment,
                Days = days,
                AdditionalSearch = additionalSearch,
            };

            BoardAccountReceivableResponseDTO result = await Post<BoardAccountReceivableResponseDTO>(ServiceUrls.Getboardaccountreceivableurl, requestDTO, true);
            return result;
        }

        public async Task<BoardTaskViolationsResponseDTO> GetBoardARCViolation(string propertyId2)
        {
            var userVerification = base.GetEncryptedUserVerification();
            // Decrypting and re-encrypting turns the caller's encrypted property id into the form
            // EncryptionService produces before it is placed in PropertyID2.
            userVerification.PropertyID2 = EncryptionService.EncryptData(EncryptionService.DecryptData(propertyId2));

            BoardTaskViolationsResponseDTO result = await Post<UserVerificationDTO, BoardTaskViolationsResponseDTO>(ServiceUrls.Getboardaccountreceivableviolationsurl, userVerification, true);
            return result;
        }

        public async Task<WorkOrderListResponseDTO> GetBoardARCWorkOrder(string propertyId2)
        {
            var userVerification = base.GetEncryptedUserVerification();
            userVerification.PropertyID2 = EncryptionService.EncryptData(EncryptionService.DecryptData(propertyId2));
            // Unlike the sibling methods, this one decrypts the AssociationID that
            // GetEncryptedUserVerification set. The work order endpoint therefore receives it in
            // decrypted form, while PropertyID2 stays encrypted.
            userVerification.AssociationID = EncryptionService.DecryptData(userVerification.AssociationID);
            WorkOrderListResponseDTO result = await Post<UserVerificationDTO, WorkOrderListResponseDTO>(ServiceUrls.GetBoardReceivableWorkOrderListURL, userVerification, true);
            return result;
        }

        public async Task<BoardTaskCollectionResponseDTO> GetBoardARCCollection(string propertyId2)
        {
            var userVerification = base.GetEncryptedUserVerification();
            // Handles the property id the same way as GetBoardARCViolation; AssociationID is left
            // as the base class set it.
            userVerification.PropertyID2 = EncryptionService.EncryptData(EncryptionService.DecryptData(propertyId2));
            BoardTaskCollectionResponseDTO result = await Post<UserVerificationDTO, BoardTaskCollectionResponseDTO>(ServiceUrls.GetBoardReceivableARCCollectionListURL, userVerification, true);
            return result;
        }

        public async Task<AccountLeaderResponseDTO> GetBoardReceivableLedgerList(string historyId, string propertyId2)
        {
            var userVerification = base.GetEncryptedUserVerification();
            userVerification.PropertyID2 = EncryptionService.EncryptData(EncryptionService.DecryptData(propertyId2));

            // The history id is sent as given, alongside the verification object carrying the
            // re-encrypted property id.
            var requestDTO = new AccountLeaderRequestDTO { HistoryID = historyId, UserVerficationDTO = userVerification };
            AccountLeaderResponseDTO result = await Post<AccountLeaderRequestDTO, AccountLeaderResponseDTO>(ServiceUrls.GetBoardReceivableLedgerListURL, requestDTO, true);
            return result;
        }
        /// <summary>
        /// Unlike the property-scoped calls, the violation id is sent as given, with no decryption
        /// step.
        /// </summary>
        public async Task<ViolationDetailResponseDTO> GetViolationDetailOfBoardAccountReceivables(string violationId)
        {
            var requestDTO = new ViolationDetailRequestDTO
            {
                ViolationID = violationId
            };
            var result = await Post<ViolationDetailResponseDTO>(ServiceUrls.Getboardaccountreceivableviolationdetailurl, requestDTO, true);
            return result;
        }
        public async Task<BoardAccountsReceivablesServiceOptionReponseDTO> GetBoardAccountReceivableListOptionList()
        {
            // This overload posts only the URL and flag, with no request body.
            var result = await Post<BoardAccountsReceivablesServiceOptionReponseDTO>(ServiceUrls.Getboardaccountreceivableoptionlisturl, true);
            return result;
        }
    }
}
