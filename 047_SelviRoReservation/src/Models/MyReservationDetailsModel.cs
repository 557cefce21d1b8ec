namespace SelviRo.Reservation.Models
{
    /// <summary>
    /// One reservation as the details page shows it. Id is its confirmation number; ShowCancelButton
    /// is set while it can still be cancelled, CancelFlag once it has been.
    /// </summary>
    public class MyReservationDetailsModel
    {
        public string Id { get; set; }

        public int ConfirmationNumber { get; set; }

        public string AmenityName { get; set; }

        public string SpaceName { get; set; }

        public string StartDate { get; set; }

        public string StartEndTime { get; set; }

        public int Guests { get; set; }

        public string Visibility { get; set; }

        public string Status { get; set; }

        public string Note { get; set; }

        public decimal PaymentAmount { get; set; }

        public string PaymentStatus { get; set; }

        public decimal DepositAmount { get; set; }

        public decimal TotalDeposit { get; set; }

        public string TotalDepositExplanation { get; set; }

        public string DepositStatus { get; set; }

        public int CancellationWindow { get; set; }

        public bool ShowCancelButton { get; set; }

        public bool CancelFlag { get; set; }
    }
}
