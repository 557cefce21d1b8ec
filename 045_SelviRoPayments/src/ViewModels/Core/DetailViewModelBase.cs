/*
 * Base view model for payment detail screens. It picks a help-text module from the payment
 * frequency, exposes an error string with change notification, and handles the cancel and submit
 * taps. Cancelling asks for confirmation before returning to the navigation root. Submitting
 * navigates to VerificationPage and hands it the submit delegate that each subclass supplies
 * through GetSubmitFunc.
 */
using System;
using System.Threading.Tasks;
using SelviRo.Payments.ViewModels.Core.Messages;
using SelviRo.Payments.ViewModels.Enums;
using SelviRo.Payments.Services;
using SelviRo.Config.Services;
using SelviRo.Core.Localization;
using Prism.Navigation;
using SelviRo.Payments.Localization;
using SelviRo.Core.Enums;
using SelviRo.Core.Extensions;

namespace SelviRo.Payments.ViewModels.Core
{
    public abstract class DetailViewModelBase : PaymentViewModelBase
    {
        private string localBadResult;

        protected DetailViewModelBase(
            IPaymentService paymentService,
            IConfigService configService)
            : base(paymentService, configService)
        {
        }

        public override HelpTextModule HelpTextModuleName
        {
            get
            {
                return Frequency == PaymentFrequency.OneTime
                    ? HelpTextModule.RecurringPaymentsDetails
                    : HelpTextModule.PAYMENTMETHODDETAILSRECURRING;
            }
        }

        public string BadResult
        {
            get => localBadResult;
            set
            {
                // Ordinal comparison skips the PropertyChanged event when the same text is
                // assigned again, so bindings refresh only on a real change.
                if (string.Equals(localBadResult, value, StringComparison.Ordinal))
                {
                    return;
                }

                localBadResult = value;
                OnPropertyChanged(nameof(BadResult));
            }
        }

        protected override async Task OnOnCancelTapped()
        {
            var isCancelling = await DialogService.ShowMessage(
                PaymentStringResources.Recurring_SaveAlert,
                PaymentStringResources.Recurring_UnsavedChangeAlert,
                StringResources.DialogYes,
                StringResources.DialogNo);

            // A No answer leaves the user on the current page with their edits kept.
            if (isCancelling)
            {
                await NavigationService.GoBackToRootAsync();
            }
        }

        /// <summary>
        /// Sealed, so subclasses change submit behaviour only by overriding
        /// GoToVerificationPageAsync or GetSubmitFunc.
        /// </summary>
        protected sealed override Task OnOnSubmitTapped() => GoToVerificationPageAsync();

        protected virtual Task GoToVerificationPageAsync()
        {
            // GetSubmitFunc is called once per tap here, and its delegate travels to the next page
            // in a SubmitFunctionMessage inside the navigation parameters.
            var parameters = new NavigationParameters().SetData(new SubmitFunctionMessage
            {
                SubmitFunction = GetSubmitFunc()
            });

            return NavigationService.NavigateAsync("VerificationPage", parameters);
        }

        protected abstract Func<IPaymentMessage, Task<IPaymentMessage>> GetSubmitFunc();
    }
}
