using SelviRo.Common.Models.Ledger;
using SelviRo.Core;
using SelviRo.Core.Services;
using System;
using System.Collections.Generic;
using System.Threading.Tasks;

namespace SelviRo.Common.Services.Ledger
{
    public class LedgerService : ILedgerService
    {
        IApiService _apiService;

        public LedgerService(IApiService apiService)
        {
            _apiService = apiService;
        }
        public async Task<List<LedgerModel>> GetLedgers(DateTime? futureDate = default(DateTime?))
        {
            // ToShortDateString follows the device culture, so the query date format varies by
            // locale.
            var url = futureDate.HasValue ? $"api/Ledgers?toDate={futureDate.Value.ToShortDateString()}" : "api/Ledgers";
            return await _apiService.GetAllAsync<LedgerModel>(url);
        }

        /// <summary>
        /// Both bounds are formatted with the device's short date pattern, like GetLedgers.
        /// </summary>
        public async Task<LedgerTransactionsModel> GetLedgerTransactions(DateTime fromDate, DateTime toDate, int id)
        {
            var url = string.Format("api/Ledgers/{0}?fromDate={1}&toDate={2}", id, fromDate.ToShortDateString(), toDate.ToShortDateString());
            return await _apiService.GetAsync<LedgerTransactionsModel>(url);
        }
    }
}
