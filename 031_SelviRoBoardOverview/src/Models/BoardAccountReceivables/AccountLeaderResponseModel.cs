/*
 * Pairs a previous balance and the date it runs through with the LedgerPropertyModel rows that go
 * with them.
 */
using System;
using System.Collections.Generic;

namespace SelviRo.BoardOverview.Models.BoardAccountReceivables
{
    public class AccountLeaderResponseModel
    {
        public decimal PreviousBalance { get; set; }
        public DateTime BalanceDateThrough { get; set; }
        public List<LedgerPropertyModel> ListLedgerPropertyModel { get; set; }
    }
}
