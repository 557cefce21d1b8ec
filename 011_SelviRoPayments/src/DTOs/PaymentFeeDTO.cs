/*
 * Holds a payment fee result: the fee, a payment token, a numeric status and SOAP error details,
 * plus confirmation, deposit and total amount fields.
 */
using SelviRo.Core.Models;

namespace SelviRo.Payments.DTOs
{
    public class PaymentFeeDTO
    {
        public decimal Fee { get; set; }
        public int VelberelPaymentToken { get; set; }
        public int Status { get; set; }
        public SoapMessageErrors Errors { get; set; }

        public int ConfirmationNumber { get; set; }
        /// <summary>
        /// The deposit date is stored as text, so no date format is enforced by this type.
        /// </summary>
        public string DepositDate { get; set; }
        public decimal PaymentFee { get; set; }
        public decimal DepositFee { get; set; }
        public decimal TotalSecDepositAmt { get; set; }
        public decimal TotalPaymentAmount { get; set; }
    }
}
