/*
 * String keys for property-change notices, so callers raise changes by constant rather than by
 * literal.
 */
namespace SelviRo.Common.ViewModels
{
    /// <summary>
    /// Names of the bound properties the view models raise changes for.
    /// </summary>
    public static class ViewModelPropertyNames
    {
        /// <summary>
        /// nameof makes each value equal its own identifier, e.g. Email is "Email", so renaming a
        /// constant also changes its value.
        /// </summary>
        public const string SpectrumBtnText = nameof(SpectrumBtnText);
        public const string IsVelberelHo = nameof(IsVelberelHo);
        public const string ContactInfo = nameof(ContactInfo);
        public const string IsFormValid = nameof(IsFormValid);
        public const string ContactUsPageSubmit = nameof(ContactUsPageSubmit);
        public const string Name = nameof(Name);
        public const string PropertyAddress = nameof(PropertyAddress);
        public const string Email = nameof(Email);
        public const string Telephone = nameof(Telephone);
        public const string Details = nameof(Details);
        public const string AssociationName = nameof(AssociationName);
        public const string WebViewSource = nameof(WebViewSource);
        public const string CustomContentPageTitle = nameof(CustomContentPageTitle);
    }
}
