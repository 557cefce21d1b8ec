namespace SelviRo.Reservation.Models
{
    /// <summary>
    /// An entry of the reservation status filter.
    /// </summary>
    public class ReservationStatusModel
    {
        public int Id { get; set; }

        public string Name { get; set; }
    }
}
