/*
 * Editable view of one recurring payment: payer and billing details, amount and fee, schedule,
 * bank details and display flags.
 */
namespace SelviRo.Payments.DTOs
{
    public class RecurringPaymentEditDTO
    {
        public string PaymentID { get; set; }
        public string FirstName { get; set; }
        /// <summary>
        /// The plan's dates come through this nested object, which is null unless assigned; its
        /// unset DateTime fields read as DateTime.MinValue.
        /// </summary>
        public RecurringPaymentDate RecurringPaymentDate { get; set; }
        public string Frequency { get; set; }
        public string LastName { get; set; }
        public string PropertyAddress { get; set; }
        public int AssociationID { get; set; }
        public string Zip { get; set; }
        public string PhoneNumber { get; set; }
        public string BillingAddress { get; set; }
        public string BillingCity { get; set; }
        public string BillingState { get; set; }
        public string BillingEmail { get; set; }
        public decimal PaymentAmount { get; set; }
        public decimal Fee { get; set; }
        public bool IsYearlyPlan { get; set; }
        /// <summary>
        /// An int day value that reads 0 when no value is assigned.
        /// </summary>
        public int MonthlyProcessDay { get; set; }
        public bool IsECheckFeeTurnOffForRecurPayMent { get; set; }
        public bool PayAssessmentBalanceCheckBoxChecked { get; set; }
        public bool PayCurrentBalanceCheckBoxChecked { get; set; }
        /// <summary>
        /// Held apart from Fee, so the fee already on record and a newly calculated one can be kept
        /// side by side.
        /// </summary>
        public decimal ExistingFee { get; set; }
        /// <summary>
        /// Account and routing numbers are strings, so leading zeros survive.
        /// </summary>
        public string BankAccountNumber { get; set; }
        public string BankRoutingNumber { get; set; }
        public bool ShowACHActiveFlag { get; set; }
        public bool HasAssessments { get; set; }
        public bool HasSubLedgerRecurringPaymentTurnedOff { get; set; }
    }
}
