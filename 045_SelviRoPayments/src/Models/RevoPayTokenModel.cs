namespace SelviRo.Payments.Models
{
    /// <summary>
    /// The token and company code that the RevoPay card form is loaded with.
    /// </summary>
    public class RevoPayTokenModel : IRevoPayTokenModel
    {
        public string RevoPayToken { get; set; }
        public string CompanyId { get; set; }
    }
}
