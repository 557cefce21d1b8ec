using System.Collections.Generic;

namespace SelviRo.Payments.Models.Payabli
{
    /// <summary>
    /// The result of a reservation payment; Status 1 is success, otherwise Errors says why.
    /// </summary>
    public class ReservationFeesResponse
    {
        public int Status { get; set; }
        public int? ConfirmationNumber { get; set; }
        public decimal? PaymentFee { get; set; }
        public decimal? DepositFee { get; set; }
        public List<string> Errors { get; set; }
    }
}
