using System;
using SelviRo.Reservation.Enums;

namespace SelviRo.Reservation.Models
{
    /// <summary>
    /// Completes a held booking: its length, guests and visibility, the booker's details and,
    /// when paid now, the payment made for it.
    /// </summary>
    public class UpdateReservationRequest
    {
        public int BookingId { get; set; }

        public int AmenityId { get; set; }

        public int SpaceId { get; set; }

        public DateTime StartDateTime { get; set; }

        public int Slots { get; set; }

        public AmenityVisibility Visibility { get; set; }

        public int Guests { get; set; }

        public int ConfirmationNumber { get; set; }

        public string Note { get; set; }

        public bool PayLaterClicked { get; set; }

        public int VelberelPaymentToken { get; set; }

        public decimal PaymentAmount { get; set; }

        public decimal PaymentFee { get; set; }

        public decimal DepositAmount { get; set; }

        public decimal DepositFee { get; set; }

        public DateTime? DepositDate { get; set; }

        public string RevoTokenId { get; set; }

        public string LastFour { get; set; }

        public string ExpirationMMYY { get; set; }

        public string ManagementCode { get; set; }

        public PhoneNumberModel PhoneNumber { get; set; }

        public string FirstName { get; set; }

        public string LastName { get; set; }

        public AddressModel BillingAddress { get; set; }

        public string EmailAddress { get; set; }
    }
}
