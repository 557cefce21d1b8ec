using SelviRo.Common.Models.Ledger;
using SelviRo.Core;
using SelviRo.Core.Services;
using System;
using System.Collections.Generic;
using System.Globalization;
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
            // The query date is written month/day/year, as an en-US device writes its short date,
            // so it does not vary by locale.
            var url = futureDate.HasValue ? $"api/Ledgers?toDate={futureDate.Value.ToString("M/d/yyyy", CultureInfo.InvariantCulture)}" : "api/Ledgers";
            return await _apiService.GetAllAsync<LedgerModel>(url);
        }

        /// <summary>
        /// Both bounds are formatted with the invariant culture, like GetLedgers.
        /// </summary>
        public async Task<LedgerTransactionsModel> GetLedgerTransactions(DateTime fromDate, DateTime toDate, int id)
        {
            var url = string.Format(CultureInfo.InvariantCulture, "api/Ledgers/{0}?fromDate={1}&toDate={2}", id, fromDate.ToString("M/d/yyyy", CultureInfo.InvariantCulture), toDate.ToString("M/d/yyyy", CultureInfo.InvariantCulture));
            return await _apiService.GetAsync<LedgerTransactionsModel>(url);
        }
    }
}
