/*
 * Drives the board's work-order review list. It loads the status, location and type options into a
 * filter object and builds each service request from that filter and two quick toggles, All and
 * Open. It also narrows the returned rows locally by search text. The popup filter and the toggles
 * work against each other. Turning on a toggle resets the popup criteria. A changed popup filter
 * clears both toggles and colors the filter button. Each change triggers Refresh, which reloads
 * through GetData. The IsUpdateAllowed flag comes from each response and is passed on to the
 * details page.
 */
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Globalization;
using System.Threading.Tasks;
using System.Windows.Input;
using SelviRo.BoardOverview.Models.BoardWorkOrdersReview;
using SelviRo.BoardOverview.Services.WorkOrder;
using SelviRo.BoardOverview.Views.WorkOrders;
using SelviRo.Config.Services;
using SelviRo.Core;
using SelviRo.Core.Enums;
using SelviRo.Core.Localization;
using SelviRo.Core.Services;
using SelviRo.Core.Utility;
using SelviRo.Core.ViewModels;
using SelviRo.WorkOrder.Models;
using Xamarin.CommunityToolkit.Extensions;
using Xamarin.Forms;

namespace SelviRo.BoardOverview.ViewModels.WorkOrders
{
    public class BoardWorkOrdersViewModel : SingleListViewModelBase<BoardWorkOrder>, IBoardWorkOrderReviewViewModel
    {
        private readonly IBoardWorkOrderService _boardWorkOrderService;

        public BoardWorkOrdersViewModel(IBoardWorkOrderService boardWorkOrderService, IConfigService configService) : base(configService)
        {
            _boardWorkOrderService = boardWorkOrderService;
            // Uses the title from the work-order config when it is present and not blank, and
            // otherwise the localized menu text.
            Title = string.IsNullOrWhiteSpace((ConfigService.ConfigDetails?.BoardWorkOrder)?.Title) ? StringResources.MenuItemBoardWorkOrdersReview : (ConfigService.ConfigDetails.BoardWorkOrder).Title;
        }

        #region Commands

        /// <summary>
        /// The popup edits the current FilterCriteria object; only a dismissal that returns a
        /// BoardWorkOrdersFilterCriteria causes any change.
        /// </summary>
        public ICommand ShowFilterCommand => new Command(() =>
        {
            var popUpPage = new BoardWorkOrderDetailsFilterPopUp(FilterCriteria);
            popUpPage.Dismissed += (sender, args) =>
            {
                if (args.Result is BoardWorkOrdersFilterCriteria filterCriteria)
                {
                    // A changed filter turns off both toggles, so the request uses the popup's
                    // status and location. The button takes the app's customized button background
                    // color to show that a custom filter is active.
                    if (filterCriteria.IsDirty)
                    {
                        _isAll = false;
                        _isOpen = false;
                        OnPropertyChanged(nameof(ShowFilterCommand));
                        OnPropertyChanged(nameof(IsAll));
                        OnPropertyChanged(nameof(IsOpen));
                        FilterButtonColor = Color.FromHex(AppCache.Resources[ServicesConstants.APP_CUSTOMIZATION_BUTTON_BACKGROUND_COLOR_KEY].ToString());
                    }
                    else
                    {
                        FilterButtonColor = Color.Silver;
                        // An unchanged filter with no toggle on falls back to All. Through the
                        // OnPropertyChanged override this resets the criteria and refreshes.
                        if ((IsAll || IsOpen) == false)
                        {
                            IsAll = true;
                        }
                    }

                    Refresh();
                }
            };
            Application.Current.MainPage.Navigation.ShowPopup(popUpPage);
        });

        public override Command ItemSelectedCommand => new Command<BoardWorkOrder>(
            item =>
            {
                // Passes the row's WorkOrderId together with the IsUpdateAllowed value from the
                // latest load.
                NavigationService.NavigateAsync("BoardWorkOrderDetailsPage", new Prism.Navigation.NavigationParameters
                {
                    {"WorkOrderID", item.WorkOrderId },{ "IsUpdateAllowed", IsUpdateAllowed} 
                });
            });

        #endregion

        #region Overrides

        protected override async Task<List<BoardWorkOrder>> GetData()
        {
            // Read once before the await, so the status id and contact type in this request come
            // from the same toggle state.
            bool isOpenAll = IsOpen;

            // Dates are sent as MM/dd/yyyy in the invariant culture, so the device locale does not
            // change the format.
            var workOrderReview = await _boardWorkOrderService.GetBoardWorkOrder(new BoardWorkOrderRequest
            {
                FromDate = FilterCriteria.FromDateTime.Date.ToString("MM/dd/yyyy", CultureInfo.InvariantCulture),
                ToDate = FilterCriteria.ToDateTime.Date.ToString("MM/dd/yyyy", CultureInfo.InvariantCulture),
                numWorkOrderTypeID = FilterCriteria.SelectedWorkOrderType == null || FilterCriteria.SelectedWorkOrderType.numWorkOrderTypeID == 0 || FilterCriteria.SelectedWorkOrderType.numWorkOrderTypeID == DefaultId ? null : FilterCriteria.SelectedWorkOrderType.numWorkOrderTypeID.ToString(),
                numWorkOrderStatusID = !isOpenAll ? FilterCriteria.SelectedWorkOrderStatus?.WorkOrderStatusID != DefaultId ? FilterCriteria.SelectedWorkOrderStatus?.WorkOrderStatusID.ToString() : null : "-1",  
                txtContactType = IsAll || IsOpen ? IsAll ? "All" : "AllOpen" : FilterCriteria.SelectedLocationType?.WOLocationTypeID,
            });
            IsUpdateAllowed = workOrderReview.IsUpdateAllowed;
            return workOrderReview.ListBoardWorkOrder;
        }

        /// <summary>
        /// Sets up the filter options. The location list must not be empty, because its first entry
        /// is selected directly and indexing an empty list throws.
        /// </summary>
        protected override async Task OnLoad()
        {
            var statusResponse = await _boardWorkOrderService.GetWorkOrderStatusList();
            var locationResponse = await _boardWorkOrderService.GetWoLocationTypeList();
            var typeList = await _boardWorkOrderService.GetWorkOrderTypeList();

            // A placeholder "All" entry with DefaultId goes first in the status and type lists, so
            // index 0 selects "no restriction". Location types get no such entry.
            statusResponse.ListWOStatus.Insert(0, new WorkOrderStatus
            {
                WorkOrderStatusID = DefaultId,
                StatusDescription = StringResources.BoardWorkOrder_All,
                Closed = 0
            });

            typeList.ListWOType.Insert(0, new WOType
                {
                    numWorkOrderTypeID = DefaultId,
                    txtDescr = StringResources.BoardWorkOrder_All
                });

            var statusList = statusResponse.ListWOStatus;
            var locationTypes = locationResponse.ListWOLocationType;
            var types = typeList.ListWOType;
            FilterCriteria = new BoardWorkOrdersFilterCriteria
            {
                WorkOrderStatuses = statusList,
                LocationTypes = locationTypes,
                WorkOrderTypes = types,
                SelectedLocationType = locationTypes[0],
                SelectedWorkOrderStatus = statusList[0],
                SelectedWorkOrderType = types[0],
            };
            // The default date range as well, so the first load and the popup start from it.
            FilterCriteria.Reset();
        }

        /// <summary>
        /// A null model or an empty search keeps the row. Otherwise the row stays when any of the
        /// four trimmed fields contains the text, ignoring case; &amp;&amp; binds tighter than ||,
        /// so each field's null check guards only its own test.
        /// </summary>
        protected override bool FilterItem(BoardWorkOrder model)
        {
            if (model != null && !string.IsNullOrEmpty(SearchText))
            {
                return !string.IsNullOrEmpty(model.HomeOwner) && model.HomeOwner.Trim().Contains(SearchText, StringComparison.OrdinalIgnoreCase)
                       || !string.IsNullOrEmpty(model.WorkLocationText) && model.WorkLocationText.Trim().Contains(SearchText, StringComparison.OrdinalIgnoreCase)
                       || !string.IsNullOrEmpty(model.DecryptedWorkOrderId) && model.DecryptedWorkOrderId.Trim().Contains(SearchText, StringComparison.OrdinalIgnoreCase)
                       || !string.IsNullOrEmpty(model.StatusDescription) && model.StatusDescription.Trim().Contains(SearchText, StringComparison.OrdinalIgnoreCase);
            }

            return true;
        }

        protected override void OnPropertyChanged(PropertyChangedEventArgs args)
        {
            // The two toggles are independent booleans, and nothing here switches one off when the
            // other turns on. Any change to either of them triggers a reload.
            if (args.PropertyName == nameof(IsAll) || args.PropertyName == nameof(IsOpen))
            {
                // Turning a toggle on discards the popup criteria and greys the button, so the
                // popup and the toggles are never both active.
                if (IsAll || IsOpen)
                {
                    FilterCriteria.Reset();
                    FilterButtonColor = Color.Silver;
                }
                Refresh();
            }
            base.OnPropertyChanged(args);
        }


        #endregion

        #region Properties

        /// <summary>
        /// Id of the placeholder "All" entries; GetData never sends it to the service.
        /// </summary>
        private const int DefaultId = -999;
        public override HelpTextModule HelpTextModuleName => HelpTextModule.BoardWOReview;

        private Color _filterButtonColor = Color.Silver;

        public Color FilterButtonColor
        {
            get => _filterButtonColor;
            set
            {
                if (_filterButtonColor == value) return;
                _filterButtonColor = value;
                OnPropertyChanged();
            }
        }

        /// <summary>
        /// Stays null until OnLoad runs. GetData, ShowFilterCommand and the toggle handling all
        /// read it without a null check.
        /// </summary>
        private BoardWorkOrdersFilterCriteria _filterCriteria;

        private BoardWorkOrdersFilterCriteria FilterCriteria
        {
            get => _filterCriteria;
            set
            {
                if (Equals(_filterCriteria, value)) return;
                _filterCriteria = value;
                OnPropertyChanged(nameof(ShowFilterCommand));
                OnPropertyChanged(nameof(FilterCriteria));
            }
        }

        /// <summary>
        /// All is on at start, so the first load asks for every contact type.
        /// </summary>
        private bool _isAll = true;

        public bool IsAll
        {
            get => _isAll;
            set
            {
                if (_isAll == value) return;
                _isAll = value;
                OnPropertyChanged(nameof(ShowFilterCommand));
                OnPropertyChanged(nameof(IsAll));
            }
        }

        private bool _isOpen = false;
        
        public bool IsOpen
        {
            get => _isOpen;
            set
            {
                if (_isOpen == value) return;
                _isOpen = value;
                OnPropertyChanged(nameof(ShowFilterCommand));
                OnPropertyChanged(nameof(IsOpen));
            }
        }

        private bool _isUpdateAllowed;
        
        public bool IsUpdateAllowed
        {
            get => _isUpdateAllowed;
            set
            {
                if (_isUpdateAllowed == value) return;
                _isUpdateAllowed = value;
                // Also raises a change for ItemSelectedCommand, so bindings fetch a fresh command
                // instance.
                OnPropertyChanged(nameof(ItemSelectedCommand));
                OnPropertyChanged(nameof(IsUpdateAllowed));
            }
        }

        #endregion
    }
}
