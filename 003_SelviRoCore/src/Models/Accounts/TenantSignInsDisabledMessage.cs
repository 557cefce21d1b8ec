namespace SelviRo.Core.Models.Accounts
{
    /// <summary>
    /// Published when the association has turned off sign-in for tenants; Message is the server's.
    /// </summary>
    public class TenantSignInsDisabledMessage
    {
        public string Message { get; set; }
    }
}
