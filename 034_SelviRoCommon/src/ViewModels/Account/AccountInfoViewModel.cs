/*
 * Loads the account's ledger for a chosen date range and exposes its rows, the formatted balance
 * and the payment-block flag for binding. The first navigation and every search tap both go
 * through LoadLedger. LoadLedger rejects a reversed range with a dialog, sets IsBusy around the
 * service call, and passes any exception to the shared handler, so nothing escapes to the caller.
 */
using System;
using System.Collections.Generic;
using System.Threading.Tasks;
using Prism.Navigation;
using SelviRo.Config.Services;
using SelviRo.Core.Enums;
using SelviRo.Core.Models;
using SelviRo.Core.Services;
using SelviRo.Core.Utility;
using SelviRo.Core.ViewModels;
using Xamarin.Forms;

namespace SelviRo.Common.ViewModels.Account
{
    /// <summary>
    /// The account's ledger between two dates: the opening balance row, each charge and payment
    /// with the running balance, and the balance at the end.
    /// </summary>
    public class AccountInfoViewModel : ViewModelBase
    {
        private readonly IAccountService _accountService;
        /// <summary>
        /// The range defaults to the twelve months up to today.
        /// </summary>
        private DateTime _fromDate = DateTime.Today.AddMonths(-12);
        private DateTime _toDate = DateTime.Today;
        private List<LedgerTransaction> _transactions;
        private string _balance;
        private bool _isPaymentBlocked;

        public AccountInfoViewModel(IAccountService accountService, IConfigService configService) : base(configService)
        {
            _accountService = accountService;
            // The configured title wins unless it is missing or blank; a null config or section
            // falls back to the default text.
            Title = string.IsNullOrWhiteSpace(ConfigService.ConfigDetails?.AccountInformation?.Title)
                ? "Account Information"
                : ConfigService.ConfigDetails.AccountInformation.Title;
        }

        public override HelpTextModule HelpTextModuleName => HelpTextModule.AccountInformation;

        public DateTime FromDate
        {
            get => _fromDate;
            set => SetProperty(ref _fromDate, value);
        }

        public DateTime ToDate
        {
            get => _toDate;
            set => SetProperty(ref _toDate, value);
        }

        public List<LedgerTransaction> Transactions
        {
            get => _transactions;
            private set => SetProperty(ref _transactions, value);
        }

        public string Balance
        {
            get => _balance;
            private set => SetProperty(ref _balance, value);
        }

        public bool IsPaymentBlocked
        {
            get => _isPaymentBlocked;
            private set => SetProperty(ref _isPaymentBlocked, value);
        }

        /// <summary>
        /// The getter builds a new Command on each read.
        /// </summary>
        public Command OnSearchTapped => new Command(async () => await LoadLedger());

        public override void OnNavigatedTo(INavigationParameters parameters)
        {
            // Only a new navigation loads the ledger, so coming back to the page keeps the rows
            // already shown.
            if (parameters.GetNavigationMode() == NavigationMode.New)
            {
                Device.BeginInvokeOnMainThread(async () => await LoadLedger());
            }
            base.OnNavigatedTo(parameters);
        }

        private async Task LoadLedger()
        {
            try
            {
                // Equal dates pass, so a one-day range is allowed. This return happens inside the
                // try, so finally still clears IsBusy.
                if (FromDate > ToDate)
                {
                    await DialogService.ShowNotification("The start date must not be after the end date.", Core.Localization.StringResources.DialogOKButton);
                    return;
                }
                IsBusy = true;
                var ledger = await _accountService.GetAccountLedgerDetails(FromDate, ToDate);
                // A null list from the service becomes an empty list, so the bound view never gets
                // null.
                Transactions = ledger.ListLedgerPropertyModel ?? new List<LedgerTransaction>();
                // The balance comes from PreviousBalance, formatted as US currency.
                Balance = ledger.PreviousBalance.ToEnUsCurrencyFormat();
                IsPaymentBlocked = ledger.IsPaymentBlocked;
            }
            catch (Exception ex)
            {
                ExceptionHandlingSvc.HandleException(ex, GetExceptionSource(nameof(AccountInfoViewModel), nameof(LoadLedger)));
            }
            finally
            {
                IsBusy = false;
            }
        }
    }
}
