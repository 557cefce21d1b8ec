namespace SelviRo.Profile.Models
{
    /// <summary>
    /// Billing choices of the property contact: statements by e-mail, and whether the account is
    /// billed on a consolidated statement.
    /// </summary>
    public class BillingInformationModel
    {
        public bool ReceiveEStatements { get; set; }

        public bool ShowConsolidatedBillingMessage { get; set; }
    }
}
