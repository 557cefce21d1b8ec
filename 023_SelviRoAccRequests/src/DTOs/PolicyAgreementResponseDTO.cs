/*
 * Carries two text blocks, the misc payment terms and the privacy policy, along with messages.
 */
using SelviRo.Core.DTOs;
using System.Collections.Generic;

namespace SelviRo.AccRequests.DTOs
{
    public class PolicyAgreementResponseDTO : IResponseDTO
    {
        public List<ValidationMessage> ValidationMessages { get; set; } = new List<ValidationMessage>();
        public List<ExceptionMessage> ExceptionMessages { get; set; } = new List<ExceptionMessage>();

        public string MiscPaymentsTermsandConditions { get; set; }
        public string PrivacyPolicy { get; set; }
    }
}
