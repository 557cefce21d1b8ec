/*
 * Fee result that matches Response field for field, with error detail typed as SoapMessageErrors
 * from the core models. Numeric fields default to 0, and DepositDate stays a string.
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
        public string DepositDate { get; set; }
        public decimal PaymentFee { get; set; }
        public decimal DepositFee { get; set; }
        public decimal TotalSecDepositAmt { get; set; }
        public decimal TotalPaymentAmount { get; set; }
    }
}
