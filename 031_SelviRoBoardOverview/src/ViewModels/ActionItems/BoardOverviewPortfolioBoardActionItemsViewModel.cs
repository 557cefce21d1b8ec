/*
 * Loads portfolio board tasks from the task service into two lists, one for open tasks and one for
 * completed tasks, and exposes each as a category-filtered ObservableCollection for binding. On
 * any navigation other than back, both dates are reset to now and the two lists load on the main
 * thread, open first and then completed, with IsBusy set for the duration. Each load numbers its
 * items in service order, sets their visibility flag, raises a change for the filtered view and
 * rebuilds that list's category choices with "All" at the front. Changing a selected category
 * raises a change on the matching filtered collection, whose getter re-filters the stored list.
 * Tap commands navigate to per-property pages with the task's property id, or to the unread
 * messages page with the whole task.
 */
using System;
using System.Collections.Generic;
using System.Collections.ObjectModel;
using System.Linq;
using System.Threading.Tasks;
using SelviRo.BoardOverview.Models;
using SelviRo.BoardOverview.Services.ActionItems;
using SelviRo.Config.Services;
using SelviRo.Core.Enums;
using SelviRo.Core.Localization;
using SelviRo.Core.Models;
using SelviRo.Core.Utility;
using SelviRo.Core.ViewModels;
using Prism.Mvvm;
using Prism.Navigation;
using Xamarin.Essentials;
using Xamarin.Forms;

namespace SelviRo.BoardOverview.ViewModels.ActionItems
{
    public class BoardOverviewPortfolioBoardActionItemsViewModel : ViewModelBase, IBoardOverviewPortfolioBoardActionItemsViewModel
    {
        /// <summary>
        /// Sentinel placed at index 0 of both category lists; a selected category equal to it, or
        /// null or empty, makes the filters return every stored item.
        /// </summary>
        private const string AllCategory = "All";

        private readonly IPortfolioBoardTaskService _portfolioTaskService;

        #region Constructor

        public BoardOverviewPortfolioBoardActionItemsViewModel(IPortfolioBoardTaskService portfolioBoardService,
            IConfigService configService) : base(configService)
        {
            _portfolioTaskService = portfolioBoardService;
            // Uses the configured title unless the config, its task section or the title is
            // missing or whitespace, in which case the localized default is shown.
            Title = string.IsNullOrWhiteSpace(ConfigService.ConfigDetails?.PortfolioBoardTask?.Title) ? StringResources.DashboardPagePortfolioBoardActionItems : ConfigService.ConfigDetails.PortfolioBoardTask.Title;
        }

        #endregion

        #region Overrides

        public override HelpTextModule HelpTextModuleName => HelpTextModule.BoardOverviewViolationsPortfolioBoardTask;

        public override void OnNavigatedTo(INavigationParameters parameters)
        {
            // Returning by back navigation keeps the loaded lists, dates and selected categories;
            // only a forward arrival resets both dates to today and reloads.
            if (parameters.GetNavigationMode() != NavigationMode.Back)
            {
                FromDate = DateTime.Now;
                ToDate = DateTime.Now;
                InitializeValues();
            }

            base.OnNavigatedTo(parameters);
        }

        private void InitializeValues()
        {
            // The two awaits run one after the other, so the completed load starts only after the
            // open load succeeds; an exception from either goes to the handler and the finally
            // block always clears IsBusy.
            MainThread.BeginInvokeOnMainThread(async () =>
            {
                try
                {
                    IsBusy = true;

                    await InitializeOpenItems();
                    await InitializeCompletedItems();
                }
                catch (Exception ex)
                {
                    ExceptionHandlingSvc.HandleException(ex, GetExceptionSource(nameof(BoardOverviewPortfolioBoardActionItemsViewModel), nameof(InitializeValues)), true);
                }
                finally
                {
                    IsBusy = false;
                }
            });
        }

        private async Task InitializeOpenItems()
        {

            // The open list is emptied before the service call, so a failed call leaves it empty.
            _openActionItems.Clear();
            // The open query always asks for today's date as both start and end, independent of
            // FromDate and ToDate; the task flags are sent as the strings "1" and "0".
            var openTasks = (await _portfolioTaskService.GetPortfolioBoardTasks(
                new PortfolioBoardTaskRequestModel()
                {
                    OpenPendingTask = "1",
                    CompletedTask="0",
                    StartDate = DateTime.Now.Date,
                    EndDate = DateTime.Now.Date
                })).ListPortfolioBoardTaskDetailResponsemodel;
            // Sequence ids restart at zero on each load and follow service order, so three
            // returned tasks get 0, 1 and 2.
            var idx = 0;
            openTasks.ForEach((model) =>
            {
                // The flag is true when the task has no PropertyHOId.
                model.OpenShowVisibility = IsIt.NullOrEmpty(model.PropertyHOId);
                model.ListSequenceId = idx++;
                _openActionItems.Add(model);
            });
            RaisePropertyChanged(nameof(OpenItems)); 

            // Categories are rebuilt from all open items, not the filtered OpenItems, so a
            // selected category such as "Pool" leaves the others selectable.
            GetOpenItemsCategories();
        }
        private async Task InitializeCompletedItems()
        {
          
            // The completed range is the date part of FromDate and ToDate, which are both today
            // after a forward navigation and can be changed before RefreshCompletedItems runs.
            var completedTasks = (await _portfolioTaskService.GetPortfolioBoardTasks(
                new PortfolioBoardTaskRequestModel()
                {
                    OpenPendingTask = "0",
                    CompletedTask = "1",
                    StartDate = FromDate.Date,
                    EndDate = ToDate.Date
                })).ListPortfolioBoardTaskDetailResponsemodel;
            // Cleared only after the service call returns, so a failed refresh leaves the previous
            // completed items in place.
            _completedActionItems.Clear();
            var idx = 0;
            completedTasks.ForEach((model) =>
            {
                model.OpenShowVisibility = IsIt.NullOrEmpty(model.PropertyHOId);
                // Completed items get their own numbering in ClosedListSequenceId, independent of
                // the open list's ListSequenceId.
                model.ClosedListSequenceId = idx++;
                _completedActionItems.Add(model);
            });
            RaisePropertyChanged(nameof(CompletedItems));

            GetCompletedItemsCategories();
        }

        private void GetOpenItemsCategories()
        {
            // Distinct categories are sorted, then "All" is inserted first; tasks with categories
            // Pool, Gate, Pool give All, Gate, Pool.
            List<string> c = (from bt in _openActionItems
                              select bt.TaskCategory).Distinct().OrderBy(c => c).ToList();

            c.Insert(0, AllCategory);

            OpenCategories = c;

            // An existing selection is kept across reloads and only an empty one becomes "All"; if
            // the kept category no longer occurs in the new items, OpenItems yields nothing for
            // it.
            SelectedOpenCategory = string.IsNullOrEmpty(SelectedOpenCategory) ? AllCategory : SelectedOpenCategory;
        }
        private void GetCompletedItemsCategories()
        {
            List<string> c = (from bt in _completedActionItems
                              select bt.TaskCategory).Distinct().OrderBy(c => c).ToList();

            c.Insert(0, AllCategory);

            CompletedCategories = c;

            // Same rule as for open items: a non-empty completed selection survives the reload
            // unchanged.
            SelectedCompletedCategory = string.IsNullOrEmpty(SelectedCompletedCategory) ? AllCategory : SelectedCompletedCategory;

        }

        /// <summary>
        /// Anything other than a task model is ignored; the target page receives the task's
        /// PropertyId under the key "propertyId".
        /// </summary>
        private void OpenHomeownerDataPage(string page, object item)
        {
            var boardItemTask = item as PortfolioBoardTaskDetailResponseModel;
            if (boardItemTask is not null)
            {
                MainThread.BeginInvokeOnMainThread(async () =>
                {
                    await NavigationService.NavigateAsync(page, parameters: new NavigationParameters { { "propertyId", boardItemTask.PropertyId } });
                });
            }
        }

        #endregion

        #region Commands

        /// <summary>
        /// Flips the tapped task's expansion flag and raises changes for both filtered collections,
        /// so the bound lists are rebuilt from the stored items and show the new state.
        /// </summary>
        public Command MoreLessTapped => new Command(item =>
        {
            var boardItemTask = item as PortfolioBoardTaskDetailResponseModel;
            if (boardItemTask is not null)
            {
                boardItemTask.HomeownerInfoExpanded = !boardItemTask.HomeownerInfoExpanded;
                this.RaisePropertyChanged(nameof(CompletedItems)); 
                this.RaisePropertyChanged(nameof(OpenItems));
                this.RaisePropertyChanged(nameof(boardItemTask.HomeownerInfoExpanded));
            }
        });
        /// <summary>
        /// Reloads only the completed list with the current FromDate and ToDate; unlike the initial
        /// load it does not set IsBusy, and errors go to the exception handler.
        /// </summary>
        public Command RefreshCompletedItems => new Command(async () =>
        {
            try
            {
                await InitializeCompletedItems();
            }
            catch (Exception ex)
            {
                ExceptionHandlingSvc.HandleException(ex, GetExceptionSource(nameof(BoardOverviewPortfolioBoardActionItemsViewModel), nameof(RefreshCompletedItems)), true);
            }
        });
        /// <summary>
        /// The four tap commands differ only in the target page name passed to
        /// OpenHomeownerDataPage.
        /// </summary>
        public Command OnViolationsTapped => new Command(item =>
        {
            OpenHomeownerDataPage(nameof(Views.Tasks.BoardOverviewTaskViolationsPage), item);
        });
        public Command OnWorkOrdersTapped => new Command(item =>
        {
            OpenHomeownerDataPage(nameof(Views.Tasks.BoardOverviewTaskWorkOrdersPage), item);
        });
        public Command OnCollectionsTapped => new Command(item =>
        {
            OpenHomeownerDataPage(nameof(Views.AccountReceivable.CollectionActivityPage), item);
        });
        public Command OnLedgerTapped => new Command(item =>
        {
            OpenHomeownerDataPage(nameof(Views.AccountReceivable.AccountReceivableLedgerPage), item);
        });

        /// <summary>
        /// Passes the whole task object under the key "PortfolioboardTaskitems" to the unread
        /// messages page; non-task items are ignored.
        /// </summary>
        public Command OnPortFolioBoardTaskItemsSelected => new Command(item =>
        {
            try
            {
                var portfolioBoardItemTask = item as PortfolioBoardTaskDetailResponseModel;
                if (portfolioBoardItemTask is not null)
                {
                    MainThread.BeginInvokeOnMainThread(async () =>
                    {
                        await NavigationService.NavigateAsync(nameof(Views.ActionItems.BoardOverviewPortfolioBoardActionItemsUnreadMessagesPage), parameters: new NavigationParameters { { "PortfolioboardTaskitems", portfolioBoardItemTask } });
                    });

                }

            }
            catch (Exception ex)
            {
                ExceptionHandlingSvc.HandleException(ex, GetExceptionSource(nameof(BoardOverviewPortfolioBoardActionItemsViewModel), nameof(OnPortFolioBoardTaskItemsSelected)), true);
            }
        });

        #endregion

        #region Properties

        /// <summary>
        /// Holds every completed task from the last load, unfiltered; CompletedItems builds a new
        /// collection from it on each read.
        /// </summary>
        private List<PortfolioBoardTaskDetailResponseModel> _completedActionItems = new();
        public ObservableCollection<PortfolioBoardTaskDetailResponseModel> CompletedItems
        {
            // A task passes when no category is selected, "All" is selected, or its TaskCategory
            // matches the selection exactly.
            get => new ObservableCollection<PortfolioBoardTaskDetailResponseModel>(_completedActionItems.Where(task => IsIt.NullOrEmpty(SelectedCompletedCategory) || SelectedCompletedCategory.Equals(AllCategory) || task.TaskCategory == SelectedCompletedCategory));
            private set
            {
                if (object.Equals(CompletedItems, value))
                {
                    return;
                }
                    
                // The private setter copies the given items into a new backing list rather than
                // keeping the collection passed in.
                _completedActionItems = value.ToList();
                OnPropertyChanged();
            }
        }

        private List<PortfolioBoardTaskDetailResponseModel> _openActionItems = new();
        public ObservableCollection<PortfolioBoardTaskDetailResponseModel> OpenItems
        {
            // Same filter as CompletedItems, driven by SelectedOpenCategory over the stored open
            // tasks.
            get => new ObservableCollection<PortfolioBoardTaskDetailResponseModel>(_openActionItems.Where(task => IsIt.NullOrEmpty(SelectedOpenCategory) || SelectedOpenCategory.Equals(AllCategory) || task.TaskCategory == SelectedOpenCategory));
            private set
            {
                if (object.Equals(OpenItems, value))
                {
                    return;
                }
                    
                _openActionItems = value.ToList();
                OnPropertyChanged();
            }
        }

        /// <summary>
        /// Replaced as a whole list by GetCompletedItemsCategories after each load of completed
        /// items.
        /// </summary>
        private List<string> _completedCategories;
        public List<string> CompletedCategories
        {
            get => _completedCategories;
            private set
            {
                if (object.Equals(_completedCategories, value))
                {
                    return;
                }
                    
                _completedCategories = value;
                OnPropertyChanged();
            }
        }
        private List<string> _openCategories;
        public List<string> OpenCategories
        {
            get => _openCategories;
            private set
            {
                if (object.Equals(_openCategories, value))
                {
                    return;
                }

                _openCategories = value;
                OnPropertyChanged();
            }
        }

        private string _selectedCompletedActionItemCategory;
        public string SelectedCompletedCategory
        {
            get => _selectedCompletedActionItemCategory;
            set
            {
                // Compared ordinally, so categories differing only in case count as different; a
                // change first raises CompletedItems so the bound list re-filters.
                if (string.Equals(_selectedCompletedActionItemCategory, value, StringComparison.Ordinal))
                {
                    return;
                }
                    
                _selectedCompletedActionItemCategory = value;
                OnPropertyChanged(nameof(CompletedItems));
                OnPropertyChanged(nameof(SelectedCompletedCategory));
            }
        }

        private string _selectedOpenActionItemCategory;

        public string SelectedOpenCategory
        {
            get => _selectedOpenActionItemCategory;
            set
            {
                // A change raises OpenItems before the selection itself, so the open list
                // re-filters with the new category.
                if (string.Equals(_selectedOpenActionItemCategory, value, StringComparison.Ordinal))
                {
                    return;
                }
                    
                _selectedOpenActionItemCategory = value;
                OnPropertyChanged(nameof(OpenItems));
                OnPropertyChanged(nameof(SelectedOpenCategory));
            }
        }

        /// <summary>
        /// Start of the completed-items date range; only its date part reaches the service.
        /// </summary>
        private DateTime _fromDate; 
        public DateTime FromDate
        {
            get => _fromDate;
            set
            {
                if (DateTime.Equals(_fromDate, value))
                {
                    return;
                }

                _fromDate = value;
                OnPropertyChanged(nameof(FromDate));
            }
        }  
        /// <summary>
        /// End of the completed-items date range; like FromDate it is set to now on each forward
        /// navigation.
        /// </summary>
        private DateTime _toDate; 
        public DateTime ToDate
        {
            get => _toDate;
            set
            {
                if (DateTime.Equals(_toDate, value))
                {
                    return;
                }

                _toDate = value;
                OnPropertyChanged(nameof(ToDate));
            }
        }

        #endregion
    }
}
