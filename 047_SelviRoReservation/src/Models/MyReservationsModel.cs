namespace SelviRo.Reservation.Models
{
    /// <summary>
    /// A reservation in the signed-in owner's list; the confirmation number identifies it.
    /// </summary>
    public class MyReservationsModel
    {
        public int ConfirmationNumber { get; set; }

        public string AmenityName { get; set; }

        public string SpaceName { get; set; }

        public string StartDate { get; set; }

        public string StartEndTime { get; set; }

        public string Status { get; set; }
    }
}
