using System;

namespace SelviRo.Core.Exceptions
{
    /// <summary>
    /// The server refused the signed-in user's credentials (they were changed elsewhere).
    /// </summary>
    public class EmailPasswordException : Exception
    {
        public EmailPasswordException(Exception innerException = null) : base(GlobalConstants.EmailPasswordErrorMessage, innerException)
        {
        }
    }
}
