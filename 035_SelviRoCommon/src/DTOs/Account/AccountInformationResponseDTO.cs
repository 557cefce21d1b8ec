/*
 * Carries a ledger query's result: a previous balance, the ledger lines, payment-blocking and ACH
 * flags, and validation and exception messages, with both message lists starting empty so callers
 * can add to them without null checks.
 */
namespace SelviRo.Common.DTOs.Account
{
    using System.Collections.Generic;
    using SelviRo.Core.DTOs;
    public class AccountInformationResponseDTO : IResponseDTO
    {
        public decimal PreviousBalance { get; set; }
        public List<AccountInformationDetail> ListLedgerPropertyDTO { get; set; }
        public bool IsPaymentBlocked { get; set; }
        public bool IsAssociationPaymentBlocked { get; set; }
        public int BlockedPaymentOptions { get; set; }
        public bool ShowACHActiveFlag { get; set; }

        public List<ValidationMessage> ValidationMessages { get; set; } = new List<ValidationMessage>();
        public List<ExceptionMessage> ExceptionMessages { get; set; } = new List<ExceptionMessage>();
    }
}
