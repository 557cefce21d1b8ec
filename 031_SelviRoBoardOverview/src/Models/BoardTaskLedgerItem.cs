/*
 * Holds one ledger transaction and splits its signed MoneyAmount into display columns: positive
 * values are payments, and negative values are charges shown without the sign.
 */
using System;
using SelviRo.Core.Utility;

namespace SelviRo.BoardOverview.Models
{
    public class BoardTaskLedgerItem
    {
        public decimal TransactionId { get; set; }
        public DateTime Date { get; set; }
        public string Description { get; set; }
        public string CheckNumber { get; set; }
        public decimal MoneyAmount { get; set; }
        public decimal BalanceAmount { get; set; }
        public decimal PreviousPaidAmount { get; set; }
        public string PreviousPaid => PreviousPaidAmount.ToEnUsCurrencyFormat();
        /// <summary>
        /// The previous paid and previous charge lines show only for nonzero amounts.
        /// </summary>
        public bool ShouldShowPreviousPaidAmount => PreviousPaidAmount != decimal.Zero;
        public decimal PreviousChargeAmount { get; set; }
        public string PreviousCharge => PreviousChargeAmount.ToEnUsCurrencyFormat();
        public bool ShouldShowPreviousChargeAmount => PreviousChargeAmount != decimal.Zero;
        /// <summary>
        /// A missing description falls back to the label eCheck.
        /// </summary>
        public string LedgerDescription => string.IsNullOrEmpty(Description) ? "eCheck" : Description;
        public string LedgerDate => Date > DateTime.MinValue ? Date.ToString("MM/dd/yyyy") : string.Empty;
        /// <summary>
        /// A zero amount fills neither Paid nor Charge, and both of their Show flags are false.
        /// </summary>
        public string Paid => MoneyAmount > decimal.Zero ? MoneyAmount.ToEnUsCurrencyFormat() : "";
        public bool ShouldShowPaidAmount => MoneyAmount > decimal.Zero;
        /// <summary>
        /// Negating turns, for example, -25.50 into 25.50 before currency formatting.
        /// </summary>
        public string Charge => MoneyAmount < decimal.Zero ? (MoneyAmount * -1).ToEnUsCurrencyFormat() : "";
        public string Balance => BalanceAmount.ToEnUsCurrencyFormat();
        public bool ShouldShowChargeAmount => MoneyAmount < decimal.Zero;
    }
}
