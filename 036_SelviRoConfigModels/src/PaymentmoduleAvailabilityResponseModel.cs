/*
 * Carries a single payment-availability flag, which defaults to false.
 */
namespace SelviRo.Config.Models;

public class PaymentmoduleAvailabilityResponseModel
{
    public bool PaymentAvailableForHomeOwner { get; set; }
}
