/*
 * Groups a task's ledger lines with a previous balance and the date that balance runs through.
 */
using System;
using System.Collections.Generic;

namespace SelviRo.BoardOverview.Models
{
    public class BoardTaskLedger
    {
        public decimal PreviousBalance { get; set; }
        public DateTime BalanceDateThrough { get; set; }
        public List<BoardTaskLedgerItem> LedgerItems { get; set; }
    }
}
