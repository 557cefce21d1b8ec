namespace SelviRo.Common.Models.About
{
    /// <summary>
    /// The terms and conditions link, encrypted.
    /// </summary>
    public class TermsAndConditionResponseDTO
    {
        public string TermsAndCondition { get; set; }
    }
}
