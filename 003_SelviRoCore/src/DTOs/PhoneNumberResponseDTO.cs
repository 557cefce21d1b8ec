/*
 * Result of saving phone numbers: whether it saved, the association, a broadcast indicator and the
 * previous home, work and mobile numbers, plus message lists.
 */
using System.Collections.Generic;

namespace SelviRo.Core.DTOs
{
    public class PhoneNumberResponseDTO : IResponseDTO
    {
        public PhoneNumberResponseDTO()
        {
            // Both message lists start empty, so callers can add to them without a null check.
            ValidationMessages = new List<ValidationMessage>();
            ExceptionMessages = new List<ExceptionMessage>();
        }
        public bool Saved { get; set; }
        public int AssociationId { get; set; }
        public string Association { get; set; }
        public int IsBroadcastDone { get; set; }
        public string HomePhoneOld { get; set; }
        public string WorkPhoneOld { get; set; }
        public string MobilePhoneOld { get; set; }
        public List<ValidationMessage> ValidationMessages { get; set; } = new List<ValidationMessage>();
        public List<ExceptionMessage> ExceptionMessages { get; set; } = new List<ExceptionMessage>();
    }
}
