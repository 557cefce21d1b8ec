using SelviRo.Core.DTOs;

namespace SelviRo.Common.Models.Login
{
    /// <summary>
    /// Sign-in request as the server reads it.
    /// </summary>
    public class LoginCriteriaDto : ILogin
    {
        public string EmailAddress { get; set; }
        public string Password { get; set; }
        public string IPAddress { get; set; }
    }
}
