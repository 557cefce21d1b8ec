/*
 * Bundles an account's previous balance, its ledger lines and its payment-blocking flags;
 * IsNotPaymentBlocked is only the negation of IsPaymentBlocked, so setting IsPaymentBlocked
 * changes both.
 */
using System.Collections.Generic;

namespace SelviRo.Core.Models
{
	public class AccountInformationResponseModel
	{
		public decimal PreviousBalance { get; set; }

		public List<LedgerTransaction> ListLedgerPropertyModel { get; set; }

		public bool IsPaymentBlocked { get; set; }

		public bool IsNotPaymentBlocked => !IsPaymentBlocked;

		public bool IsAssociationPaymentBlocked { get; set; }

		public int BlockedPaymentOptions { get; set; }

		public bool ShowACHActiveFlag { get; set; }
	}
}
