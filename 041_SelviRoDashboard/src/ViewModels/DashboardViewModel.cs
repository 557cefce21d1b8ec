/*
 * Drives the dashboard tab: on each navigation it loads widget titles, payment and balance
 * figures, dashboard counts, message badge and user details, and exposes them through bindable
 * properties and tap commands. Titles come from the config service, with a localized string used
 * when a configured title is missing or blank. The payment response is loaded before any
 * account-balance type is chosen, because the selection handler reads it to decide which balance
 * and caption to show. Most visibility flags are computed from config on each read and have no
 * backing field, so the loading routine raises their change notices by hand once data arrives. A
 * tapped widget button is matched to a page by comparing its text with those same titles, so
 * titles and navigation targets stay tied together.
 */
using SelviRo.Config.Services;
using SelviRo.Core.Models;
using static SelviRo.Core.Models.TabParentTypes;
using SelviRo.Core.Services;
using SelviRo.Core.ViewModels;
using SelviRo.Dashboard.Models;
using SelviRo.Dashboard.Services;
using SelviRo.MessageCenter.Models;
using SelviRo.MessageCenter.Services;
using SelviRo.Payments.Models;
using SelviRo.Payments.Services;
using Prism.Navigation;
using System;
using System.Collections.Generic;
using System.Linq;
using Unity;
using Unity.Lifetime;
using Xamarin.Essentials;
using Xamarin.Forms;
using SelviRo.Core.Controls;
using SelviRo.Core;
using SelviRo.Config.Models;
using SelviRo.Core.Localization;

namespace SelviRo.Dashboard.ViewModels
{

    /// <summary>
    /// Acts as the parent view model for the dashboard tab and registers itself in the app
    /// container, so code that resolves the dashboard tab-parent interface receives this instance.
    /// </summary>
    public class DashboardViewModel : ParentTabBaseViewModel, ITabParentViewModel<SelviRo.Core.Models.TabParentTypes.Dashboard>, IDashboardViewModel
    {

        #region Readonly Services

        /// <summary>
        /// Services injected once in the constructor and used only during loading and navigation;
        /// the payment service is protected so derived view models can reach it.
        /// </summary>
        readonly IAccountService _accountService;
        readonly IDashboardService _dashboardService;
        readonly IMessageCenterService _messageCenterService;
        readonly IUserDataService _userDataService;
        protected readonly IPaymentService PaymentService;

        #endregion

        #region Private Properties

        /// <summary>
        /// Display titles for each widget, filled in OnNavigatedTo and compared against tapped
        /// button text in OpenPage to choose a destination page.
        /// </summary>
        string _violationTitle;
        string _workOrderTitle;
        string _accRequestTitle;
        string _boardTasktTitle;
        string _boardAccountsReceivableTitle;
        string _boardACCTitle;
        string _portfolioBoardTaskTitle;
        string _boardViolationTitle;
        string _boardWorkOrderTitle;
        string _boardInvoiceApprovalTitle;
        string _associationName;
        string _accountNumber;
        string _location;
        string _contentHubTitle;
        string _contentHubPreviewText;
        bool _isPaymentModuleAvailable;
        bool _isSubledgersAvailable;
        bool _showFutureBalance;

        /// <summary>
        /// Backing field for the one visibility flag that is computed during loading and stored,
        /// rather than read from config on each get.
        /// </summary>
        bool _shouldShowBoardOverview;

        /// <summary>
        /// Latest dashboard payload; the counts and balance in it drive the widget images, image
        /// flags and balance colour.
        /// </summary>
        DashboardDataModel _dashboardData;
        /// <summary>
        /// Balance choices offered to the user; when future balances are disabled the entry with ID
        /// 1 is removed before it is assigned.
        /// </summary>
        List<AccountBalanceModel> accountBalanceTypeList;
        string homeOwnerBalance;
        string homeOwnerBalanceText;

        /// <summary>
        /// Currently chosen balance type; ID 0 means current balance and any other ID means future
        /// balance in the property-change override.
        /// </summary>
        AccountBalanceModel selectedAccountType;
        /// <summary>
        /// Payment data loaded first in each refresh; it must be set before a non-null balance type
        /// is selected, since the override reads it without a null check.
        /// </summary>
        PaymentResponseModel paymentResponseModel;

        #endregion

		#region Constructors

        public DashboardViewModel(IPaymentService paymentService,
                                  IDashboardService dashboardService,
                                  IAccountService accountService,
                                  IMessageCenterService messageCenterService,
                                  IUserDataService userDataService,
                                  IConfigService configService)
                                  : base(configService)
        {
            _dashboardService = dashboardService;
            _accountService = accountService;
            _messageCenterService = messageCenterService;
            _userDataService = userDataService;
            PaymentService = paymentService;

            // Registers with a container-controlled lifetime, so the container holds this single
            // instance; constructing another view model re-registers and the latest instance is
            // what resolves afterwards.
            AppCache.AppContainer.RegisterInstance<ITabParentViewModel<SelviRo.Core.Models.TabParentTypes.Dashboard>>(this, new ContainerControlledLifetimeManager());

            Title = StringResources.Dashboard;
        }
        #endregion

        #region Protected methods

        /// <summary>
        /// Queues the whole refresh onto the main thread and returns straight away, so the base
        /// navigation handler runs before the data has loaded; the outer try only covers queuing
        /// and the base call.
        /// </summary>
        public override void OnNavigatedTo(INavigationParameters parameters)
        {
            try
            {
                // Errors inside this async lambda never reach the outer catch; the inner try logs
                // them and the finally always clears IsBusy, so the busy indicator cannot stay on
                // after a failure.
                Device.BeginInvokeOnMainThread(async () => {
                    try
                    {
                        IsBusy = true;

                        // Each title uses the configured value unless it is null, empty or
                        // whitespace, in which case the localized menu string is used; a missing
                        // config section falls back the same way through the null-conditional
                        // chain.
                        ViolationTitle = string.IsNullOrWhiteSpace(ConfigService.ConfigDetails?.Violation?.Title)
                                                               ? StringResources.MenuItemViolations
                                                               : ConfigService.ConfigDetails.Violation.Title;

                        WorkOrderTitle = string.IsNullOrWhiteSpace(ConfigService.ConfigDetails?.WorkOrder?.Title)
                                                                ? StringResources.MenuItemWorkOrders
                                                                : ConfigService.ConfigDetails.WorkOrder.Title;

                        AccRequestTitle = string.IsNullOrWhiteSpace(ConfigService.ConfigDetails?.ACCRequest?.Title)
                                                                ? StringResources.MenuItemACCRequests
                                                                : ConfigService.ConfigDetails.ACCRequest.Title;

                        BoardTasktTitle = string.IsNullOrWhiteSpace(ConfigService.ConfigDetails?.BoardTask?.Title)
                                                                ? StringResources.MenuItemBoardTasks
                                                                : ConfigService.ConfigDetails.BoardTask.Title;

                        BoardAccountsReceivableTitle = string.IsNullOrWhiteSpace(ConfigService.ConfigDetails?.BoardAccountsReceivable?.Title)
                                                                           ? StringResources.MenuItemBoardAccountsReceivable
                                                                           : ConfigService.ConfigDetails.BoardAccountsReceivable.Title;

                        PortfolioBoardTaskTitle = string.IsNullOrWhiteSpace(ConfigService.ConfigDetails?.PortfolioBoardTask?.Title)
                                                                        ? StringResources.DashboardPagePortfolioBoardActionItems
                                                                        : ConfigService.ConfigDetails.PortfolioBoardTask.Title;

                        BoardACCTitle = string.IsNullOrWhiteSpace(ConfigService.ConfigDetails?.BoardACC?.Title)
                                                                        ? StringResources.MenuItemACCReview
                                                                        : ConfigService.ConfigDetails.BoardACC.Title;

                        BoardViolationTitle = string.IsNullOrWhiteSpace(ConfigService.ConfigDetails?.BoardViolation?.Title)
                                                                ? StringResources.MenuItemViolationsReview
                                                                : ConfigService.ConfigDetails.BoardViolation.Title;

                        BoardWorkOrderTitle = string.IsNullOrWhiteSpace(ConfigService.ConfigDetails?.BoardWorkOrder?.Title)
                                                                ? StringResources.MenuItemBoardWorkOrdersReview
                                                                : ConfigService.ConfigDetails.BoardWorkOrder.Title;

                        BoardInvoiceApprovalTitle = string.IsNullOrWhiteSpace(ConfigService.ConfigDetails?.BoardInvoiceApproval?.Title)
                                                                        ? StringResources.MenuItemBoardInvoiceApproval
                                                                        : ConfigService.ConfigDetails.BoardInvoiceApproval.Title;

                        ContentHubTitle = string.IsNullOrWhiteSpace(ConfigService.ConfigDetails?.ContentHub?.Title)
                                                                ? StringResources.MenuItemContentHub
                                                                : ConfigService.ConfigDetails.ContentHub.Title;

                        // The preview text falls back to the same localized string as the content
                        // hub title, so with no config both texts are equal and OpenPage matches
                        // either one to the content hub.
                        ContentHubPreviewText = string.IsNullOrWhiteSpace(ConfigService.ConfigDetails?.ContentHub?.PreviewText)
                                                                ? StringResources.MenuItemContentHub
                                                                : ConfigService.ConfigDetails.ContentHub.PreviewText;

                        // Payment data is awaited before the dashboard data and before any balance
                        // selection, since the selection logic below and the property-change
                        // override both read PaymentResponseModel.
                        PaymentResponseModel = await PaymentService.GetPayment();
                        DashboardData = await _dashboardService.GetDashboardData();

                        // When home-owner balances are enabled the user picks from a list of
                        // balance types; otherwise only the current balance is shown and the list
                        // and selection are left untouched.
                        if (PaymentResponseModel.ShowHomeOwnerBalances)
                        {
                            // This condition reduces to ShowFutureBalance alone, and the else-if
                            // is its exact complement, so exactly one branch runs and the list is
                            // always assigned here.
                            if (PaymentResponseModel.ShowCurrentBalance && PaymentResponseModel.ShowFutureBalance ||
                                PaymentResponseModel.ShowFutureBalance && !PaymentResponseModel.ShowCurrentBalance)
                            {
                                AccountBalanceTypeList = DashboardData.AccountBalanceTypes;
                            }
                            else if (!PaymentResponseModel.ShowFutureBalance)
                            {
                                AccountBalanceTypeList = DashboardData.AccountBalanceTypes;
                                // Drops the future-balance entry (ID 1) so only current-balance
                                // choices remain; for example a list with IDs 0 and 1 becomes a
                                // list with only ID 0.
                                AccountBalanceTypeList.RemoveAll(r => r.AccountBalanceID == 1); // Removing future balance as we don't want to show that
                            }

                            if (SelectedAccountType == null)
                            {
                                // Picks the first entry on the first load; an empty list throws
                                // here and the error is logged by the catch below, leaving no
                                // selection.
                                SelectedAccountType = AccountBalanceTypeList[0]; // Set default
                            }
                            else
                            {
                                // Keeps the earlier choice across revisits by matching on ID,
                                // because the list may hold new objects; if that ID was removed,
                                // e.g. ID 1 after future balances were turned off, it falls back
                                // to the first entry.
                                SelectedAccountType = AccountBalanceTypeList.FirstOrDefault(a => a.AccountBalanceID == SelectedAccountType.AccountBalanceID) ?? AccountBalanceTypeList[0];
                                // Raised explicitly because when the matched object is the same
                                // instance the setter returns early without notifying, and the
                                // balance text must still be refreshed from the newly loaded
                                // payment data.
                                OnPropertyChanged(nameof(SelectedAccountType));
                            }
                        }
                        else
                        {
                            // With balance choices disabled the current balance is shown directly,
                            // and nothing here changes ShowFutureBalance.
                            HomeOwnerBalance = PaymentResponseModel.FormattedCurrentBalance;
                            HomeOwnerBalanceText = "Current Balance Today";
                        }

                        // Fetched now but only read after the awaited calls below, when its
                        // association, account and address fields are copied.
                        var user = _userDataService.GetUser();

                        IsPaymentModuleAvailable = await ConfigService.IsPaymentModuleAvailable();

                        // Reads the subledger flag straight from config with no null check, so a
                        // missing payment-module section throws and ends the refresh in the catch.
                        IsSubledgersAvailable = ConfigService.ConfigDetails.PaymentModAvailable.SubledgersEnabled;

                        BadgeMessageCount = await _messageCenterService.GetMessageCount();

                        // The null-conditional makes a missing response count as not greater than
                        // zero; a zero or missing count leaves the app icon badge as it is.
                        if (BadgeMessageCount?.InboxCount > 0)
                            Badge.Plugin.CrossBadge.Current.SetBadge(BadgeMessageCount.InboxCount);

                        // These properties are computed and have no setters, so bindings only
                        // re-read them when change notices are raised by hand after config and
                        // data have loaded.
                        RaisePropertyChanged(() => BalanceColor);
                        RaisePropertyChanged(() => ImageViolation);
                        RaisePropertyChanged(() => ImageWorkOrder);
                        RaisePropertyChanged(() => ImageAccRequest);
                        RaisePropertyChanged(() => ShouldShowViolations);
                        RaisePropertyChanged(() => ShouldShowWorkOrders);
                        RaisePropertyChanged(() => ShouldShowAccRequests);
                        RaisePropertyChanged(() => ShouldShowAccountInfo);

                        // True when any board-related widget is enabled in config; portfolio board
                        // task and portfolio action items read the same config flag, so either
                        // name covers it.
                        ShouldShowBoardOverview = ShouldShowBoardTasks || ShouldShowPortfolioBoardTask ||
                                                  ShouldShowBoardViolations || ShouldShowBoardWorkOrders ||
                                                  ShouldShowBoardInvoiceApproval || ShouldShowBoardAcc ||
                                                  ShouldShowPortfolioBoardActionItems || ShouldShowBoardAccountsReceivables;

                        RaisePropertyChanged(() => ShouldShowPortfolioBoardActionItems);
                        RaisePropertyChanged(() => ShouldShowBoardAccountsReceivables);
                        RaisePropertyChanged(() => ShouldShowBoardTasks);
                        RaisePropertyChanged(() => ShouldShowPortfolioBoardTask);
                        RaisePropertyChanged(() => ShouldShowBoardViolations);
                        RaisePropertyChanged(() => ShouldShowBoardWorkOrders);
                        RaisePropertyChanged(() => ShouldShowBoardInvoiceApproval);
                        RaisePropertyChanged(() => ShouldShowBoardAcc);
                        RaisePropertyChanged(() => ShouldShowBoardOverview);
                        RaisePropertyChanged(() => ShouldShowPayments);

                        AssociationName = user.AssociationName;
                        AccountNumber = user.AccountNumber;
                        // Joins street number and first address line with one space; a null part
                        // becomes empty, leaving a leading or trailing space.
                        Location = $"{user.PropertyStreetNumber} {user.PropertyAddress1}";

                        var additionalProperties = await _accountService.GetAdditionalProperties();
                        // Offers account switching only when some additional property belongs to a
                        // different account number; a list holding only the current account, or an
                        // empty list, gives false.
                        ShouldShowSwitchAccount = additionalProperties.Any(p => p.AccountNumber != user.AccountNumber);
                    }
                    catch (Exception ex)
                    {
                        // Failures are written to standard error only; nothing is shown to the
                        // user, and properties set before the failure keep their new values.
                        await Console.Error.WriteLineAsync($"Exception: {ex.Message}");
                    }
                    finally
                    {
                        IsBusy = false;
                    }
                });

                base.OnNavigatedTo(parameters);
            }
            catch (Exception ex)
            {
                ExceptionHandlingSvc.HandleException(ex, this.GetExceptionSource(nameof(DashboardViewModel), nameof(OnNavigatedTo)));
            }
        }

        /// <summary>
        /// Reacts whenever SelectedAccountType is announced with a non-null value, recomputing the
        /// balance shown and its caption before passing the event to the base class.
        /// </summary>
        protected override void OnPropertyChanged(System.ComponentModel.PropertyChangedEventArgs args)
        {
            if (args.PropertyName == nameof(SelectedAccountType) && SelectedAccountType != null)
            {
                // ID 0 shows the current balance; every other ID shows the future balance, e.g.
                // with FutureDays of 30 the caption reads "Future Balance in 30 Days".
                if (SelectedAccountType.AccountBalanceID == 0)
                {
                    ShowFutureBalance = false;
                    HomeOwnerBalance = PaymentResponseModel.FormattedCurrentBalance;
                    HomeOwnerBalanceText = "Current Balance Today";
                }
                else
                {
                    ShowFutureBalance = true;
                    HomeOwnerBalance = PaymentResponseModel.FormattedFutureBalance;
                    HomeOwnerBalanceText = "Future Balance in " + PaymentResponseModel.FutureDays + " Days";
                }
            }

            base.OnPropertyChanged(args);
        }

        #endregion

        #region view Models
        /// <summary>
        /// Each title setter also raises a change for OnOpenPage, which builds a new command on
        /// each read, so bindings fetch a fresh command once titles change.
        /// </summary>
        public string ViolationTitle
        {
            get => _violationTitle;
            set
            {
                // Ordinal comparison means a change in case alone counts as a change and raises
                // notices.
                if (string.Equals(_violationTitle, value, StringComparison.Ordinal))
                    return;

                _violationTitle = value;
                OnPropertyChanged(nameof(OnOpenPage));
                OnPropertyChanged(nameof(ViolationTitle));
            }
        }

        public string WorkOrderTitle
        {
            get => _workOrderTitle;
            set
            {
                if (string.Equals(_workOrderTitle, value, StringComparison.Ordinal))
                    return;

                _workOrderTitle = value;
                OnPropertyChanged(nameof(OnOpenPage));
                OnPropertyChanged(nameof(WorkOrderTitle));
            }
        }

        public string AccRequestTitle
        {
            get => _accRequestTitle;
            set
            {
                if (string.Equals(_accRequestTitle, value, StringComparison.Ordinal))
                    return;

                _accRequestTitle = value;
                OnPropertyChanged(nameof(OnOpenPage));
                OnPropertyChanged(nameof(AccRequestTitle));
            }
        }

        public string BoardTasktTitle
        {
            get => _boardTasktTitle;
            set
            {
                if (string.Equals(_boardTasktTitle, value, StringComparison.Ordinal))
                    return;

                _boardTasktTitle = value;
                OnPropertyChanged(nameof(OnOpenPage));
                OnPropertyChanged(nameof(BoardTasktTitle));
            }
        }

        public string BoardAccountsReceivableTitle
        {
            get => _boardAccountsReceivableTitle;
            set
            {
                if (string.Equals(_boardAccountsReceivableTitle, value, StringComparison.Ordinal))
                    return;

                _boardAccountsReceivableTitle = value;
                OnPropertyChanged(nameof(OnOpenPage));
                OnPropertyChanged(nameof(BoardAccountsReceivableTitle));
            }
        }

        public string BoardACCTitle
        {
            get => _boardACCTitle;
            set
            {
                if (string.Equals(_boardACCTitle, value, StringComparison.Ordinal))
                    return;

                _boardACCTitle = value;
                OnPropertyChanged(nameof(OnOpenPage));
                OnPropertyChanged(nameof(BoardACCTitle));
            }
        }

        public string PortfolioBoardTaskTitle
        {
            get => _portfolioBoardTaskTitle;
            set
            {
                if (string.Equals(_portfolioBoardTaskTitle, value, StringComparison.Ordinal))
                    return;

                _portfolioBoardTaskTitle = value;
                OnPropertyChanged(nameof(OnOpenPage));
                OnPropertyChanged(nameof(PortfolioBoardTaskTitle));
            }
        }

        public string BoardViolationTitle
        {
            get => _boardViolationTitle;
            set
            {
                if (string.Equals(_boardViolationTitle, value, StringComparison.Ordinal))
                    return;

                _boardViolationTitle = value;
                OnPropertyChanged(nameof(OnOpenPage));
                OnPropertyChanged(nameof(BoardViolationTitle));
            }
        }

        public string BoardWorkOrderTitle
        {
            get => _boardWorkOrderTitle;
            set
            {
                if (string.Equals(_boardWorkOrderTitle, value, StringComparison.Ordinal))
                    return;

                _boardWorkOrderTitle = value;
                OnPropertyChanged(nameof(OnOpenPage));
                OnPropertyChanged(nameof(BoardWorkOrderTitle));
            }
        }

        public string BoardInvoiceApprovalTitle
        {
            get => _boardInvoiceApprovalTitle;
            set
            {
                if (string.Equals(_boardInvoiceApprovalTitle, value, StringComparison.Ordinal))
                    return;

                _boardInvoiceApprovalTitle = value;
                OnPropertyChanged(nameof(OnOpenPage));
                OnPropertyChanged(nameof(BoardInvoiceApprovalTitle));
            }
        }

        public string ContentHubTitle
        {
            get => _contentHubTitle;
            set
            {
                if (string.Equals(_contentHubTitle, value, StringComparison.Ordinal))
                    return;

                _contentHubTitle = value;
                OnPropertyChanged(nameof(OnOpenPage));
                OnPropertyChanged(nameof(ContentHubTitle));
            }
        }

        public string ContentHubPreviewText
        {
            get => _contentHubPreviewText;
            set
            {
                if (string.Equals(_contentHubPreviewText, value, StringComparison.Ordinal))
                    return;

                _contentHubPreviewText = value;
                OnPropertyChanged(nameof(OnOpenPage));
                OnPropertyChanged(nameof(ContentHubPreviewText));
            }
        }

        public string AssociationName
        {
            get => _associationName;
            set
            {
                if (string.Equals(_associationName, value, StringComparison.Ordinal))
                    return;

                _associationName = value;
                OnPropertyChanged();
            }
        }

        public string AccountNumber
        {
            get => _accountNumber;
            set
            {
                if (string.Equals(_accountNumber, value, StringComparison.Ordinal))
                    return;

                _accountNumber = value;
                OnPropertyChanged();
            }
        }

        public string Location
        {
            get => _location;
            set
            {
                if (string.Equals(_location, value, StringComparison.Ordinal))
                    return;

                _location = value;
                OnPropertyChanged();
            }
        }

        /// <summary>
        /// True only when the work-order widget is shown and the dashboard reports at least one
        /// work order; null dashboard data gives false.
        /// </summary>
        public bool ShouldShowWorkOrdersImage
        {
            get => DashboardData != null && ShouldShowWorkOrders && DashboardData.WorkOrderCount > 0;
        }

        /// <summary>
        /// With the widget shown exactly one of the positive and negative flags is true; with it
        /// hidden both are false, so a view can bind each to a separate element.
        /// </summary>
        public bool ShouldShowWorkOrdersImageNegative
        {
            get => ShouldShowWorkOrders && !ShouldShowWorkOrdersImage;
        }

        public bool IsPaymentModuleAvailable
        {
            get => _isPaymentModuleAvailable;
            set
            {
                if (_isPaymentModuleAvailable == value)
                    return;

                _isPaymentModuleAvailable = value;
                OnPropertyChanged();
            }
        }

        public bool IsSubledgersAvailable
        {
            get => _isSubledgersAvailable;
            set
            {
                if (_isSubledgersAvailable == value)
                    return;

                _isSubledgersAvailable = value;
                OnPropertyChanged();
            }
        }

        public bool ShowFutureBalance
        {
            get => _showFutureBalance;
            set
            {
                if (_showFutureBalance == value)
                    return;

                _showFutureBalance = value;
                OnPropertyChanged();
            }
        }

        public bool ShouldShowViolationsImage
        {
            get => DashboardData != null && ShouldShowViolations && DashboardData.ViolationCount > 0;
        }

        public bool ShouldShowViolationsImageNegative
        {
            get => ShouldShowViolations && !ShouldShowViolationsImage;
        }

        public bool ShouldShowAccRequestsImage
        {
            get => DashboardData != null && ShouldShowAccRequests && DashboardData.AccRequestCount > 0;
        }

        public bool ShouldShowAccRequestsImageNegative
        {
            get => ShouldShowAccRequests && !ShouldShowAccRequestsImage;
        }

        /// <summary>
        /// Like the other config-backed flags, this is read live from config on every get with no
        /// null checks, so a missing config section throws on access.
        /// </summary>
        public bool ShouldShowAccountInfo
        {
            get => ConfigService.ConfigDetails.AccountInformation.WidgetAvailable;
        }

        public bool ShouldShowBoardTasks
        {
            get => ConfigService.ConfigDetails.BoardTask.WidgetAvailable;
        }

        public bool ShouldShowBoardViolations
        {
            get => ConfigService.ConfigDetails.BoardViolation.WidgetAvailable;
        }

        public bool ShouldShowBoardWorkOrders
        {
            get => ConfigService.ConfigDetails.BoardWorkOrder.WidgetAvailable;
        }

        public bool ShouldShowPortfolioBoardTask
        {
            get => ConfigService.ConfigDetails.PortfolioBoardTask.WidgetAvailable;
        }

        public bool ShouldShowBoardAccountsReceivables
        {
            get => ConfigService.ConfigDetails.BoardAccountsReceivable.WidgetAvailable;
        }

        public bool ShouldShowBoardAcc
        {
            get => ConfigService.ConfigDetails.BoardACC.WidgetAvailable;
        }

        public bool ShouldShowBoardInvoiceApproval
        {
            get => ConfigService.ConfigDetails.BoardInvoiceApproval.WidgetAvailable;
        }

        /// <summary>
        /// Set once per refresh from the board widget flags; unlike its neighbours it is stored so
        /// a plain setter notice reaches bindings.
        /// </summary>
        public bool ShouldShowBoardOverview
        {
            get => _shouldShowBoardOverview;
            set
            {
                if (_shouldShowBoardOverview == value)
                    return;

                _shouldShowBoardOverview = value;
                OnPropertyChanged();
            }
        }

        public bool ShouldShowContentHub
        {
            get => ConfigService.ConfigDetails.ContentHub.WidgetAvailable;
        }

        /// <summary>
        /// Replacing the data raises notices for every property derived from it, because those
        /// getters have no setters of their own to announce changes.
        /// </summary>
        public DashboardDataModel DashboardData
        {
            get => _dashboardData;
            set
            {
                // Equals here is reference or model equality, so assigning the same object again
                // raises no notices even if its contents changed.
                if (Equals(_dashboardData, value))
                    return;

                _dashboardData = value;
                OnPropertyChanged(nameof(ShouldShowWorkOrdersImage));
                OnPropertyChanged(nameof(ShouldShowWorkOrdersImageNegative));
                OnPropertyChanged(nameof(ShouldShowViolationsImage));
                OnPropertyChanged(nameof(ShouldShowViolationsImageNegative));
                OnPropertyChanged(nameof(ShouldShowAccRequestsImage));
                OnPropertyChanged(nameof(ShouldShowAccRequestsImageNegative));
                OnPropertyChanged(nameof(BalanceColor));
                OnPropertyChanged(nameof(ImageAccRequest));
                OnPropertyChanged(nameof(ImageViolation));
                OnPropertyChanged(nameof(ImageWorkOrder));
                OnPropertyChanged(nameof(DashboardData));
            }
        }

        /// <summary>
        /// Holds the list the picker binds to; mutating the same list in place does not raise a
        /// notice from this setter.
        /// </summary>
        public List<AccountBalanceModel> AccountBalanceTypeList
        {
            get => accountBalanceTypeList;
            set
            {
                if (Equals(accountBalanceTypeList, value))
                    return;

                accountBalanceTypeList = value;
                OnPropertyChanged(nameof(AccountBalanceTypeList));
            }
        }

        public string HomeOwnerBalance
        {
            get => homeOwnerBalance;
            set
            {
                if (string.Equals(homeOwnerBalance, value, StringComparison.Ordinal))
                    return;

                homeOwnerBalance = value;
                OnPropertyChanged(nameof(HomeOwnerBalance));
            }
        }

        public string HomeOwnerBalanceText
        {
            get => homeOwnerBalanceText;
            set
            {
                if (string.Equals(homeOwnerBalanceText, value, StringComparison.Ordinal))
                    return;

                homeOwnerBalanceText = value;
                OnPropertyChanged(nameof(HomeOwnerBalanceText));
            }
        }

        public AccountBalanceModel SelectedAccountType
        {
            get => selectedAccountType;
            set
            {
                if (Equals(selectedAccountType, value))
                    return;

                selectedAccountType = value;
                OnPropertyChanged(nameof(SelectedAccountType));
            }
        }

        public PaymentResponseModel PaymentResponseModel
        {
            get => paymentResponseModel;
            set
            {
                if (Equals(paymentResponseModel, value))
                    return;

                paymentResponseModel = value;
                OnPropertyChanged(nameof(PaymentResponseModel));
            }
        }

        /// <summary>
        /// Negative balances show in red; zero, positive or missing data show in black.
        /// </summary>
        public Color BalanceColor
        {
            get => DashboardData != null && DashboardData.Balance < 0 ?
               Color.Red : Color.Black;
        }

        public TabIdentifiers TabId => BaseTabType.ParentTab;

        /// <summary>
        /// Each image swaps to its coloured variant when the related count is above zero, and falls
        /// back to the plain variant when data is missing or the count is zero.
        /// </summary>
        public string ImageAccRequest => DashboardData != null && DashboardData.AccRequestCount > 0 ? "ACCBlue.png" : "HOACC.png";
        public string ImageViolation => DashboardData != null && DashboardData.ViolationCount > 0 ? "ViolationRed.png" : "HOViolation.png";
        public string ImageWorkOrder => DashboardData != null && DashboardData.WorkOrderCount > 0 ? "WorkOrderGreen.png" : "HOWorkOrder.png";

        public bool ShouldShowViolations
        {
           get => ConfigService.ConfigDetails.Violation.WidgetAvailable;
        }
        /// <summary>
        /// The work-order widget is hidden when work-order SSO is enabled, even if the widget
        /// itself is marked available.
        /// </summary>
        public bool ShouldShowWorkOrders
        {
            get => ConfigService.ConfigDetails.WorkOrder.WidgetAvailable && !ConfigService.ConfigDetails.WorkOrder.WorkOrderSSOEnabled;
        }

        public bool ShouldShowAccRequests
        {
            get => ConfigService.ConfigDetails.ACCRequest.WidgetAvailable;
        }

        public bool ShouldShowPortfolioBoardActionItems
        {
            get => ConfigService.ConfigDetails.PortfolioBoardTask.WidgetAvailable;
        }

        /// <summary>
        /// Payments show if either the recurring or the one-time payment widget is available.
        /// </summary>
        public bool ShouldShowPayments
        {
            get => ConfigService.ConfigDetails.RecurringPayment.WidgetAvailable || ConfigService.ConfigDetails.OneTimePayment.WidgetAvailable;
        }

        bool _shouldShowSwitchAccount;
        public bool ShouldShowSwitchAccount
        {
            get => _shouldShowSwitchAccount;
            set
            {
                if (_shouldShowSwitchAccount == value)
                    return;

                _shouldShowSwitchAccount = value;
                OnPropertyChanged();
            }
        }
        #endregion

        #region Command Objects

        MessagesCountResponseModel badgeMessageCount;
        /// <summary>
        /// Private and not bound directly; it only feeds the app icon badge during loading.
        /// </summary>
        MessagesCountResponseModel BadgeMessageCount
        {
            get => badgeMessageCount;
            set
            {
                if (Equals(badgeMessageCount, value))
                    return;

                badgeMessageCount = value;
                OnPropertyChanged(nameof(BadgeMessageCount));
            }
        }

        /// <summary>
        /// Each read builds a new command that switches to the payments tab through the base class.
        /// </summary>
        public Command GoToPaymentsCommand => new Command(() => GoToTabPage(TabIdentifiers.Payments));

        /// <summary>
        /// Chooses a page by comparing the tapped button's text with the current titles in order,
        /// so if two titles are equal the earlier branch wins; non-button arguments are ignored.
        /// </summary>
        private void OpenPage(object item)
        {
            if (!(item is ItemButton itemButton))
                return;

            string page;

            if (itemButton.Text == ViolationTitle)
            {
                page = PageNameConstants.NAMEOF_VIOLATIONS_PAGE;
            }
            else if (itemButton.Text == WorkOrderTitle)
            {
                page = PageNameConstants.NAMEOF_WORK_ORDERS_PAGE;
            }
            else if (itemButton.Text == AccRequestTitle)
            {
                page = PageNameConstants.NAMEOF_ACC_REQUESTS_PAGE;
            }
            else if (itemButton.Text == BoardTasktTitle)
            {
                page = PageNameConstants.NAMEOF_BOARD_TASKS_PAGE;
            }
            else if (itemButton.Text == BoardViolationTitle)
            {
                page = PageNameConstants.NAMEOF_BOARD_VIOLATIONS_REVIEW_PAGE;
            }
            else if (itemButton.Text == BoardWorkOrderTitle)
            {
                page = PageNameConstants.NAMEOF_BOARD_WORK_ORDERS_REVIEW_PAGE;
            }
            else if (itemButton.Text == PortfolioBoardTaskTitle)
            {
                page = PageNameConstants.NAMEOF_BOARD_ACTION_ITEMS_PAGE;
            }
            else if (itemButton.Text == BoardInvoiceApprovalTitle)
            {
                page = PageNameConstants.NAMEOF_BOARD_INVOICE_APPROVAL_PAGE;
            }
            else if (itemButton.Text == BoardAccountsReceivableTitle)
            {
                page = PageNameConstants.NAMEOF_BOARD_ACCOUNTS_RECEIVABLE_PAGE;
            }
            else if (itemButton.Text == BoardACCTitle)
            {
                page = PageNameConstants.NAMEOF_BOARD_ACC_REVIEW_PAGE;
            }
            else if (itemButton.Text == ContentHubTitle || itemButton.Text == ContentHubPreviewText)
            {
                MainThread.BeginInvokeOnMainThread(async () => {
                    try
                    {
                        await Browser.OpenAsync(ConfigService.ConfigDetails?.ContentHub.Url);
                    }
                    catch (Exception ex)
                    {
                        await Console.Error.WriteLineAsync($"Exception occurred: {ex.Message}");
                    }
                });

                return;
            }
            else
            {
                // Unmatched text yields an empty page name, which the check below turns into no
                // navigation at all.
                page = string.Empty;
            }

            if (!string.IsNullOrEmpty(page))
            {
                // Navigation is queued on the main thread and its errors are logged rather than
                // thrown, so a failed navigation leaves the dashboard as it is.
                MainThread.BeginInvokeOnMainThread(async () => {
                    try
                    {
                        await NavigationService.NavigateAsync(page);
                    }
                    catch (Exception ex)
                    {
                        await Console.Error.WriteLineAsync($"Exception occurred: {ex.Message}");
                    }
                });
            }
        }

        /// <summary>
        /// A new command wrapping OpenPage on every read; the title setters raise its change so
        /// views rebind after titles load.
        /// </summary>
        public Command OnOpenPage => new Command(OpenPage);

        /// <summary>
        /// Rechecks the account-information flag at tap time, so the tap does nothing when the
        /// widget is disabled in config.
        /// </summary>
        public Command OnAccountInfoTapped => new Command(() =>
        {
            if (ConfigService.ConfigDetails.AccountInformation.WidgetAvailable)
            {
                MainThread.BeginInvokeOnMainThread(async () =>
                {
                    await NavigationService.NavigateAsync(PageNameConstants.NAMEOF_ACCOUNT_INFO_PAGE);
                });
            }
        });

        /// <summary>
        /// Resolves the add-account page name through the base class before navigating; unlike
        /// OpenPage, no catch surrounds this navigation.
        /// </summary>
        public Command OnAddAccountTapped => new Command(() =>
        {
            MainThread.BeginInvokeOnMainThread(async () =>
            {
                await NavigationService.NavigateAsync(await GetAddAccountPageName());
            });
        });

        #endregion

    }

}
