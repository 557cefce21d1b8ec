using SelviRo.Core.Models;

namespace SelviRo.Payments.Models
{
    /// <summary>
    /// Fee and confirmation reply; Status is -1 when the service reports validation errors, which
    /// are then carried in Errors.
    /// </summary>
    public class PaymentFeeDTO
    {
        public decimal Fee { get; set; }

        /// <summary>
        /// Token is an int here while the card model keeps its token as a string.
        /// </summary>
        public int VelberelPaymentToken { get; set; }

        /// <summary>
        /// -1 for Validation Errors
        /// </summary>
        public int Status { get; set; }

        public SoapMessageErrors Errors { get; set; }

        public int ConfirmationNumber { get; set; }

        public string DepositDate { get; set; }

        public decimal PaymentFee { get; set; }

        public decimal DepositFee { get; set; }

        /// <summary>
        /// Total amount to be deposited to security deposit
        /// </summary>
        public decimal TotalSecDepositAmt { get; set; }

        public decimal TotalPaymentAmount { get; set; }
    }
}
