/*
 * Holds string constants shared across the app: short image and text identifiers, plus two
 * complete user-facing error messages.
 */
namespace SelviRo.Core
{
    public static class GlobalConstants
    {
        public const string AppLogo = "AppLogo";

        public const string SideMenuLogo = "SideMenuLogo";

        /// <summary>
        /// Unlike the other image constants, this value drops the "Image" suffix, so code matching
        /// on the string must use "LoginBackground".
        /// </summary>
        public const string LoginBackgroundImage = "LoginBackground";

        public const string WelcomeImage = "WelcomeImage";

        public const string DashboardImage = "DashboardImage";

        public const string AccountImage = "AccountImage";

        public const string PaymentsImage = "PaymentsImage";

        public const string AccRequestImage = "AccRequestImage";

        /// <summary>
        /// These text identifiers mirror the image identifiers above, with one for each of Welcome,
        /// Dashboard, Account, Payments and AccRequest.
        /// </summary>
        public const string WelcomeText = "WelcomeText";

        public const string DashboardText = "DashboardText";

        public const string AccountText = "AccountText";

        public const string PaymentsText = "PaymentsText";

        public const string AccRequestText = "AccRequestText";

        /// <summary>
        /// These two are full English sentences rather than identifiers.
        /// </summary>
        public const string EmailPasswordErrorMessage = "Email Id or Password has been changed, please login again.";

        public const string AssociationAccessErrorMessage = "Your association does not have full access to this functionality.";
    }
}
