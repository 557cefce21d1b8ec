namespace SelviRo.Reservation.Models
{
    /// <summary>
    /// A bookable space of an amenity (a court, a room).
    /// </summary>
    public class Space
    {
        public int Id { get; set; }

        public string Name { get; set; }
    }
}
