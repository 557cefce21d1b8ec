namespace SelviRo.Payments.ViewModels.Enums
{
    /// <summary>
    /// How a payment is made: by card or by bank check. The explicit values keep each member's
    /// number fixed.
    /// </summary>
    public enum PaymentType
    {
        /// <summary>
        /// Payment Type Credit Card
        /// </summary>
        CreditCard = 0,
        /// <summary>
        /// Payment Type ECheck
        /// </summary>
        ECheck = 1,
        /// <summary>
        /// Neither: the card form of an amenity booking, which pays no ledger balance
        /// </summary>
        None = -1
    }
}
