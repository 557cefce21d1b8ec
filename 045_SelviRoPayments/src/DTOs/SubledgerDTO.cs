/*
 * One subledger's id, description, two online payment ints, assessment link, and current and
 * future balances; both balances are decimals that default to 0.
 */
namespace SelviRo.Payments.DTOs
{
    public class SubledgerDTO
    {
        public int numSubledgerID { get; set; }
        public string txtDescription { get; set; }
        public int numOnlinePayment { get; set; }
        public int numRecurringOnlinePayment { get; set; }
        public int numPrepaidAccountAssocAssessId { get; set; }
        public decimal balance { get; set; }
        public decimal futureBalance { get; set; }
    }
}
