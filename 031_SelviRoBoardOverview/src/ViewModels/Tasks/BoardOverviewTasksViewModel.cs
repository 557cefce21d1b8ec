/*
 * Shows board tasks grouped by category and routes taps on a task to other pages. On forward
 * navigation GetBoardTasks loads all tasks into _allBoardTasks, builds the sorted distinct
 * Categories list and settles a category. FilterTasks then fills BoardTasks with the tasks of that
 * category. Commands receive the tapped BoardTask. One opens the messages page with the whole
 * task, four open homeowner pages with only its PropertyId, and one toggles the task's homeowner
 * info panel.
 */
using SelviRo.BoardOverview.Models;
using SelviRo.BoardOverview.Services.Tasks;
using SelviRo.Config.Services;
using SelviRo.Core.Enums;
using SelviRo.Core.Localization;
using SelviRo.Core.ViewModels;
using Prism.Navigation;
using System;
using System.Collections.Generic;
using System.Linq;
using Xamarin.Essentials;
using Xamarin.Forms;

namespace SelviRo.BoardOverview.ViewModels.Tasks
{
    public class BoardOverviewTasksViewModel : ViewModelBase
    {
        private readonly IBoardTasksService _boardTasksService;
        /// <summary>
        /// Full unfiltered result from the service; BoardTasks holds the subset of it for the
        /// selected category.
        /// </summary>
        private List<BoardTask> _allBoardTasks;
        private string _selectedCategory;

        public BoardOverviewTasksViewModel(IBoardTasksService boardTasksService, IConfigService configService) : base(configService)
        {
            _boardTasksService = boardTasksService;
            // Uses the configured board task title when it is not blank, otherwise the localized
            // menu text. The null-conditional chain also covers a missing ConfigDetails or
            // BoardTask section.
            Title = string.IsNullOrWhiteSpace(this.ConfigService.ConfigDetails?.BoardTask?.Title) ? StringResources.MenuItemBoardTasks : ConfigService.ConfigDetails.BoardTask.Title;
        }

        List<BoardTask> boardTasks;
        public List<BoardTask> BoardTasks
        {
            get { return boardTasks; }
            set
            {
                if (Equals(boardTasks, value))
                    return;

                boardTasks = value;
                OnPropertyChanged(nameof(OnHomeownerInfoTapped));
                OnPropertyChanged(nameof(BoardTasks));
            }
        }

        List<string> categories;
        public List<string> Categories
        {
            get { return categories; }
            set
            {
                if (Equals(categories, value))
                    return;

                categories = value;
                OnPropertyChanged(nameof(Categories));
            }
        }

        public string SelectedCategory
        {
            get
            {
                return _selectedCategory;
            }
            set
            {
                // Because of this ordinal check, setting the same text again does not re-filter,
                // which is why GetBoardTasks calls FilterTasks itself in that case.
                if (string.Equals(_selectedCategory, value, StringComparison.Ordinal))
                    return;

                _selectedCategory = value;
                OnPropertyChanged(nameof(SelectedCategory));

                FilterTasks(_selectedCategory);
            }
        }

        public override HelpTextModule HelpTextModuleName { get { return HelpTextModule.BoardOverviewTasks; } }

        /// <summary>
        /// Each read of this property builds a new Command. Navigation is posted to the main thread
        /// and passes the whole task under "boardTask".
        /// </summary>
        public Command OnBoardTaskSelected => new Command(item =>
        {
            try
            {
                if (item is BoardTask boardTask)
                {
                    MainThread.BeginInvokeOnMainThread(async () =>
                    {
                        await NavigationService.NavigateAsync("BoardOverviewTaskMessagesPage", new NavigationParameters
                        {
                            { "boardTask", boardTask }
                        });
                    });
                }
            }
            catch (Exception ex)
            {
                ExceptionHandlingSvc.HandleException(ex, GetExceptionSource(nameof(BoardOverviewTasksViewModel), nameof(OnBoardTaskSelected)));
            }
        });

        public Command OnHomeownerInfoTapped => new Command(item =>
        {
            try
            {
                if (item is BoardTask boardTask)
                {
                    // Flips the flag on the matching task, then assigns a new list. The reference
                    // check in the BoardTasks setter then sees a change and raises notifications;
                    // assigning the same list would be ignored.
                    var copy = new List<BoardTask>(BoardTasks);
                    var selectedTask = copy.Find(bt => bt.BoardTaskId == boardTask.BoardTaskId);
                    selectedTask.HomeownerInfoExpanded = !selectedTask.HomeownerInfoExpanded;

                    BoardTasks = copy;
                }
            }
            catch (Exception ex)
            {
                ExceptionHandlingSvc.HandleException(ex, GetExceptionSource(nameof(BoardOverviewTasksViewModel), nameof(OnHomeownerInfoTapped)));
            }
        });

        public Command OnViolationsTapped => new Command(item => OpenHomeownerDataPage("BoardOverviewTaskViolationsPage", item));

        public Command OnWorkOrdersTapped => new Command(item => OpenHomeownerDataPage("BoardOverviewTaskWorkOrdersPage", item));

        public Command OnCollectionsTapped => new Command(item => OpenHomeownerDataPage("CollectionActivityPage", item));

        public Command OnLedgerTapped => new Command(item => OpenHomeownerDataPage("AccountReceivableLedgerPage", item));


        public override void OnNavigatedTo(INavigationParameters parameters)
        {
            base.OnNavigatedTo(parameters);

            // Back navigation keeps the current tasks and selection without reloading.
            if (parameters.GetNavigationMode() != NavigationMode.Back)
            {
                GetBoardTasks();
            }
        }

        private async void GetBoardTasks()
        {
            try
            {
                IsBusy = true;
                _allBoardTasks = await _boardTasksService.GetBoardTasks();

                // A null or empty result leaves Categories, SelectedCategory and BoardTasks as
                // they were.
                if (_allBoardTasks != null && _allBoardTasks.Any())
                {
                    string selectedCategory = string.Empty;

                    if (SelectedCategory != null)
                    {
                        selectedCategory = SelectedCategory;
                    }

                    // Example: categories Violations, Architectural, Violations give Categories =
                    // [Architectural, Violations].
                    Categories = _allBoardTasks.Select(bt => bt.Category).Distinct().OrderBy(c => c).ToList();

                    // With nothing selected yet, the local selectedCategory is still empty, so
                    // Categories[0] (Architectural in the example) is picked and the setter
                    // filters. With a category already set, the list is filtered directly and
                    // comes out empty if that category is no longer present.
                    if (SelectedCategory == null)
                        SelectedCategory = (!string.IsNullOrEmpty(selectedCategory) && Categories.Contains(selectedCategory)) ? selectedCategory : Categories[0];
                    else
                        FilterTasks(SelectedCategory);
                }
            }
            catch (Exception ex)
            {
                ExceptionHandlingSvc.HandleException(ex, GetExceptionSource(nameof(BoardOverviewTasksViewModel), nameof(OnBoardTaskSelected)));
            }
            finally
            {
                // Runs after success, an empty result or a handled exception, so the busy
                // indicator is cleared on every path.
                IsBusy = false;
            }
        }

        /// <summary>
        /// Exact, case-sensitive match on Category, the same comparison Distinct used to build
        /// Categories.
        /// </summary>
        private void FilterTasks(string category) => BoardTasks = _allBoardTasks.Where(bt => bt.Category == category).ToList();

        /// <summary>
        /// Shared by the violations, work orders, collections and ledger commands. Only the task's
        /// PropertyId is passed, and an item that is not a BoardTask does nothing.
        /// </summary>
        private void OpenHomeownerDataPage(string page, object item)
        {
            if (item is BoardTask boardTask)
            {
                MainThread.BeginInvokeOnMainThread(async () =>
                {
                    await NavigationService.NavigateAsync(page, new NavigationParameters
                        {
                            { "propertyId", boardTask.PropertyId }
                        });
                });
            }
        }
    }
}
