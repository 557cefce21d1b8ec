namespace SelviRo.Payments.Models.Payabli
{
    /// <summary>
    /// The payer's details that the Payabli card form is filled with.
    /// </summary>
    public class CustomerDataModel
    {
        public string CustomerNumber { get; set; }
        public string FirstName { get; set; }
        public string LastName { get; set; }
        public string BillingAddress1 { get; set; }
        public string BillingCity { get; set; }
        public string BillingState { get; set; }
        public string BillingZip { get; set; }
        public string BillingEmail { get; set; }
        public string BillingPhone { get; set; }
    }
}
