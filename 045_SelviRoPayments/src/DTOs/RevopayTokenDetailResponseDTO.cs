/*
 * Response carrying a stored RevoPay token, a management code and a least recurring payment date,
 * with message lists created empty.
 */
using SelviRo.Core.DTOs;
using System;
using System.Collections.Generic;

namespace SelviRo.Payments.DTOs
{
    public class RevopayTokenDetailResponseDTO : IResponseDTO
    {
        public List<ValidationMessage> ValidationMessages { get; set; } = new List<ValidationMessage>();
        public List<ExceptionMessage> ExceptionMessages { get; set; } = new List<ExceptionMessage>();

        public RevopayTokenDetailResponseDTO()
        {
            ValidationMessages = new List<ValidationMessage>();
            ExceptionMessages = new List<ExceptionMessage>();
        }
        public string RevoPayToken { get; set; }
        public string txtMgmtCode { get; set; }
        /// <summary>
        /// A non-nullable DateTime, so a response with no date set holds DateTime.MinValue rather
        /// than null.
        /// </summary>
        public DateTime LeastRecurringPaymentDate { get; set; }
    }
}
