/*
 * Payment result read from a SOAP message: status, integer payment token and confirmation number,
 * deposit date as text, the fee and total amounts, and any errors nested as SoapMessageErrors.
 */
namespace SelviRo.Core.Models
{
    public class SoapMessagePayment
    {
        public int Status { get; set; }

        public int VelberelPaymentToken { get; set; }

        public decimal Fee { get; set; }

        public int FeeSetupId { get; set; }

        public SoapMessageErrors Errors { get; set; }

        public int ConfirmationNumber { get; set; }

        public string DepositDate { get; set; }

        public decimal PaymentFee { get; set; }

        public decimal DepositFee { get; set; }

        public decimal TotalPaymentAmount { get; set; }

        public decimal TotalSecDepositAmt { get; set; }
    }
}
