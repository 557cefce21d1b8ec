using SelviRo.Payments.Models.ECheck;

namespace SelviRo.Payments.Models
{
    /// <summary>
    /// eCheck verification extended with the recurring plan settings.
    /// </summary>
    public class EcheckRecurringVerificationModel : ECheckVerificationModel, IEcheckRecurringVerificationModel
    {
        /// <summary>
        /// Recurring Payment Capital from API for paymentplan payload   
        /// </summary>
        public string Frequency { get; set; }

        /// <summary>
        /// RecurringPayment deserialized by md2 response property RecurringPaymentDates
        /// These dates are required for db to check frequency type
        /// </summary>
        public RecurringPaymentDates RecurringPaymentDates { get; set; }

        /// <summary>
        /// To renew yearly plan or not. 
        /// True if user did not select plan yet
        /// False if user selected plan and will pay yearly amount only
        /// </summary>
        public bool IsRenewPlan { get; set; }
    }
}
