/*
 * Returns the contact and address details found by a registration auto-match. StreetNumber is an
 * int while the other address parts are strings, so an unset street number is 0. The message lists
 * start empty, so callers can add to them without null checks.
 */
using SelviRo.Core.DTOs;
using System.Collections.Generic;

namespace SelviRo.Common.Models.Registration
{
    public class AutoMatchMethodForRegistrationResponseDTO : IResponseDTO
    {
        public string FirstName { get; set; }
        public string EmailAddress { get; set; }
        public int StreetNumber { get; set; }
        public string StreetAddress { get; set; }
        public string City { get; set; }
        public string State { get; set; }
        public string Zip { get; set; }
        public string UnitNumber { get; set; }
        public string AdditionalAddress { get; set; }
        public List<ValidationMessage> ValidationMessages { get; set; } = new List<ValidationMessage>();
        public List<ExceptionMessage> ExceptionMessages { get; set; } = new List<ExceptionMessage>();
    }
}
