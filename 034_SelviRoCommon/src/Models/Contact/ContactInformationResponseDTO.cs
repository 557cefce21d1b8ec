/*
 * Carries the association's name, address, email and phone. It implements IResponseDTO directly
 * and declares its own message lists.
 */
using System.Collections.Generic;
using SelviRo.Core.DTOs;

namespace SelviRo.Common.Models.Contact
{
    /// <summary>
    /// The association's own contact details; the names match ContactInfo.
    /// </summary>
    public class ContactInformationResponseDTO : IResponseDTO
    {
        public string CompanyName { get; set; }
        public string Address1 { get; set; }
        public string Address2 { get; set; }
        public string EmailAddress { get; set; }
        public string CompanyPhone { get; set; }
        public string CompanyCity { get; set; }
        public string CompanyState { get; set; }
        public string CompanyZip { get; set; }
        /// <summary>
        /// Both message lists start empty, so a response with no messages never holds null lists.
        /// </summary>
        public List<ValidationMessage> ValidationMessages { get; set; } = new List<ValidationMessage>();
        public List<ExceptionMessage> ExceptionMessages { get; set; } = new List<ExceptionMessage>();
    }
}
