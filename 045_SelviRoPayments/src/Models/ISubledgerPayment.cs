namespace SelviRo.Payments.Models
{
    /// <summary>
    /// Amount applied to one sub-ledger, in decimal.
    /// </summary>
    public interface ISubledgerPayment
    {
        int SubledgerId { get; set; }

        decimal SubledgerAmount { get; set; }
    }
}
