/*
 * Reports two flags: whether the user was deleted and whether a recurring payment was found.
 */
namespace SelviRo.Core.Models
{
	public class AccountDeletionResposeModel
	{
		public bool UserDeleted
		{
			get;
			set;
		}

		public bool RecurringPaymentFound
		{
			get;
			set;
		}
	}
}
