namespace SelviRo.Reservation.Models
{
    /// <summary>
    /// The answer to a cancellation: CancelFlag is set when the reservation was cancelled.
    /// </summary>
    public class MyReservationDetailModel
    {
        public int ConfirmationNumber { get; set; }

        public string Status { get; set; }

        public bool CancelFlag { get; set; }
    }
}
