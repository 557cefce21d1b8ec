/*
 * Returns whether payment is available for a homeowner and whether subledgers are on. It also
 * carries the validation and exception message lists required by IResponseDTO.
 */
using System.Collections.Generic;
using SelviRo.Core.DTOs;

namespace SelviRo.Config.Models;

public class PaymentmoduleAvailabilityResponseDTO : IResponseDTO
{
    public bool PaymentAvailableForHomeOwner { get; set; }

    /// <summary>
    /// Both lists start empty, so callers can add to them or iterate them at once. A setter can
    /// still replace them with null.
    /// </summary>
    public List<ValidationMessage> ValidationMessages { get; set; } = new List<ValidationMessage>();

    public List<ExceptionMessage> ExceptionMessages { get; set; } = new List<ExceptionMessage>();

    public bool SubledgersEnabled { get; set; }
}
