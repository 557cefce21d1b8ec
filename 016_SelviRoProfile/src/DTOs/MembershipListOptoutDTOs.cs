/*
 * Carries the membership list choice between client and server. The first response reports the
 * stored choice with its email, address lines, signature and date. The request sends a new choice
 * together with a user verification block. The second response only says whether the save took
 * effect. Every response starts with empty validation and exception lists rather than null ones.
 */
using System;
using System.Collections.Generic;
using SelviRo.Core.DTOs;

namespace SelviRo.Profile.Models
{
    /// <summary>
    /// The membership list choice as the server sends it; the client names these types in the
    /// Models namespace.
    /// </summary>
    public class MembershipListOptoutResponseDTO : IResponseDTO
    {
        /// <summary>
        /// The response carries separate opt-out and opt-in flags, while the request sends only the
        /// opt-out flag.
        /// </summary>
        public bool numMembershipListOptOut { get; set; }
        public bool numMembershipListOptIn { get; set; }
        public string txtMembershipListOptOutEmailAddress { get; set; }
        public string txtMembershipListOptOutAddress1 { get; set; }
        public string txtMembershipListOptOutAddress2 { get; set; }
        public string txtMembershipListOptOutSignature { get; set; }
        /// <summary>
        /// Received as a DateTime, whereas the request below sends the date as text.
        /// </summary>
        public DateTime dteMembershipListOptOutDate { get; set; }
        public List<ValidationMessage> ValidationMessages { get; set; } = new List<ValidationMessage>();
        public List<ExceptionMessage> ExceptionMessages { get; set; } = new List<ExceptionMessage>();
    }

    public class MembershipListOptoutDetailsRequestDTO : IRequestDto
    {
        public bool numMembershipListOptOut { get; set; }
        public string txtMembershipListOptOutEmailAddress { get; set; }
        public string txtMembershipListOptOutAddress1 { get; set; }
        public string txtMembershipListOptOutAddress2 { get; set; }
        public string txtMembershipListOptOutSignature { get; set; }
        /// <summary>
        /// Text, so the caller decides the date's format before sending.
        /// </summary>
        public string dteMembershipListOptOutDate { get; set; }
        /// <summary>
        /// Sent with the save request, together with the choice itself.
        /// </summary>
        public UserVerificationDTO UserVerficationDTO { get; set; }
    }

    public class MembershipListOptoutDetailsResponseDTO : IResponseDTO
    {
        /// <summary>
        /// Reports whether the server stored the choice; the message lists carry any reasons it did
        /// not.
        /// </summary>
        public bool Saved { get; set; }
        public List<ValidationMessage> ValidationMessages { get; set; } = new List<ValidationMessage>();
        public List<ExceptionMessage> ExceptionMessages { get; set; } = new List<ExceptionMessage>();
    }
}
