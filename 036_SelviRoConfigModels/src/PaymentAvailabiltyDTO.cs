/*
 * Wraps a user verification object for a payment availability request; it stays null until
 * assigned.
 */
using SelviRo.Core.DTOs;

namespace SelviRo.Config.Models;

public class PaymentAvailabiltyDTO
{
    public UserVerificationDTO UserVerficationDTO { get; set; }
}
