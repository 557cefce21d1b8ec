namespace SelviRo.Reservation.Models
{
    public class PhoneNumberModel
    {
        public string Number { get; set; }
    }
}
