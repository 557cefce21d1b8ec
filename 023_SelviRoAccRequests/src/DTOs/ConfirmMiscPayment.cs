/*
 * One misc-fee payment line to confirm. It holds the login, fee type, association, property and
 * customer, the split of the amount into fee parts with their GL accounts, and a quantity. It also
 * holds links to a temporary request, a request group and an audit log entry. A list of these
 * makes up MiscPaymentSaveRequestDTO.
 */
namespace SelviRo.AccRequests.DTOs
{
    public class ConfirmMiscPayment
    {
        public int webLoginID { get; set; }
        public int FeeType { get; set; }
        public int AssocID { get; set; }
        public decimal FeeAmount { get; set; }
        public decimal VelberelFee { get; set; }
        public decimal AssocFee { get; set; }
        public decimal MgmtFee { get; set; }        
        public string MgmtGLAccount { get; set; }
        public string AssocGLAccount { get; set; }
        public int PropertyID { get; set; }
        public int SetupID { get; set; }
        /// <summary>
        /// An int flag rather than a bool, so its values come from whatever fills it.
        /// </summary>
        public int IsApproved { get; set; }       
        /// <summary>
        /// Held as decimal, though TempACCRequestID is an int elsewhere.
        /// </summary>
        public decimal TempAccRequestID { get; set; }
        public string CustomerID { get; set; }
        public int Qty { get; set; }
        public decimal RequestGorupID { get; set; }
        public decimal UserAuditLogID { get; set; }
    }
}
