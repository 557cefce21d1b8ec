/*
 * Runs the step that comes before creating a portfolio work order, where the user picks a category
 * and then a maintenance item. On forward arrival it loads the categories. Choosing a category
 * loads that category's maintenance items, and choosing an item fetches the item's responsibility
 * record in the background. The two selection setters chain: clearing the category clears the
 * item, and the item setter turns Continue on or off. Continue attaches the fetched responsibility
 * record to one WorkOrderForPortfolio instance and navigates to one of two pages depending on its
 * ResponsibilityID, while Cancel navigates back.
 */
using System;
using System.Collections.Generic;
using System.Reflection;
using System.Threading.Tasks;
using SelviRo.Core;
using SelviRo.Core.ViewModels;
using SelviRo.WorkOrder.Models;
using SelviRo.WorkOrder.Services;
using Prism.Navigation;
using Xamarin.Essentials;
using Xamarin.Forms;

namespace SelviRo.WorkOrder.ViewModels
{
    public class PreNewWorkOrderViewModel : ViewModelBase
    {
        private List<WorkOrderCategory>? _categories;
        private List<WorkOrderMaintenanceItem>? _maintenanceItems;
        /// <summary>
        /// Responsibility record for the selected item as returned by the service. It is null while
        /// no item is chosen or while its fetch is pending, and Continue checks it before
        /// navigating.
        /// </summary>
        private WorkOrderMaintenanceItem? _responsibilityMaintenanceItem;
        private WorkOrderCategory? _selectedCategory;
        private WorkOrderMaintenanceItem? _selectedMaintenanceItem;
        private bool _isMaintenancePickerEnabled;
        private bool _isContinueEnabled;
        
        private readonly IWorkOrderService _workOrderService;
        
        /// <summary>
        /// One instance lives as long as the view model; each Continue overwrites its
        /// ResponsibilityMaintenanceItem and passes that same object on to the next page.
        /// </summary>
        private readonly WorkOrderForPortfolio _workOrder = new();

        public PreNewWorkOrderViewModel(IWorkOrderService workOrderService, Config.Services.IConfigService configService):base(configService)
        {
            _workOrderService = workOrderService;
        }

        public bool IsMaintenancePickerEnabled
        {
            get => _isMaintenancePickerEnabled;
            set
            {
                if (_isMaintenancePickerEnabled == value)
                {
                    return;
                }

                _isMaintenancePickerEnabled = value;
                OnPropertyChanged();
            }
        }
        
        public bool IsContinueEnabled
        {
            get => _isContinueEnabled;
            set
            {
                if (_isContinueEnabled == value)
                {
                    return;
                }

                _isContinueEnabled = value;
                OnPropertyChanged();
            }
        }
        
        /// <summary>
        /// The getter never returns null, because a missing list becomes an empty one on first
        /// read. The setter compares by reference, so assigning a new list with the same contents
        /// still raises a change.
        /// </summary>
        public List<WorkOrderCategory> Categories
        {
            get
            {
                return _categories ??= new List<WorkOrderCategory>();
            }
            set
            {
                if (Equals(_categories,value))
                {
                    return;
                }

                _categories = value;
                OnPropertyChanged();
            }
        }
        
        public List<WorkOrderMaintenanceItem> MaintenanceItems
        {
            get
            {
                return _maintenanceItems ??= new List<WorkOrderMaintenanceItem>();
            }
            set
            {
                if (Equals(_maintenanceItems,value))
                {
                    return;
                }

                _maintenanceItems = value;
                OnPropertyChanged();
            }
        }
        
        public WorkOrderCategory? SelectedCategory
        {
            get => _selectedCategory;
            set
            {
                if (Equals(_selectedCategory,value))
                {
                    return;
                }

                var previousCategory = _selectedCategory;
                _selectedCategory = value;
                OnPropertyChanged();
                // Items are fetched only for a positive category id that differs from the previous
                // selection's id. For example, moving from id 3 to id 5 requests items for "5",
                // while replacing a category with an unequal object that also has id 3 keeps the
                // current items.
                if (value?.numPortfolioMaintenanceItemCategoryID > 0
                    && previousCategory?.numPortfolioMaintenanceItemCategoryID !=
                    value.numPortfolioMaintenanceItemCategoryID)
                    TaskWrapper.Run(async () =>
                    {
                        var response =
                            await _workOrderService.GetPortfolioMaintenanceItemByAssoc(value
                                .numPortfolioMaintenanceItemCategoryID
                                .ToString());
                        // The list arrives after the setter has returned and replaces
                        // MaintenanceItems as a whole.
                        MaintenanceItems = response.ListPortfolioUsageMaintenanceItem;
                    });
                if(value != null)
                {
                    IsMaintenancePickerEnabled = true;
                    RaisePropertyChanged("IsMaintenancePickerEnabled");
                }
                // Clearing the category also clears the item, which in turn disables Continue
                // through the item setter.
                if(value == null)
                    SelectedMaintenanceItem = null;
            }
        }
        
        public WorkOrderMaintenanceItem? SelectedMaintenanceItem
        {
            get
            {
                // Reading the property while nothing is selected stores and returns an empty item,
                // so the getter never yields null; the setter below compares against that stored
                // instance.
                return _selectedMaintenanceItem ??= new WorkOrderMaintenanceItem();
            }
            set
            {
                if (Equals(_selectedMaintenanceItem,value))
                {
                    return;
                }

                var previousMaintenanceCategory = _selectedMaintenanceItem;
                _selectedMaintenanceItem = value;
                OnPropertyChanged();
                
                // Responsibility is fetched only for a positive item id that differs from the
                // previous one. For example, previous id 12 and new id 15 requests "15", while
                // selecting an item with id 12 again keeps the existing record.
                if (value is { numPortfolioUsageMaintenanceItemID: > 0 }
                    && (previousMaintenanceCategory == null ||
                        previousMaintenanceCategory.numPortfolioUsageMaintenanceItemID !=
                        value.numPortfolioUsageMaintenanceItemID))
                {
                    // Cleared before the request starts, so Continue cannot use the record of the
                    // previously selected item while the new one loads.
                    _responsibilityMaintenanceItem = null;
                    TaskWrapper.Run(async () =>
                    {
                        var item = await _workOrderService.GetResponsibilityOfMaintenanceItemById(value.numPortfolioUsageMaintenanceItemID.ToString());
                        // Only the reply for the item still selected is kept; Continue does nothing
                        // while it is null.
                        if (_selectedMaintenanceItem?.numPortfolioUsageMaintenanceItemID == value.numPortfolioUsageMaintenanceItemID)
                            _responsibilityMaintenanceItem = item.PortfolioUsageMaintenanceItem;
                    });
                }
                
                if(value != null)
                {
                    IsContinueEnabled = true;
                    RaisePropertyChanged("IsContinueEnabled");
                }
                // A non-null item returns here after enabling Continue; only a null item reaches
                // the block below, which disables it.
                if (value != null) return;
                {
                    IsContinueEnabled = false;
                    RaisePropertyChanged("IsContinueEnabled");
                }
            }
        }

        /// <summary>
        /// Each read of this property builds a new Command. Tapping it does nothing until the
        /// responsibility fetch for the current item has completed.
        /// </summary>
        public Command NewWorkOrderContinueCommand => new (async () =>
        {
            if (_responsibilityMaintenanceItem == null) return;
            _workOrder.ResponsibilityMaintenanceItem = _responsibilityMaintenanceItem;
            var parameters = new NavigationParameters
            {
                {"WorkOrderForPortfolio",_workOrder}
            };
            // A ResponsibilityID of -6 or -7 leads to the maintenance-item page and any other
            // value to the general new work order page; both pages receive the same parameters.
            if (_responsibilityMaintenanceItem.ResponsibilityID == -6 || _responsibilityMaintenanceItem.ResponsibilityID == -7) //Maintenance
            {
                await NavigationService.NavigateAsync("NewWorkOrderMaintenanceItemPage", parameters);
            }
            else
            {
                await NavigationService.NavigateAsync("NewWorkOrderPage", parameters);
            }
        });

        public Command NewWorkOrderCancelCommand => new (async () =>
        {
            await Cancel();
        });

        public override void OnNavigatedTo(INavigationParameters parameters)
        {
            try
            {
                base.OnNavigatedTo(parameters);
                // When a later page returns here with GoBackToWorkOrderPage set to true, this page
                // immediately navigates back again, queued on the main thread, so the user lands
                // on the page before this one.
                if(parameters is not null && parameters.TryGetValue("GoBackToWorkOrderPage", out bool goBackToWorkOrderPage) && goBackToWorkOrderPage)
                {
                    MainThread.BeginInvokeOnMainThread(async () => await NavigationService.GoBackAsync());
                }
                else
                {
                    // Categories load only on forward navigation; returning with Back keeps the
                    // lists and selections already on screen.
                    if (parameters.GetNavigationMode() != NavigationMode.Back)
                    {
                        TaskWrapper.Run(async () =>
                        {
                            var response = await _workOrderService.GetPortfolioCategories();
                            Categories = response.ListPortfolioMaintenanceItemCategory;
                        });
                    }
                }
            }
            catch (Exception e)
            {
                ExceptionHandlingSvc.HandleException(e, this.GetExceptionSource("PreNewWorkOrderViewModel",
                    MethodBase.GetCurrentMethod()!.Name));
            }
            
        }

        private async Task<bool> Cancel()
        {
            // The flag is fixed at true, so Cancel always navigates back and returns true.
            var cancelMessage = true;
            
            if (cancelMessage) 
            {
                await NavigationService.GoBackAsync();
            }

            return cancelMessage;
        } 
    }
}
