/*
 * Payment method chooser: commands for the e-check, card and recurring flows, an availability flag
 * for each, and a settable Options model, plus the header contract.
 */
using SelviRo.Payments.Models;
using Xamarin.Forms;

namespace SelviRo.Payments.ViewModels.Core
{
    public interface IPaymentsViewModel : IPaymentsHeaderViewModel
    {
        Command ECheckCommand { get; }

        Command CreditCardCommand { get; }

        Command RecurringPaymentsCommand { get; }

        bool ECheckAvailable { get; }

        bool CreditCardAvailable { get; }

        bool RecurringAvailable { get; }

        PaymentOptionsModel Options { get; set; }
    }
}
