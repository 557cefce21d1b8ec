/*
 * One ledger line with display helpers. The signed Amount is split so negative values show as
 * payments, and zero or positive values show as charges.
 */
using System;
using SelviRo.Core.Utility;

namespace SelviRo.Core.Models
{
	public class LedgerTransaction
	{
		public string Description { get; set; }
		public DateTime? TransactionDate { get; set; }
		public decimal? Amount { get; set; }
		public decimal Balance { get; set; }

		public bool ShouldShowTransactionDate => TransactionDate != null;

		public bool IsPayment =>
			Amount != null && Amount < 0;

		public bool IsCharge =>
			Amount != null && Amount >= 0;

		public string FormattedTransactionDate =>
			TransactionDate == null ? "" :
			TransactionDate.Value.ToString("MM/dd/yyyy");

		public string FormattedPayment => 
			Amount == null ? "" :
			Amount < 0 ? (Amount.Value * -1).ToEnUsCurrencyFormat() : "";

		public string FormattedCharge =>
			Amount == null ? "" :
			Amount >= 0 ? Amount.Value.ToEnUsCurrencyFormat() : "";

		public string FormattedBalance =>
			Balance.ToEnUsCurrencyFormat();
	}
}
