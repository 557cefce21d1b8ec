using System.Collections.Generic;
using SelviRo.Core.Models;

namespace SelviRo.Common.Models.Ledger
{
    /// <summary>
    /// The transactions of one sub-ledger between two dates.
    /// </summary>
    public class LedgerTransactionsModel
    {
        public int Id { get; set; }
        public List<LedgerTransaction> Transactions { get; set; }
    }
}
