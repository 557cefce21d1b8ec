namespace SelviRo.Payments.Models.Payabli
{
    /// <summary>
    /// What the Payabli form hands back when it has stored the card: the stored method's id.
    /// </summary>
    public class PayabliSuccessModel
    {
        public string ReferenceId { get; set; }
    }
}
