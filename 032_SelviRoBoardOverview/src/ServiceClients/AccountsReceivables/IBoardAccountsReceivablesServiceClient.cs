/*
 * Declares the asynchronous calls for the board's accounts receivable view. One call lists
 * accounts by hold reason, collection level, partial payment, days and a free search string, and
 * another returns the option list. The remaining calls load one property's violations, work
 * orders, collection history or ledger by its property id string, or load one violation's detail.
 * The response types come from this module and from the Violations and WorkOrder namespaces.
 */
using SelviRo.BoardOverview.DTOs;
using SelviRo.Violations.DTOs;
using SelviRo.WorkOrder.DTOs;
using System.Threading.Tasks;

namespace SelviRo.BoardOverview.ServiceClients.AccountsReceivables
{
    /// <summary>
    /// Contract for the board's accounts receivable calls; property ids arrive encrypted.
    /// </summary>
    public interface IBoardAccountsReceivablesServiceClient
    {
        Task<BoardAccountReceivableResponseDTO> GetBoardAccountReceivableList(int holdReasonId, int collectionLevelId, int partialPayment, int days, string additionalSearch);
        Task<BoardTaskViolationsResponseDTO> GetBoardARCViolation(string propertyId2);
        Task<WorkOrderListResponseDTO> GetBoardARCWorkOrder(string propertyId2);
        Task<BoardTaskCollectionResponseDTO> GetBoardARCCollection(string propertyId2);
        /// <summary>
        /// The ledger needs a historyId as well as the property id and returns the
        /// AccountLeaderResponseDTO declared with the board task types.
        /// </summary>
        Task<AccountLeaderResponseDTO> GetBoardReceivableLedgerList(string historyId, string propertyId2);
        Task<ViolationDetailResponseDTO> GetViolationDetailOfBoardAccountReceivables(string violationId);
        Task<BoardAccountsReceivablesServiceOptionReponseDTO> GetBoardAccountReceivableListOptionList();
    }
}
