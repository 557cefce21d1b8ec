/*
 * Carries the management company's name, address, email and phone in one response. It implements
 * IResponseDTO directly rather than deriving from ResponseDTO, so it declares the validation and
 * exception message lists itself.
 */
using System.Collections.Generic;
using SelviRo.Core.DTOs;

namespace SelviRo.Common.Models.Contact
{
    /// <summary>
    /// The management company's contact details.
    /// </summary>
    public class ContactAddressCompanyInfoResponseDTO : IResponseDTO
    {
        public string ManagementCompnayName { get; set; }
        public string ManagementCompanyAddress1 { get; set; }
        public string ManagementCompanyAddress2 { get; set; }
        public string ManagementCompanyEmail { get; set; }
        public string ManagementCompanyPhone { get; set; }
        public string ManagementCompanyCity { get; set; }
        public string ManagementCompanyState { get; set; }
        public string ManagementCompanyZip { get; set; }
        /// <summary>
        /// Both message lists start empty, so a response with no messages never holds null lists.
        /// </summary>
        public List<ValidationMessage> ValidationMessages { get; set; } = new List<ValidationMessage>();
        public List<ExceptionMessage> ExceptionMessages { get; set; } = new List<ExceptionMessage>();
    }
}
