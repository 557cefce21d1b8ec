/*
 * Loads the work order list and prepares it for display, and offers commands that open the
 * creation or detail pages. Arriving on the page posts a load to the main thread. The load fetches
 * the status list first, then the portfolio flag, then the orders. This order matters because each
 * order's colour depends on the closed statuses and its row heights depend on the portfolio flag.
 * Each command clears its own guard flag while navigating and sets it again in a finally block.
 * Errors go to the shared exception handler.
 */
using SelviRo.Config.Services;
using SelviRo.Core.Enums;
using SelviRo.Core.Localization;
using SelviRo.Core.Services;
using SelviRo.Core.ViewModels;
using SelviRo.WorkOrder.Models;
using SelviRo.WorkOrder.Services;
using Prism.Navigation;
using System;
using System.Collections.Generic;
using System.Collections.ObjectModel;
using System.Linq;
using System.Threading.Tasks;
using Xamarin.Forms;

namespace SelviRo.WorkOrder.ViewModels
{
    public class WorkOrdersViewModel : ViewModelBase
    {
        private readonly IWorkOrderService _workOrderService;

        /// <summary>
        /// The command guards read these flags, and they are false only while a navigation is
        /// running.
        /// </summary>
        private bool _canNavigateToNewWorkOrder;
        private bool _canNavigateToWorkOrder;
        /// <summary>
        /// Holds the statuses marked Closed == 1. It starts as an empty list, so IsCloseStatus
        /// returns false until the status list has loaded.
        /// </summary>
        private IList<Models.WorkOrderStatus> _workOrderCloseStatusField;
        private bool _isPortfolioEnabled;
        private IEnumerable<Models.WorkOrderStatus> _workOrderStatus;
        private bool _addButtonEnabled;
        private bool _showEmptyCollectionView;
        /// <summary>
        /// Colour given to orders whose status is a closed status; every other order is shown in
        /// red.
        /// </summary>
        private readonly Color _defaultStatusColor;

        public WorkOrdersViewModel(IWorkOrderService workOrderService, IConfigService configService) : base(configService)
        {
            _defaultStatusColor = Xamarin.Forms.Color.FromHex("#444");
            _canNavigateToNewWorkOrder = true;
            _canNavigateToWorkOrder = true;
            _workOrderCloseStatusField = new List<Models.WorkOrderStatus>();
            _workOrderService = workOrderService;
            // Uses the configured work order title when it is non-blank, otherwise the localized
            // menu text.
            Title = string.IsNullOrWhiteSpace(ConfigService.ConfigDetails?.WorkOrder?.Title) ? StringResources.MenuItemWorkOrders :  ConfigService.ConfigDetails.WorkOrder.Title;
        }

        /// <summary>
        /// Wraps the closed-status list so that replacing it raises a change notification under
        /// this property's name.
        /// </summary>
        private IList<Models.WorkOrderStatus> _workOrderCloseStatus
        {
            get => _workOrderCloseStatusField;
            set
            {
                if (Equals(_workOrderCloseStatusField, value))
                {
                    return;
                }
                _workOrderCloseStatusField = value;
                OnPropertyChanged(nameof(_workOrderCloseStatus));
            }
        }
        public ObservableCollection<Models.WorkOrder> WorkOrders
        {
            get => _workOrders;
            set
            {
                if (Equals(_workOrders, value))
                {
                    return;
                }
                _workOrders = value;
                OnPropertyChanged(nameof(WorkOrders));
            }
        }
        private ObservableCollection<Models.WorkOrder> _workOrders;
        public bool IsPortfolioEnabled
        {
            get => _isPortfolioEnabled;
            set
            {
                if (_isPortfolioEnabled == value)
                {
                    return;
                }

                _isPortfolioEnabled = value;
                OnPropertyChanged(nameof(IsPortfolioEnabled));
            }
        }
        public IEnumerable<Models.WorkOrderStatus> WorkOrderStatus
        {
            get => _workOrderStatus;
            set
            {
                if (Equals(_workOrderStatus, value))
                {
                    return;
                }
                _workOrderStatus = value;
                OnPropertyChanged(nameof(WorkOrderStatus));
            }
        }

        public bool AddButtonEnabled
        {
            get => _addButtonEnabled;
            set
            {
                if (_addButtonEnabled == value)
                {
                    return;
                }

                _addButtonEnabled = value;
                OnPropertyChanged(nameof(AddButtonEnabled));
            }
        }

        public bool ShowEmptyCollectionView
        {
            get => _showEmptyCollectionView;
            set
            {
                if (_showEmptyCollectionView == value)
                {
                    return;
                }
                _showEmptyCollectionView = value;
                OnPropertyChanged(nameof(ShowEmptyCollectionView));
            }
        }

        /// <summary>
        /// Opens PreNewWorkOrderPage when the portfolio module is enabled, otherwise
        /// NewWorkOrderPage. The guard is reset in finally, so a failed navigation does not leave
        /// the command blocked.
        /// </summary>
        public Command NewWorkOrderCommand => new Command(async () =>
        {

            try
            {
                _canNavigateToNewWorkOrder = false;
                if (IsPortfolioEnabled)
                {
                    await NavigationService.NavigateAsync("PreNewWorkOrderPage");
                }
                else
                {
                    await NavigationService.NavigateAsync("NewWorkOrderPage");
                }
                
            }
            catch (Exception ex)
            {
                ExceptionHandlingSvc.HandleException(ex, GetExceptionSource(nameof(WorkOrdersViewModel), nameof(NewWorkOrderCommand)));
            }
            finally
            {
                _canNavigateToNewWorkOrder = true;
            }
        }, () => _canNavigateToNewWorkOrder);
        /// <summary>
        /// Casts the command parameter to a work order and hands it to ShowWorkOrder, which owns
        /// the guard flag and error handling.
        /// </summary>
        public Command NavigateToWorkOrderCommand => new Command(async (workOrder) =>
        {
            await ShowWorkOrder((Models.WorkOrder)workOrder);
        },
            x => _canNavigateToWorkOrder);

        public override HelpTextModule HelpTextModuleName => HelpTextModule.WorkOrders;

        public override void OnNavigatedTo(INavigationParameters parameters)
        {
            // On a first visit, before any list exists, the add button starts disabled.
            if (WorkOrders == null)
                AddButtonEnabled = false;

            // The load runs on the main thread, and IsBusy is cleared in finally even when it
            // fails. base.OnNavigatedTo below runs right after the work is posted, not after the
            // load completes.
            Device.BeginInvokeOnMainThread(async () =>
            {
                try
                {
                    IsBusy = true;
                    await GetWorkOrderData();
                }
                catch (Exception ex)
                {
                    ExceptionHandlingSvc.HandleException(ex, GetExceptionSource(nameof(WorkOrdersViewModel), nameof(OnNavigatedTo)));
                }
                finally
                {
                    IsBusy = false;
                }
            });

            base.OnNavigatedTo(parameters);
        }

        /// <summary>
        /// Compares names ignoring case through ToUpperInvariant; for example, "closed" matches a
        /// status described as "Closed". A null name throws once the closed list has entries.
        /// </summary>
        public bool IsCloseStatus(string workOrderStatusName)
        {
            return _workOrderCloseStatus.Any(x => x.StatusDescription.ToUpperInvariant() == workOrderStatusName.ToUpperInvariant());
        }

        /// <summary>
        /// Statuses and the portfolio flag must be loaded before the orders, because GetWorkOrders
        /// reads both.
        /// </summary>
        private async Task GetWorkOrderData()
        {
            await GetWorkOrderStatus();
            await CheckPortfolioEnabled();
            await GetWorkOrders();
            // The empty view is shown when the service returned no orders.
            if (WorkOrders == null || WorkOrders.Count == 0)
            {
                ShowEmptyCollectionView = true;
            }
        }
        private async Task GetWorkOrders()
        {
            var workOrders = await _workOrderService.GetWorkOrders();

            // Replaces the whole collection instead of editing it, so bindings see one WorkOrders
            // change.
            WorkOrders = new ObservableCollection<Models.WorkOrder>(workOrders);
            foreach (var wo in WorkOrders)
            {
                wo.StatusColor = IsCloseStatus(wo.Status) ? _defaultStatusColor : Color.Red;
                // A row height is 40 only when portfolio is enabled and the field has text. For
                // example, with portfolio off, an order with a category still gets 0.
                wo.RowHeightCategory = IsPortfolioEnabled && !string.IsNullOrWhiteSpace(wo.CategoryName) ? 40 : 0;
                wo.RowHeightMaintainess = IsPortfolioEnabled && !string.IsNullOrWhiteSpace(wo.MaintenanceItem) ? 40 : 0;
            }
        }

        private async Task CheckPortfolioEnabled()
        {
            IsPortfolioEnabled = await _workOrderService.CheckPortfolioModuleEnable();
        }

        private async Task GetWorkOrderStatus()
        {
            WorkOrderStatus = await _workOrderService.GetWorkOrderStatusList();
            // Closed == 1 marks a closing status; the filtered list feeds IsCloseStatus.
            _workOrderCloseStatus = WorkOrderStatus.Where(x => x.Closed == 1).ToList();
        }

        private async Task ShowWorkOrder(Models.WorkOrder workOrder)
        {
            try
            {
                _canNavigateToWorkOrder = false;
                
                // The detail page receives the selected order under "WorkOrderItem" and the
                // current portfolio flag under "IsPortfolioEnabled".
                var navigationParams = new NavigationParameters();
                navigationParams.Add("WorkOrderItem", workOrder);
                navigationParams.Add("IsPortfolioEnabled", IsPortfolioEnabled);
                await NavigationService.NavigateAsync("WorkOrderDetailsPage", navigationParams);
            }
            catch (Exception ex)
            {
                ExceptionHandlingSvc.HandleException(ex, GetExceptionSource(nameof(WorkOrdersViewModel), nameof(ShowWorkOrder)));
            }
            finally
            {
                _canNavigateToWorkOrder = true;
            }
        }
    }
}
