/*
 * One misc fee that can be paid: its ID, name, and the amount with its fee parts and GL accounts.
 */
namespace SelviRo.AccRequests.DTOs
{
    public class MiscPaymentDTO
    {
        public int MiscFeeID { get; set; }
        public string MiscFeeName { get; set; }
        public decimal FeeAmount { get; set; }
        public decimal VELBERELFee { get; set; }
        public decimal ManagementFee { get; set; }
        public decimal AssocFee { get; set; }
        public string ManagementGLAccount { get; set; }
        public string AssocGLAccount { get; set; }
    }
}
