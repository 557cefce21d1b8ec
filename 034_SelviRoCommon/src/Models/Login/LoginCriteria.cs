/*
 * Holds the sign-in email, password and remember-me choice.
 */
namespace SelviRo.Common.Models.Login
{
    /// <summary>
    /// What the user typed on the sign-in page.
    /// </summary>
    public class LoginCriteria
    {
        /// <summary>
        /// Lets the object be built empty and filled through its setters.
        /// </summary>
        public LoginCriteria()
        {
        }

        public LoginCriteria(string emailAddress, string password, bool rememberMe)
        {
            EmailAddress = emailAddress;
            Password = password;
            RememberMe = rememberMe;
        }

        public string EmailAddress { get; set; }
        public string Password { get; set; }
        public bool RememberMe { get; set; }
    }
}
