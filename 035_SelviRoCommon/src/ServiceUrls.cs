/*
 * Relative backend routes, each a read-only string beginning with a slash, grouped under comments
 * by the remote service named in their first path segment.
 */
namespace SelviRo.Common
{
    /// <summary>
    /// Service routes
    /// </summary>
    public static class ServiceUrls
    {
        //AccountService
        public static readonly string GetSwitchedAccountDetails = "/ProfileService/GetAllAdditionalAccount";
        public static readonly string AddAccountUrl = "/ProfileService/AddAdditionalAccount";
        public static readonly string GetLedgerDetailsUrl = "/ProfileService/GetAccountLeader";
        public static readonly string PostSwitchAccountUrl = "/ProfileService/SwitchAccount";
        /// <summary>
        /// Ends in a slash, so whatever is appended to it becomes a further path segment rather
        /// than part of the operation name; the same holds for the other routes here that end in a
        /// slash.
        /// </summary>
        public static readonly string AccountDeleteUrl = "/UserService/DeleteUserAccount/";

        //Login Service
        public static readonly string ResetPasswordUrl = "/UserService/Resetpassword";

        //Registration Service
        public static readonly string DynamicRegistrationOption = "/RegistrationService/GetAPIDynamicRegistrationOptions";
        public static readonly string GetAutoMatchMethodForRegistration = "/RegistrationService/AutoMatchMethodForRegistration/";
        public static readonly string RegistrationUrl = "/RegistrationService/SaveRegistrationDetail";

        public static readonly string StateListUrl = "/RegistrationService/GetStateList";

        /// <summary>
        /// The privacy policy and terms routes are on the user service, not the registration
        /// service, though they are listed with the registration routes.
        /// </summary>
        public static readonly string GetAboutUsPrivacyPolicyURL = "/UserService/GetPrivacyPolicy/";
        public static readonly string GetTermsAndConditiondURL = "/UserService/GetTermsandCondition/";

        //Contact Us Service
        public static readonly string SaveContactUsInformationLoginUser = "/ProfileService/SaveContactUsInformationLoginUser";

        //CompanyInformation
        public static readonly string GetContactInformationUrl = "/UserService/GetContactInformation";
        /// <summary>
        /// The company contact address comes from the user service, alongside the general contact
        /// information route above.
        /// </summary>
        public static readonly string GetContactAddressCompanyInfo = "/UserService/GetContactAddressCompanyInfo";

        //CustomContent
        public static readonly string GetAllCustomContentUrl = "/CustomContentService/GetAllCustomContentString/";
        public static readonly string GetCustomContentDataByIdUrl = "/CustomContentService/GetCustomContentByDocumentIDString/";
    }
}
