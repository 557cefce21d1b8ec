/*
 * Holds one account line of a vendor transaction; TransactionType "C" or "D" sets the flags, and
 * any other value, including null, leaves both false.
 */
namespace SelviRo.BoardOverview.Models.BoardInvoiceApproval
{
    public class VendorAccountInformationModel
    {
        public string AccountNumber { get; set; }
        public string AccountName { get; set; }
        public string ItemDescription { get; set; }
        public decimal Amount { get; set; }
        public string TransactionType { get; set; }

        public bool IsCredit => TransactionType == "C";
        public bool NotCredit => TransactionType == "D";
    }
}
