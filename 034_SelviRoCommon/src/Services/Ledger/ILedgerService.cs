/*
 * Declares the ledger lookups: the ledger list, with an optional date, and one ledger's
 * transactions between two dates.
 */
using System;
using System.Collections.Generic;
using System.Threading.Tasks;
using SelviRo.Common.Models.Ledger;

namespace SelviRo.Common.Services.Ledger
{
    public interface ILedgerService
    {
        Task<List<LedgerModel>> GetLedgers(DateTime? futureDate = default(DateTime?));
        Task<LedgerTransactionsModel> GetLedgerTransactions(DateTime fromDate, DateTime toDate, int id);
    }
}
