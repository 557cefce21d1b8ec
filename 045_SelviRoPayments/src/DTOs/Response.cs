/*
 * Result record with the same ten fields as PaymentFeeDTO: status, token, fees, confirmation
 * number, deposit date and totals. SoapMessageErrors carries any error detail.
 */
using SelviRo.Core.Models;

namespace SelviRo.Payments.DTOs
{
    public class Response
    {
        public int Status { get; set; }
        public int VelberelPaymentToken { get; set; }
        public decimal Fee { get; set; }
        public SoapMessageErrors Errors { get; set; }
        public int ConfirmationNumber { get; set; }
        public string DepositDate { get; set; }
        public decimal PaymentFee { get; set; }
        public decimal DepositFee { get; set; }
        public decimal TotalPaymentAmount { get; set; }
        public decimal TotalSecDepositAmt { get; set; }
    }
}
