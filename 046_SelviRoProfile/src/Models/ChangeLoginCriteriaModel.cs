namespace SelviRo.Profile.Models
{
    /// <summary>
    /// The login e-mail and password to change to, both in plain text; the service encrypts them.
    /// </summary>
    public class ChangeLoginCriteriaModel
    {
        public string Email { get; set; }

        public string Password { get; set; }
    }
}
