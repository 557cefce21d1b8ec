namespace SelviRo.Core.Models.Accounts
{
    /// <summary>
    /// Published when the server refuses a sign-in for wrong credentials.
    /// </summary>
    public class InvalidCredentialsMessage
    {
        public string Message { get; set; }
    }
}
