/*
 * Declares the board's accounts-receivable queries: the filter option lists, a filtered receivable
 * list, and lookups of a property's violations, work orders, collections and ledger. Each of those
 * lookups is keyed by a string property identifier, and one more method fetches a violation's
 * detail.
 */
using SelviRo.BoardOverview.Models.BoardAccountReceivables;
using SelviRo.Violations.DTOs;
using System.Threading.Tasks;

namespace SelviRo.BoardOverview.Services.AccountReceivable
{
    public interface IBoardAccountsReceivablesService
    {
        Task<BoardAccountsReceivablesServiceOptionReponseModel> GetBoardAccountReceivableListOptionList();
        Task<BoardAccountReceivableResponseDTOModel> GetBoardAccountReceivableList(int holdReasonID ,int collectionLevelID , int partialPayment ,int days, string additionalSearch);
        Task<BoardTaskViolationsResponseModel> GetBoardARCViolation(string PropertyID2);
        Task<WorkOrderListResponseModel> GetBoardARCWorkOrder(string PropertyID2);
        Task<BoardTaskCollectionResponseModel> GetBoardARCCollection(string PropertyID2);
        /// <summary>
        /// The ledger lookup needs a history ID as well as the property ID.
        /// </summary>
        Task<AccountLeaderResponseModel> GetBoardReceivableLedgerList(string historyID, string PropertyID2);
        Task<ViolationDetailResponseDTO> GetViolationDetailOfBoardAccountReceivables(string violationId);
    }
}
