namespace SelviRo.Common.Models.About
{
    /// <summary>
    /// What the about page shows: the app's title and version and the policy and terms links.
    /// </summary>
    public class AboutApp
    {
        public string AppTitle { get; set; }
        public string PrivacyPolicyAgreement { get; set; }
        public string TermsAndConditions { get; set; }
        public string Version { get; set; }
    }
}
