/*
 * Shows the board's accounts receivable as a filterable list and lets the user open related pages
 * for one account. OnLoad fetches the hold-reason and collection-level options and builds a
 * FilterCriteria with default selections. GetData sends the selections, the within-days value and
 * the search text to the service, then AlterItems adds a display string and a sequence id to each
 * row. FilterItem also matches the search text against each loaded row. The filter popup and the
 * reset command replace or rebuild FilterCriteria before calling Refresh, and the item commands
 * navigate to detail pages with the row's PropertyID.
 */
using SelviRo.BoardOverview.Models.BoardAccountReceivables;
using SelviRo.BoardOverview.Services.AccountReceivable;
using SelviRo.BoardOverview.Views.AccountReceivable;
using SelviRo.Core;
using SelviRo.Core.Enums;
using SelviRo.Core.Localization;
using SelviRo.Core.Services;
using SelviRo.Core.Utility;
using SelviRo.Core.ViewModels;
using Prism;
using Prism.Navigation;
using System;
using System.Collections.Generic;
using System.Collections.ObjectModel;
using System.Linq;
using System.Threading.Tasks;
using System.Windows.Input;
using Xamarin.CommunityToolkit.Extensions;
using Xamarin.CommunityToolkit.UI.Views;
using Xamarin.Forms;

namespace SelviRo.BoardOverview.ViewModels.AccountReceivable
{
    public class AccountsReceivableViewModel : SingleListViewModelBase<BoardAccountReceivableResponseModel>, IAccountsReceivableViewModel
    {
        #region Fields

        /// <summary>
        /// Set once in the constructor; GetData and OnLoad call it directly.
        /// </summary>
        private readonly IBoardAccountsReceivablesService? _service;

        #endregion

        #region Constructor

        public AccountsReceivableViewModel(IBoardAccountsReceivablesService service, Config.Services.IConfigService configService) : base(configService)
        {

            _service = service;
            // A configured title is used unless it is null, empty or whitespace; otherwise the
            // localized menu label is used. For example, a configured title of "  " falls back to
            // StringResources.MenuItemBoardAccountsReceivable.
            Title = string.IsNullOrWhiteSpace(ConfigService.ConfigDetails?.BoardAccountsReceivable?.Title) ? StringResources.MenuItemBoardAccountsReceivable : ConfigService.ConfigDetails.BoardAccountsReceivable.Title;
        }

        #endregion

        #region BindableProperties

        public override Command ItemSelectedCommand { get; }

        #endregion

        #region Methods

        /// <summary>
        /// Changes each item in place and returns the same list. It builds CollectionHoldReason
        /// from the level, the hold reason and the resume date, and numbers the rows in list order.
        /// </summary>
        List<BoardAccountReceivableResponseModel> AlterItems(List<BoardAccountReceivableResponseModel> items)
        {
            var idx = 0;

            items.ForEach(model =>
            {
                // The formatted string is compared below with "01/01/0001", the text of an unset
                // (default) DateTime, to decide whether a date is shown.
                model.ResumeCollectionString = model.ResumeCollection.ToString("MM/dd/yyyy");

                // Worked cases: a blank HoldReason gives CollectionLevel alone. A default date
                // with level L and reason R gives "L  R", with two spaces. A real date D gives "L
                // R D". When the level is empty, the level and its two spaces are dropped: "R" or
                // "R D".
                model.CollectionHoldReason = string.IsNullOrWhiteSpace(model.HoldReason) ?
                    model.CollectionLevel :
                    model.ResumeCollectionString == "01/01/0001" ?
                     string.IsNullOrEmpty(model.CollectionLevel) ? model.HoldReason : model.CollectionLevel + "  " + model.HoldReason :
                     string.IsNullOrEmpty(model.CollectionLevel) ? model.HoldReason + " " + model.ResumeCollectionString :
                     model.CollectionLevel + "  " + model.HoldReason + " " + model.ResumeCollectionString;
                // Pre-increment makes the first row 1. ShowMoreCommand finds a row again by this
                // id.
                model.ListSequenceId = ++idx;

            });
            return items;
        }

        #endregion

        #region LoadMethods

        protected override async Task<List<BoardAccountReceivableResponseModel>> GetData()
        {
            // FilterCriteria is dereferenced here, so OnLoad must have run first. A missing hold
            // reason sends -1 and a missing collection level sends 0. The payment type id is
            // parsed to an int: "1" sends 1, while a missing, blank or non-numeric id sends 0.
            var response = await _service.GetBoardAccountReceivableList(FilterCriteria.SelectedHoldReason?.CollHoldReasonId ?? -1, FilterCriteria.SelectedCollectionLevel?.CollectionLevelId ?? 0, FilterCriteria.SelectedPaymentType != null && !string.IsNullOrWhiteSpace(FilterCriteria.SelectedPaymentType.PaymentTypeId) && int.TryParse(FilterCriteria.SelectedPaymentType.PaymentTypeId, out var x) ? x : 0, FilterCriteria.WithinDays, SearchText);
            var list = response.ListBoardAccountReceivableResponse;

            return AlterItems(list);
        }

        #endregion

        #region LazyLoading

        /// <summary>
        /// Null option lists from the service become empty lists, so FirstOrDefault below yields
        /// null selections and GetData falls back to -1 and 0. The payment types are built here,
        /// not fetched: "0" (Not Received) and "1" (Received).
        /// </summary>
        protected override async Task OnLoad()
        {
            var serviceResponse = await _service.GetBoardAccountReceivableListOptionList();

            var holdReasons = serviceResponse.CollectionHoldReasonListDataModel ?? new List<CollectionHoldReasonModel>();

            var collectionLevels = serviceResponse.CollectionLevelListDataModel ?? new List<CollectionLevelModel>();

            List<BoardAccountreceviablePaymentModel> paymentList = new List<BoardAccountreceviablePaymentModel>()
            {
                  new BoardAccountreceviablePaymentModel { PaymentTypeId = "0", PaymentTypeText = ("Not Received")},
                  new BoardAccountreceviablePaymentModel { PaymentTypeId = "1", PaymentTypeText = ("Received")},
            };

            // Assigning through the property raises change notifications for FilterCriteria and
            // ShowFilterCommand. The defaults are the first payment type ("Not Received") and the
            // first item of each fetched list.
            FilterCriteria = new AccountsReceivableFilterCriteria
            {
                PaymentTypes = paymentList,
                HoldReasons = holdReasons,
                CollectionLevels = collectionLevels,
                SelectedPaymentType = paymentList[0],
                SelectedHoldReason = holdReasons.FirstOrDefault(),
                SelectedCollectionLevel = collectionLevels.FirstOrDefault()

            };
        }

        #endregion

        #region FilterMethods
        /// <summary>
        /// With blank search text every row passes. Otherwise the nested ifs return false only when
        /// the text is found in none of the trimmed name, address or account, ignoring case. For
        /// example, "12" keeps a row whose account is "A-1203" even if its name and address don't
        /// match.
        /// </summary>
        protected override bool FilterItem(BoardAccountReceivableResponseModel model)
        {
            if (!string.IsNullOrWhiteSpace(SearchText))
            {
                if (string.IsNullOrWhiteSpace(model.PropertyFullName) ||
                    !model.PropertyFullName.Trim().Contains(SearchText, StringComparison.OrdinalIgnoreCase))

                    if (string.IsNullOrWhiteSpace(model.PropertyFullAddress) ||
                        !model.PropertyFullAddress.Trim().Contains(SearchText, StringComparison.OrdinalIgnoreCase))

                        if (string.IsNullOrWhiteSpace(model.Account) ||
                            !model.Account.Trim().Contains(SearchText, StringComparison.OrdinalIgnoreCase))

                            return false;
            }

            return true;
        }
        #endregion

        #region TextProperties

        AccountsReceivableFilterCriteria? _filterCriteria;
        /// <summary>
        /// ShowFilterCommand is also notified because its getter builds a new command that captures
        /// the current criteria when it runs.
        /// </summary>
        AccountsReceivableFilterCriteria FilterCriteria
        {
            get => _filterCriteria;
            set
            {
                if (Equals(_filterCriteria, value))
                    return;

                _filterCriteria = value;

                OnPropertyChanged(nameof(ShowFilterCommand));
                OnPropertyChanged(nameof(FilterCriteria));
            }
        }

        /// <summary>
        /// Starts as Silver, and goes back to Silver when a popup result is not dirty.
        /// </summary>
        private Color _filterButtonColor = Color.Silver;
        public Color FilterButtonColor
        {
            get => _filterButtonColor;
            set
            {
                if (_filterButtonColor == value)
                {
                    return;
                }

                _filterButtonColor = value;
                OnPropertyChanged(nameof(FilterButtonColor));
            }
        }

        List<BoardAccountreceviablePaymentModel>? _paymentTypes;
        /// <summary>
        /// Like the list properties below, this setter compares by Equals and skips notification
        /// for the same value. ResetCommand calls Clear on these lists, which changes their
        /// contents without raising this property's change notification.
        /// </summary>
        public List<BoardAccountreceviablePaymentModel>? PaymentTypes
        {
            get { return _paymentTypes; }
            set
            {
                if (Equals(_paymentTypes, value))
                {
                    return;
                }

                _paymentTypes = value;
                OnPropertyChanged(nameof(PaymentTypes));

            }
        }

        BoardAccountreceviablePaymentModel _selectedPaymentType;
        public BoardAccountreceviablePaymentModel SelectedPaymentType
        {
            get { return _selectedPaymentType; }
            set
            {
                if (Equals(_selectedPaymentType, value))
                {
                    return;
                }

                _selectedPaymentType = value;
                OnPropertyChanged(nameof(SelectedPaymentType));

            }
        }

        List<CollectionLevelModel>? _collectionLevels;
        public List<CollectionLevelModel>? ListCollectionLevels
        {
            get { return _collectionLevels; }
            set
            {
                if (Equals(_collectionLevels, value))
                {
                    return;
                }

                _collectionLevels = value;
                OnPropertyChanged(nameof(ListCollectionLevels));

            }
        }

        CollectionLevelModel _selectedCollectionLevels;
        public CollectionLevelModel SelectedCollectionLevels
        {
            get { return _selectedCollectionLevels; }
            set
            {
                if (Equals(_selectedCollectionLevels, value))
                {
                    return;
                }

                _selectedCollectionLevels = value;
                OnPropertyChanged(nameof(SelectedCollectionLevels));

            }
        }

        string? _txtWithinDays;
        public string? txtWithinDays
        {
            get => _txtWithinDays;
            set
            {
                // Ordinal comparison, so a change of case alone still counts as a change and
                // raises notification.
                if (string.Equals(_txtWithinDays, value, StringComparison.Ordinal))
                    return;

                _txtWithinDays = value;
                OnPropertyChanged(nameof(txtWithinDays));
            }
        }

        List<CollectionHoldReasonModel>? _collectionHoldReasons;
        public List<CollectionHoldReasonModel>? LisCollectionHoldReason
        {
            get { return _collectionHoldReasons; }
            set
            {
                if (Equals(_collectionHoldReasons, value))
                {
                    return;
                }

                _collectionHoldReasons = value;
                OnPropertyChanged(nameof(LisCollectionHoldReason));

            }
        }

        CollectionHoldReasonModel _selectedCollectionHoldReason;
        public CollectionHoldReasonModel SelectedCollectionHoldReason
        {
            get { return _selectedCollectionHoldReason; }
            set
            {
                if (Equals(_selectedCollectionHoldReason, value))
                {
                    return;
                }

                _selectedCollectionHoldReason = value;
                OnPropertyChanged(nameof(SelectedCollectionHoldReason));

            }
        }

        #endregion

        #region Overrides

        public override HelpTextModule HelpTextModuleName => HelpTextModule.AccountsReceivable;

        #endregion

        #region ICommands

        /// <summary>
        /// Copies Items, flips ShowMoreInfoExpanded on the row with the same ListSequenceId, then
        /// assigns a new ObservableCollection so the bound list redraws. If no row matches, Find
        /// returns null and the exception from the toggle goes to the catch handler.
        /// </summary>
        public ICommand ShowMoreCommand =>
        new Command(item =>
        {
            try
            {

                if (item is BoardAccountReceivableResponseModel boardReponse)
                {
                    var _items = new List<BoardAccountReceivableResponseModel>(Items);
                    var idx = _items.Find(bt => bt.ListSequenceId == boardReponse.ListSequenceId);
                    idx.ShowMoreInfoExpanded = !idx.ShowMoreInfoExpanded;
                    Items = new ObservableCollection<BoardAccountReceivableResponseModel>(_items);
                }
            }
            catch (Exception e)
            {
                ExceptionHandlingSvc.HandleException(e, GetExceptionSource(nameof(AccountsReceivableViewModel), nameof(ShowMoreCommand)), true);
            }
        });
        /// <summary>
        /// Clears the within-days text and the option lists, then awaits OnLoad before Refresh.
        /// This order makes the refresh use the rebuilt default FilterCriteria rather than the
        /// user's earlier selections.
        /// </summary>
        public ICommand ResetCommand =>
            new Command(async () =>
            {
                try
                {
                    txtWithinDays = null;
                    // Lists that were never set are skipped.
                    ListCollectionLevels?.Clear();
                    LisCollectionHoldReason?.Clear();
                    PaymentTypes?.Clear();

                    await OnLoad();

                    await Refresh();
                }
                catch (Exception e)
                {
                    ExceptionHandlingSvc.HandleException(e, GetExceptionSource(nameof(AccountsReceivableViewModel), nameof(ResetCommand)), true);
                }
                finally
                {
                    // Runs after success or failure, so a failed reload still ends the busy state.
                    IsBusy = false;
                }
            });
        /// <summary>
        /// Ignores any parameter that isn't a receivable row. Otherwise it marks the view busy,
        /// navigates to the violations page with the row's PropertyID as "propertyId", and clears
        /// busy in finally even if navigation throws.
        /// </summary>
        public ICommand ViolationsCommand => new Command(async item =>
        {
            if (item is BoardAccountReceivableResponseModel boardReponse)
            {
                IsBusy = true;

                try
                {
                    var navParams = new NavigationParameters();
                    navParams.Add("propertyId", boardReponse.PropertyID);
                    await NavigationService.NavigateAsync("ViolationsActivityPage", navParams);
                }
                catch (Exception e)
                {
                    ExceptionHandlingSvc.HandleException(e, GetExceptionSource(nameof(AccountsReceivableViewModel), nameof(ViolationsCommand)), true);
                }
                finally
                {
                    IsBusy = false;
                }
            }
        });
        /// <summary>
        /// Follows the same busy and navigation pattern as ViolationsCommand; only the target page
        /// differs.
        /// </summary>
        public ICommand WorkOrderCommand => new Command(async item =>
        {
            if (item is BoardAccountReceivableResponseModel boardReponse)
            {
                IsBusy = true;

                try
                {
                    var navParams = new NavigationParameters();
                    navParams.Add("propertyId", boardReponse.PropertyID);
                    await NavigationService.NavigateAsync("WorkOrderActivityPage", navParams);
                }
                catch (Exception e)
                {
                    ExceptionHandlingSvc.HandleException(e, GetExceptionSource(nameof(AccountsReceivableViewModel), nameof(WorkOrderCommand)), true);
                }
                finally
                {
                    IsBusy = false;
                }
            }
        });
        /// <summary>
        /// Follows the same pattern, passing the row's PropertyID to the collection activity page.
        /// </summary>
        public ICommand CollectionsCommand => new Command(async item =>
        {
            if (item is BoardAccountReceivableResponseModel boardReponse)
            {
                IsBusy = true;

                try
                {
                    var navParams = new NavigationParameters();
                    navParams.Add("propertyId", boardReponse.PropertyID);
                    await NavigationService.NavigateAsync("CollectionActivityPage", navParams);
                }
                catch (Exception e)
                {
                    ExceptionHandlingSvc.HandleException(e, GetExceptionSource(nameof(AccountsReceivableViewModel), nameof(CollectionsCommand)), true);
                }
                finally
                {
                    IsBusy = false;
                }
            }
        });
        /// <summary>
        /// Follows the same pattern, passing the row's PropertyID to the ledger page.
        /// </summary>
        public ICommand AccountLedgerCommand =>
        new Command(async item =>
        {
            if (item is BoardAccountReceivableResponseModel boardReponse)
            {
                IsBusy = true;

                try
                {
                    var navParams = new NavigationParameters();
                    navParams.Add("propertyId", boardReponse.PropertyID);
                    await NavigationService.NavigateAsync("AccountReceivableLedgerPage", navParams);
                }
                catch (Exception e)
                {
                    ExceptionHandlingSvc.HandleException(e, GetExceptionSource(nameof(AccountsReceivableViewModel), nameof(AccountLedgerCommand)), true);
                }
                finally
                {
                    IsBusy = false;
                }
            }
        });
        /// <summary>
        /// Hands the current FilterCriteria to the popup. Only a dismissal whose result is an
        /// AccountsReceivableFilterCriteria changes anything; any other result leaves the color and
        /// list as they are.
        /// </summary>
        public ICommand ShowFilterCommand => new Command(() =>
        {
            var popup = new AccountsReceivablePopup(FilterCriteria);

            popup.Dismissed += (sender, args) =>
            {
                var result = args.Result as AccountsReceivableFilterCriteria;
                if (result != null)
                {
                    // A dirty result tints the button with the customization background color,
                    // read as a hex string from AppCache resources. A clean result resets it to
                    // Silver.
                    FilterButtonColor = result.IsDirty ? Color.FromHex(AppCache.Resources[ServicesConstants.APP_CUSTOMIZATION_BUTTON_BACKGROUND_COLOR_KEY].ToString()) : Color.Silver;
                    // Refresh is not awaited, so the dismissal handler returns before the reload
                    // finishes.
                    Refresh();
                }
            };

            // The popup opens on the current application's main page navigation.
            PrismApplicationBase.Current.MainPage.Navigation.ShowPopup(popup);
        });
        #endregion
    }
}
