using System;

namespace SelviRo.Core.Exceptions
{
    /// <summary>
    /// An EmailPasswordException raised while signing in, so the login screen shows its own message.
    /// </summary>
    public class LoginEmailPasswordException : Exception
    {
        public LoginEmailPasswordException(string message, Exception innerException) : base(message, innerException)
        {
        }
    }
}
