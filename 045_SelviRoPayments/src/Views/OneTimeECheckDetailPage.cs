namespace SelviRo.Payments.Views
{
    /// <summary>
    /// Bank details of a one-time e-check payment: the recurring page's form, bound to the one-time
    /// view model.
    /// </summary>
    public class OneTimeECheckDetailPage : RecurringECheckDetailPage
    {
    }
}
