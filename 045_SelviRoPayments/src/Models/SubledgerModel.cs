using SelviRo.Core.Utility;
using Xamarin.Forms;

namespace SelviRo.Payments.Models
{
    /// <summary>
    /// One sub-ledger of the account with its balances, as the payment view returns it (named as
    /// SubledgerDTO names them).
    /// </summary>
    public class SubledgerModel
    {
        public int numSubledgerID { get; set; }
        public string txtDescription { get; set; }
        public int numOnlinePayment { get; set; }
        public int numRecurringOnlinePayment { get; set; }
        public int numPrepaidAccountAssocAssessId { get; set; }
        public decimal balance { get; set; }
        public decimal futureBalance { get; set; }

        public string formattedBalance => balance.ToEnUsCurrencyFormat();
        public string formattedFutureBalance => futureBalance.ToEnUsCurrencyFormat();

        /// <summary>
        /// A credit (negative balance) shows in red, as the account balance does.
        /// </summary>
        public Color balanceColor => balance < 0 ? Color.Red : Color.Black;
        public Color futureBalanceColor => futureBalance < 0 ? Color.Red : Color.Black;
    }
}
