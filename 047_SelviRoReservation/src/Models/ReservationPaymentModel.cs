using System;

namespace SelviRo.Reservation.Models
{
    /// <summary>
    /// Starts the card payment of a held booking with the card the payment form tokenized.
    /// </summary>
    public class ReservationPaymentModel
    {
        public string PropertyId { get; set; }

        public string RevoPayToken { get; set; }

        public int TokenId { get; set; }

        public DateTime ReservationStart { get; set; }

        public string LastFour { get; set; }

        public string ExpirationMMYY { get; set; }

        public decimal PaymentAmount { get; set; }

        public decimal DepositAmount { get; set; }

        public decimal ConvenienceFee { get; set; }

        public string FirstName { get; set; }

        public string LastName { get; set; }

        public AddressModel Address { get; set; }

        public string PhoneNumber { get; set; }

        public string EmailAddress { get; set; }
    }
}
