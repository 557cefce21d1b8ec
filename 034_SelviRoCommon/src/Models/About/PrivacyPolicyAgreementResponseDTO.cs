namespace SelviRo.Common.Models.About
{
    /// <summary>
    /// The privacy policy link, encrypted.
    /// </summary>
    public class PrivacyPolicyAgreementResponseDTO
    {
        public string PrivacyPolicyAgreement { get; set; }
    }
}
