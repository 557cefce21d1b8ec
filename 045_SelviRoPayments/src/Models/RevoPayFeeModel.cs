namespace SelviRo.Payments.Models
{
    /// <summary>
    /// Fee of a RevoPay payment and, once the card is saved, the token the payment is charged to.
    /// </summary>
    public class RevoPayFeeModel : IRevoPayFeeModel
    {
        public string Fee { get; set; }
        public int FeeSetupId { get; set; }
        public string VelberelToken { get; set; }
        public string Result { get; set; }
    }
}
