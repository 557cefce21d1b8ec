/*
 * Describes one reservation payment charged to the stored Payabli method named by StoredMethodId.
 * It carries the payer's contact details and address, the association and management codes, and
 * two separate decimal amounts. ReservationFeesResponse answers with a fee for each of the two
 * amounts.
 */
using System;

namespace SelviRo.Payments.Models.Payabli
{
    /// <summary>
    /// Pays a reservation with a stored Payabli card: the payer, the amounts and the booking's start.
    /// </summary>
    public class ReservationFeesRequest
    {
        public string AssocCode { get; set; }
        public string Address { get; set; }
        public string CardType { get; set; }
        public string City { get; set; }
        public decimal DepositAmount { get; set; }
        public string Email { get; set; }
        public string FirstName { get; set; }
        public string IpAddress { get; set; }
        public string LastName { get; set; }
        public string ManagementCode { get; set; }
        public decimal PaymentAmount { get; set; }
        public string Phone { get; set; }
        /// <summary>
        /// This is an int, while PropertyId is held as text.
        /// </summary>
        public int PropertyHomewonerId { get; set; }
        public string PropertyId { get; set; }
        /// <summary>
        /// This is a full DateTime, so a time of day travels with it.
        /// </summary>
        public DateTime ReservationStartDate { get; set; }
        public string State { get; set; }
        public string StoredMethodId { get; set; }
        public string Zip { get; set; }
    }
}
