/*
 * Recurring payments list view: an observable collection of payments, flags for which new-payment
 * options to show, and commands to edit or start a new e-check or card payment.
 */
using System.Collections.ObjectModel;
using SelviRo.Payments.Models;
using Xamarin.Forms;

namespace SelviRo.Payments.ViewModels
{
    public interface IRecurringPaymentsViewModel
    {
        ObservableCollection<RecurringPayment> RecurringPayments { get; set; }

        bool BothAvailable { get; }

        bool ShowCreditCard { get; }

        bool ShowECheck { get; }

        Command EditCommand { get; }

        Command NewECheckCommand { get; }

        Command NewCreditCardCommand { get; }
    }
}
