namespace SelviRo.Common.Models.Login
{
    /// <summary>
    /// The address a password reset is asked for.
    /// </summary>
    public class ResetPasswordCriteria
    {
        public ResetPasswordCriteria(string resetEmail)
        {
            ResetEmail = resetEmail;
        }

        public string ResetEmail { get; set; }
    }
}
