/*
 * Shows the receivables ledger of one property for a chosen span of history. OnNavigatedTo stores
 * the property id and selects the first history filter. Each change of SelectedHistoryFilter
 * starts GetAccountReceivableLedger, which fetches rows from IBoardAccountsReceivablesService and
 * computes a running balance per row. It can also prepend an opening-balance row and then builds
 * the total text. A request counter shared by these calls lets only the latest fetch publish Items
 * and the total.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using SelviRo.BoardOverview.Models.BoardAccountReceivables;
using SelviRo.BoardOverview.Services.AccountReceivable;
using SelviRo.Config.Services;
using SelviRo.Core;
using SelviRo.Core.ViewModels;
using Prism.Navigation;
using Xamarin.Essentials;

namespace SelviRo.BoardOverview.ViewModels.AccountReceivable
{
    public class AccountReceivableLedgerViewModel : ViewModelBase
    {
        private readonly IBoardAccountsReceivablesService _service;
        /// <summary>
        /// Keys are sent to the service as the history span; 1 to 3 are years and 100 is the
        /// all-history choice, for which no opening-balance row is added.
        /// </summary>
        private readonly Dictionary<int, string> _historyFilters = new Dictionary<int, string>
        {
            { 1, "1 Year of History" },
            { 2, "2 Years of History" },
            { 3, "3 Years of History" },
            { 100, "All History" }
        };
        private KeyValuePair<int, string> _selectedHistoryFilter;
        private string _propertyId;
        private decimal _totalBalance;
        private string _totalBalanceAmount;
        private List<LedgerPropertyModel> _items;
        /// <summary>
        /// Incremented by every fetch; a response is used only if no newer fetch has started since.
        /// </summary>
        private int _ledgerRequestId;
        
        public AccountReceivableLedgerViewModel(IBoardAccountsReceivablesService service, IConfigService configService)
            : base(configService)
        {
            _service = service;
        }

        #region Life_Cycle

        /// <summary>
        /// Runs for every mode except Back, so returning from another page keeps the loaded ledger.
        /// PropertyId must be set before the filter, because setting the filter starts the fetch
        /// with the current PropertyId. If the filter already holds that entry, the setter returns
        /// early and nothing is fetched. The fetch is async void, so the finally clears IsBusy once
        /// the fetch reaches its first await, not when the data arrives.
        /// </summary>
        public override void OnNavigatedTo(INavigationParameters parameters)
        {
            try
            {
                if (parameters.GetNavigationMode() != NavigationMode.Back)
                {
                    MainThread.BeginInvokeOnMainThread(() =>
                    {
                        try
                        {
                            IsBusy = true;
                            PropertyId = parameters.GetValue<string>("propertyId");
                            SelectedHistoryFilter = HistoryFilters[0];
                        }
                        catch (Exception exception)
                        {
                            ExceptionHandlingSvc.HandleException(exception,
                                GetExceptionSource("WorkOrderActivityViewModel", nameof(OnNavigatedTo)));
                        }
                        finally
                        {
                            IsBusy = false;
                        }
                    });
                    base.OnNavigatedTo(parameters);
                }
            }
            catch (Exception exception)
            {
                ExceptionHandlingSvc.HandleException(exception, GetExceptionSource("WorkOrderActivityViewModel", nameof(OnNavigatedTo)));
            }
        }

        #endregion
        
        #region Private_Functions

        /// <summary>
        /// Example: a previous balance of 100 with rows of 50 and -30 gives row balances 150 and
        /// 120, a total of 100 + 50 - 30 = 120 and "TOTAL BALANCE:   $120.00". Being async void,
        /// its exceptions surface only through the catch here.
        /// </summary>
        private async void GetAccountReceivableLedger(int historyFilterId, string propertyId)
        {
            try
            {
                // Checked after the await: if the filter changed while this call waited, its
                // response is dropped so an older result cannot overwrite a newer one.
                var requestId = ++_ledgerRequestId;
                TotalBalance = Convert.ToDecimal("0.00");
                var response = await _service.GetBoardReceivableLedgerList(Convert.ToString(historyFilterId), Convert.ToString(propertyId));
                if (requestId != _ledgerRequestId)
                {
                    return;
                }

                var branchMapping = new AccountLeaderResponseModel
                {
                    PreviousBalance = response.PreviousBalance,
                    BalanceDateThrough = response.BalanceDateThrough,
                    ListLedgerPropertyModel = response.ListLedgerPropertyModel
                };

                var PreviousBalance = branchMapping.PreviousBalance;
                // The total starts from the previous balance too, so it matches the last row's
                // running balance.
                TotalBalance = PreviousBalance;
                // With no rows nothing is inserted, Items becomes the empty list and
                // TotalBalanceAmount keeps its earlier text.
                if (branchMapping.ListLedgerPropertyModel.Any())
                {
                    foreach (var m in branchMapping.ListLedgerPropertyModel)
                    {
                        PreviousBalance += m.MoneyAmount;
                        m.BalanceAmount = PreviousBalance;
                    }

                    if (historyFilterId != 100)
                    {
                        // Inserted after the running balances are computed, so it does not shift
                        // them. A positive previous balance shows as a charge, a negative one as a
                        // paid amount, and zero as neither.
                        branchMapping.ListLedgerPropertyModel.Insert(0, new LedgerPropertyModel
                        {
                            Date = branchMapping.BalanceDateThrough,
                            Description =
                                $"Previous Balance Through {branchMapping.BalanceDateThrough:MM/dd/yyyy}",
                            BalanceAmount = branchMapping.PreviousBalance,
                            isVisibletoshow = false,
                            PreviousPaidAmount = branchMapping.PreviousBalance < decimal.Zero
                                ? branchMapping.PreviousBalance
                                : decimal.Zero,
                            PreviousChargeAmount = branchMapping.PreviousBalance > decimal.Zero
                                ? branchMapping.PreviousBalance
                                : decimal.Zero
                        });
                    }
                }
                
                for (var i = 0; i < branchMapping.ListLedgerPropertyModel.Count; i++)
                {
                    // Row 0 has its date hidden: the opening row, or under All History the first
                    // real row.
                    branchMapping.ListLedgerPropertyModel[i].ShowHideDate = i != 0;
                    // The inserted opening row has no MoneyAmount, so its previous balance is
                    // counted only once, from the start of the total.
                    TotalBalance += branchMapping.ListLedgerPropertyModel[i].MoneyAmount;
                }

                var TotalBalanceamt = TotalBalance;
                Items = branchMapping.ListLedgerPropertyModel;
                if (Items.Any())
                {
                    // ToString("0.00") rounds to two decimals and uses the current culture's
                    // decimal separator.
                    TotalBalanceAmount = "TOTAL BALANCE:   $" + TotalBalanceamt.ToString("0.00");
                }
            }
            catch (Exception exception)
            {
                ExceptionHandlingSvc.HandleException(exception, GetExceptionSource("AccountsReceivableViewModel", nameof(GetAccountReceivableLedger)));
            }
        }

        #endregion

        #region Public_Properties
        
        public string PropertyId
        {
            get => _propertyId;
            set
            {
                if (string.Equals(_propertyId, value, StringComparison.Ordinal))
                {
                    return;
                }
                _propertyId = value;
                OnPropertyChanged(nameof(PropertyId));
            }
        }
        
        public decimal TotalBalance
        {
            get => _totalBalance;
            set
            {
                if (decimal.Equals(_totalBalance, value))
                {
                    return;
                }
                _totalBalance = value;
                OnPropertyChanged(nameof(TotalBalance));
            }
        }

        public string TotalBalanceAmount
        {
            get => _totalBalanceAmount;
            set
            {
                if (string.Equals(_totalBalanceAmount, value, StringComparison.Ordinal))
                {
                    return;
                }
                _totalBalanceAmount = value;
                OnPropertyChanged(nameof(TotalBalanceAmount));
            }
        }

        public List<LedgerPropertyModel> Items
        {
            get => _items;
            set
            {
                if (object.Equals(_items, value))
                {
                    return;
                }
                _items = value;
                OnPropertyChanged(nameof(Items));
            }
        }

        /// <summary>
        /// A new list is built on every read; OnNavigatedTo takes index 0 as the default.
        /// </summary>
        public List<KeyValuePair<int, string>> HistoryFilters => _historyFilters.ToList();
        
        /// <summary>
        /// Setting a different filter immediately starts a fetch with its Key and the current
        /// PropertyId.
        /// </summary>
        public KeyValuePair<int, string> SelectedHistoryFilter
        {
            get => _selectedHistoryFilter;
            set
            {
                if (EqualityComparer<KeyValuePair<int, string>>.Default.Equals(_selectedHistoryFilter, value))
                {
                    return;
                }
                _selectedHistoryFilter = value;
                OnPropertyChanged(nameof(SelectedHistoryFilter));
                GetAccountReceivableLedger(_selectedHistoryFilter.Key, PropertyId);
            }
        }
        
        #endregion
    }
}
