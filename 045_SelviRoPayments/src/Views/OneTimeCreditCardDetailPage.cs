using SelviRo.Core.Services;

namespace SelviRo.Payments.Views
{
    /// <summary>
    /// The RevoPay card form of a one-time card payment: the recurring page's form, bound to the
    /// one-time view model.
    /// </summary>
    public class OneTimeCreditCardDetailPage : RecurringCreditCardDetailPage
    {
        public OneTimeCreditCardDetailPage(DialogService dialogService) : base(dialogService)
        {
        }
    }
}
