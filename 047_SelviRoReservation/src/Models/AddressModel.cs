namespace SelviRo.Reservation.Models
{
    /// <summary>
    /// The billing address sent with a reservation and its payment.
    /// </summary>
    public class AddressModel
    {
        public string Address1 { get; set; }

        public string Address2 { get; set; }

        public int StreetNumber { get; set; }

        public string Unit { get; set; }

        public string City { get; set; }

        public string State { get; set; }

        public string ZipCode { get; set; }
    }
}
