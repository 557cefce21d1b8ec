/*
 * Serves the board accounts receivable screens by forwarding each request to the accounts
 * receivable service client and mapping the returned DTO to a view model with AutoMapper. The list
 * call takes the filter values, and the per-property calls (work orders, collections, violations,
 * ledger) take the PropertyID2 string, passed through unchanged. Violation detail is the one call
 * that returns the client's DTO directly, without mapping. No state is kept between calls apart
 * from the injected dependencies.
 */
using AutoMapper;
using SelviRo.BoardOverview.DTOs;
using SelviRo.BoardOverview.Models.BoardAccountReceivables;
using SelviRo.BoardOverview.ServiceClients.AccountsReceivables;
using SelviRo.Core.Services;
using SelviRo.Violations.DTOs;
using SelviRo.WorkOrder.DTOs;
using System;
using System.Threading.Tasks;

namespace SelviRo.BoardOverview.Services.AccountReceivable
{
    public class BoardAccountsReceivableService : ServiceBase, IBoardAccountsReceivablesService
    {
        private readonly IEncryptionService _encryptionService;
        private readonly IMapper _mapperService;
        private readonly IBoardAccountsReceivablesServiceClient _serviceClient;

        public BoardAccountsReceivableService(IBoardAccountsReceivablesServiceClient boardaccountsreceivablesserviceclient,
                                          IMapper mapperService,
                                          IEncryptionService encryptionService,
                                          IUserDataService userDataService) : base(userDataService)
        {
            _serviceClient = boardaccountsreceivablesserviceclient;
            _encryptionService = encryptionService;
            _mapperService = mapperService;
        }

        /// <summary>
        /// The five filters go to the client in the same order and unchanged; this method adds no
        /// defaults and does not validate them, so their meaning is fixed by the client and
        /// service.
        /// </summary>
        public async Task<BoardAccountReceivableResponseDTOModel> GetBoardAccountReceivableList(int holdReasonID, int collectionLevelID, int partialPayment, int days, string additionalSearch)
        {
            var boardAccountReceivableResult = await _serviceClient.GetBoardAccountReceivableList(holdReasonID, collectionLevelID, partialPayment, days, additionalSearch);

            // The whole response is mapped, not just a list inside it, so summary fields travel
            // with the rows.
            var response = _mapperService.Map<BoardAccountReceivableResponseDTOModel>(boardAccountReceivableResult);

            return response;
        }

        /// <summary>
        /// Work orders for one property come back as the shared WorkOrderListResponseModel rather
        /// than a board-specific model.
        /// </summary>
        public async Task<WorkOrderListResponseModel> GetBoardARCWorkOrder(string PropertyID2)
        {
            try
            {
                var result = await _serviceClient.GetBoardARCWorkOrder(PropertyID2);
                return _mapperService.Map<WorkOrderListResponseModel>(result);
            }
            catch (Exception ex)
            {
                throw (ex);
            }
        }

        /// <summary>
        /// Collection data for a property is mapped into a board task collection model.
        /// </summary>
        public async Task<BoardTaskCollectionResponseModel> GetBoardARCCollection(string PropertyID2)
        {
            try
            {
                var result = await _serviceClient.GetBoardARCCollection(PropertyID2);
                return _mapperService.Map<BoardTaskCollectionResponseModel>(result);
            }
            catch (Exception ex)
            {
                throw (ex);
            }
        }

        /// <summary>
        /// Supplies the option lists that callers can use to fill the filters of
        /// GetBoardAccountReceivableList.
        /// </summary>
        public async Task<BoardAccountsReceivablesServiceOptionReponseModel> GetBoardAccountReceivableListOptionList()
        {
            var boardServiceRequestresult = await _serviceClient.GetBoardAccountReceivableListOptionList();

            return _mapperService.Map<BoardAccountsReceivablesServiceOptionReponseModel>(boardServiceRequestresult);
        }

        public async Task<BoardTaskViolationsResponseModel> GetBoardARCViolation(string PropertyID2)
        {
            var result = await _serviceClient.GetBoardARCViolation(PropertyID2);
            return _mapperService.Map<BoardTaskViolationsResponseModel>(result);
        }

        /// <summary>
        /// historyID comes before PropertyID2 both here and in the client call; the two strings
        /// must not be swapped.
        /// </summary>
        public async Task<AccountLeaderResponseModel> GetBoardReceivableLedgerList(string historyID, string PropertyID2)
        {
            var result = await _serviceClient.GetBoardReceivableLedgerList(historyID, PropertyID2);
            return _mapperService.Map<AccountLeaderResponseModel>(result);
        }

        /// <summary>
        /// The ViolationDetailResponseDTO from the violations DTO namespace is returned as is, so
        /// callers work with the service's own shape.
        /// </summary>
        public async Task<ViolationDetailResponseDTO> GetViolationDetailOfBoardAccountReceivables(string violationId)
        {
            return await _serviceClient.GetViolationDetailOfBoardAccountReceivables(violationId);
        }
    }
}
