/*
 * Drives a screen that lists board violations by category, filters them by text, expands single
 * rows and opens a row's details page. On the first navigation it builds the category picker from
 * a fixed list with a "0" entry in front and selects that entry; each selection change asks
 * IBoardViolationService for that category's list. Loaded items are numbered through
 * ListSequenceId, which row toggling uses to find its row. Search keeps a snapshot of the
 * unfiltered list so repeated queries filter the full data, and every reload drops that snapshot.
 * A version counter lets only the newest category load update the screen.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using SelviRo.BoardOverview.Models;
using SelviRo.BoardOverview.Services.Violations;
using SelviRo.Config.Services;
using SelviRo.Core.Enums;
using SelviRo.Core.Localization;
using SelviRo.Core.Models;
using SelviRo.Core.Services;
using SelviRo.Core.Utility;
using SelviRo.Core.ViewModels;
using Prism.Navigation;
using Prism.Services;
using Xamarin.Essentials;
using Xamarin.Forms;
using Application = Xamarin.Forms.Application;

namespace SelviRo.BoardOverview.ViewModels.Violations
{

    public class BoardViolationsViewModel : ViewModelBase
    {
        readonly IBoardViolationService _boardViolationService;
        /// <summary>
        /// Guards the one-time picker setup in OnNavigatedTo, so navigating back keeps the current
        /// selection and list.
        /// </summary>
        bool _initialized;
        /// <summary>
        /// Bumped by each category load; a load whose number is no longer the latest when its await
        /// returns throws its result away.
        /// </summary>
        int _violationLoadVersion;

        private BoardViolationTypesModel _selectedBoardViolationType;
        private string NoboardViolationData = "No Data Found.";
        private bool NoEventFound;

        List<BoardViolationTypesModel> _boardViolationTypeData1;
        /// <summary>
        /// The picker's items: the three fixed types with the "0" entry placed first.
        /// </summary>
        private List<BoardViolationTypesModel> _boardViolationTypeDataDump;
        private List<BoardViolationListModel> _boardViolationsData;

        private BoardViolationItemsModel _violationitemdata;
        private List<BoardViolationItemsModel> _violationitemdataList;

        private List<BoardViolationItemsModel> _finalViolationitemdataList;
        private List<BoardViolationItemsModel> _violationitemdataListSource;
        /// <summary>
        /// Unfiltered list captured by the first search and reset to null whenever a fresh list is
        /// loaded.
        /// </summary>
        private List<BoardViolationListModel> _originalListForSearch;

        string _searchTextValue;
        private string _showButtonText;
        private bool _shouldShowMore;
        private bool _shouldShowLess = true;
        private ImageSource _showButtonImageSource;

        public BoardViolationsViewModel(IBoardViolationService boardViolationService, IConfigService configService)
            : base(configService)
        {
            _boardViolationService = boardViolationService;

            // The null-conditional chain covers missing config sections; a null or blank
            // configured title falls back to the localized menu text.
            Title = string.IsNullOrWhiteSpace(ConfigService.ConfigDetails?.BoardViolation?.Title) ?
                StringResources.MenuItemViolationsReview : ConfigService.ConfigDetails.BoardViolation.Title;
            // Fills BoardViolationTypeData early so the list exists before OnNavigatedTo prepends
            // to it.
            GetBoardViolationTypes();
        }

        public override void OnNavigatedTo(INavigationParameters parameters)
        {
            try
            {
                if (!_initialized)
                {

                    GetBoardViolationTypes();
                    // This "0" entry is built here rather than in GetBoardViolationTypes, so
                    // BoardViolationTypeData keeps only types 1 to 3.
                    var xmTypeItemData = new BoardViolationTypesModel()
                    {
                        ViolationTypeId = "0",
                        ViolationTypeText = "Violations w/o Fines",
                        
                    };
                    var typeDataDump = new List<BoardViolationTypesModel> { xmTypeItemData };
                    typeDataDump.AddRange(BoardViolationTypeData);
                    BoardViolationTypeDataDump = typeDataDump;
                    // Goes through the BoardTypeItemSelected setter, so this assignment also
                    // starts the load for type 0.
                    BoardTypeItemSelected = BoardViolationTypeDataDump[0];
                    // Set only after setup succeeds; if anything above throws, the next navigation
                    // tries the setup again.
                    _initialized = true;
                }
                base.OnNavigatedTo(parameters);
            }
            catch (Exception e)
            {
                ExceptionHandlingSvc.HandleException(e, $"{nameof(BoardViolationsViewModel)}.{nameof(OnNavigatedTo)}");
            }
        }

        #region Declarations


        /// <summary>
        /// Raw storage for the selection: setting it raises change for both names but loads
        /// nothing, unlike BoardTypeItemSelected.
        /// </summary>
        private BoardViolationTypesModel _boardViolationTypeData
        {
            get => _selectedBoardViolationType;
            set
            {
                if (Equals(_selectedBoardViolationType, value))
                    return;
                _selectedBoardViolationType = value;
                OnPropertyChanged(nameof(BoardTypeItemSelected));
                OnPropertyChanged();
            }
        }

        public string NoBoardViolationData
        {
            get => NoboardViolationData;
            set
            {
                if (string.Equals(NoboardViolationData, value))
                    return;
                NoboardViolationData = value;
                OnPropertyChanged();
            }
        }

        public bool NoEventsFound
        {
            get => NoEventFound;
            set
            {
                if (NoEventFound == value)
                    return;
                NoEventFound = value;
                OnPropertyChanged();
            }
        }

        public List<BoardViolationTypesModel> BoardViolationTypeData
        {
            get => _boardViolationTypeData1;
            set
            {
                if (Equals(_boardViolationTypeData1, value))
                    return;
                _boardViolationTypeData1 = value;
                OnPropertyChanged();
            }
        }

        public List<BoardViolationTypesModel> BoardViolationTypeDataDump
        {
            get => _boardViolationTypeDataDump;
            set
            {
                if (Equals(_boardViolationTypeDataDump, value))
                    return;
                _boardViolationTypeDataDump = value;
                OnPropertyChanged();
            }
        }

        public List<BoardViolationListModel> BoardViolationsData
        {
            get => _boardViolationsData;
            set
            {
                if (Equals(_boardViolationsData, value))
                    return;
                _boardViolationsData = value;
                // The command properties build a new Command on every read, so raising their
                // change makes bindings fetch commands that see the new list.
                OnPropertyChanged(nameof(OnSearchTapped));
                OnPropertyChanged(nameof(OnShowMoreLessTapped));
                OnPropertyChanged();
            }
        }

        public BoardViolationItemsModel Violationitemdata
        {
            get => _violationitemdata;
            set
            {
                if (Equals(_violationitemdata, value))
                    return;
                _violationitemdata = value;
                OnPropertyChanged();
            }
        }

        public List<BoardViolationItemsModel> ViolationitemdataList
        {
            get => _violationitemdataList;
            set
            {
                if (Equals(_violationitemdataList, value))
                    return;
                _violationitemdataList = value;
                OnPropertyChanged();
            }
        }

        public List<BoardViolationItemsModel> FinalViolationitemdataList
        {
            get => _finalViolationitemdataList;
            set
            {
                if (Equals(_finalViolationitemdataList, value))
                    return;
                _finalViolationitemdataList = value;
                OnPropertyChanged();
            }
        }
        public List<BoardViolationItemsModel> ViolationitemdataListSource
        {
            get => _violationitemdataListSource;
            set
            {
                if (Equals(_violationitemdataListSource, value))
                    return;
                _violationitemdataListSource = value;
                OnPropertyChanged();
            }
        }
        /// <summary>
        /// Writing it also raises change for OnSearchTapped, so the search button re-reads its
        /// command.
        /// </summary>
        public List<BoardViolationListModel> _originalBoradViolationsListForSearch
        {
            get => _originalListForSearch;
            set
            {
                if (Equals(_originalListForSearch, value))
                    return;
                _originalListForSearch = value;
                OnPropertyChanged(nameof(OnSearchTapped));
                OnPropertyChanged();
            }
        }

        /// <summary>
        /// Raises SearchText change as well, since SearchText reads this value.
        /// </summary>
        private string _searchText
        {
            get => _searchTextValue;
            set
            {
                if (Equals(_searchTextValue, value)) return;
                _searchTextValue = value;
                OnPropertyChanged(nameof(SearchText));
                OnPropertyChanged(nameof(OnSearchTapped));
                OnPropertyChanged();
            }
        }

        public string ShowButtonText
        {
            get => _showButtonText;
            set
            {
                if (string.Equals(_showButtonText, value))
                    return;
                _showButtonText = value;
                OnPropertyChanged();
            }
        }

        public bool ShouldShowMore
        {
            get => _shouldShowMore;
            set
            {
                if (_shouldShowMore == value)
                    return;
                _shouldShowMore = value;
                OnPropertyChanged();
            }
        }

        public bool ShouldShowLess
        {
            get => _shouldShowLess;
            set
            {
                if (_shouldShowLess == value)
                    return;
                _shouldShowLess = value;
                OnPropertyChanged();
            }
        }

        public ImageSource ShowButtonImageSource
        {
            get => _showButtonImageSource;
            set
            {
                if (Equals(_showButtonImageSource, value))
                    return;
                _showButtonImageSource = value;
                OnPropertyChanged();
            }
        }
        public override HelpTextModule HelpTextModuleName => HelpTextModule.boardViolations;

        #endregion


        #region Public Properties


        public BoardViolationTypesModel BoardTypeItemSelected
        {
            get => _boardViolationTypeData;
            set
            {
                // Reselecting the same item does nothing, so no duplicate load starts.
                if (Equals(BoardTypeItemSelected, value))
                    return;
                _boardViolationTypeData = value;
                if (_boardViolationTypeData != null)
                {
                    // The id string becomes the service option, e.g. "All Open Violations" gives
                    // 3. A null selection skips the load and leaves the current list showing.
                    GetAllBoardViolation(Convert.ToInt32(_boardViolationTypeData.ViolationTypeId));
                }
                OnPropertyChanged(nameof(BoardTypeItemSelected));

            }
        }

        public string SearchText
        {
            get => _searchText;
            set
            {
                if (string.Equals(SearchText, value)) return;
                try
                {
                    _searchText = value;
                    // Clearing the box reloads the current category from the service. Non-empty
                    // text filters nothing until OnSearchTapped runs.
                    if (string.IsNullOrEmpty(_searchText))
                    {
                        GetBoardViolationsList();
                    }
                }
                catch (Exception ex)
                {
                    ExceptionHandlingSvc.HandleException(ex, GetExceptionSource(nameof(BoardViolationsViewModel), nameof(SearchText)));
                }

                OnPropertyChanged(nameof(OnSearchTapped));
                OnPropertyChanged();
            }
        }

        #endregion

        #region Commands

        /// <summary>
        /// Filters on demand. The first search with text stores the current list, so each later
        /// query filters the full data rather than the last result.
        /// </summary>
        public Command OnSearchTapped => new Command(() =>
        {
            try
            {
                if (!string.IsNullOrEmpty(SearchText))
                {
                    if (_originalBoradViolationsListForSearch == null)
                    {
                        _originalBoradViolationsListForSearch = BoardViolationsData;
                    }
                    // Both sides are lower-cased, so the match ignores case. For example, "oak"
                    // matches a PropertyName of "Oak Ridge" or an address containing "OAK ST".
                    var query = SearchText.ToLower();
                    // A new list instance is assigned so the reference check in the setter passes
                    // and the view is told to refresh.
                    BoardViolationsData = new List<BoardViolationListModel>(_originalBoradViolationsListForSearch.Where(i =>
                        i.AccountNo.ToLower().Contains(query) ||
                        i.PropertyName.ToLower().Contains(query) ||
                        i.PropertyFullAddress.ToLower().Contains(query)));
                    NoEventsFound = !(BoardViolationsData.Any());
                }
                else
                {
                    // An empty query drops the snapshot, so the next search captures whatever list
                    // is then showing.
                    _originalBoradViolationsListForSearch = null;
                };
            }
            catch (Exception e)
            {
                ExceptionHandlingSvc.HandleException(e, GetExceptionSource(nameof(BoardViolationsViewModel), nameof(OnSearchTapped)));

            }

        });

        /// <summary>
        /// Flips ShowMore on the tapped row, then rebinds the whole list. If no row has the tapped
        /// ListSequenceId, Find returns null, the toggle throws and the catch reports it.
        /// </summary>
        public Command OnShowMoreLessTapped => new Command(item =>
        {
            try
            {
                if (item is BoardViolationListModel boardViolationListItem)
                {
                    // The copy holds the same item objects, so the toggle also changes the item
                    // inside the search snapshot. Only the new list reference makes the setter
                    // raise change.
                    var viewListItems = new List<BoardViolationListModel>(BoardViolationsData);

                    var boardSelectLine = viewListItems.Find(d =>
                        d.ListSequenceId == boardViolationListItem.ListSequenceId);

                    boardSelectLine.ShowMore = !boardSelectLine.ShowMore;

                    BoardViolationsData = viewListItems;
                    
                }

                NoEventsFound = !BoardViolationsData.Any();
            }
            catch (Exception e)
            {
                ExceptionHandlingSvc.HandleException(e, GetExceptionSource(nameof(BoardViolationsViewModel), nameof(OnShowMoreLessTapped)));
            }
        });

        public Command OnSelectedBoardViolationDetails => new Command(item =>
        {
            try
            {
                if (item is BoardViolationListModel boardViolationListModel)
                {
                    // Navigation is queued to the UI thread, so the command returns before the
                    // details page opens; the tapped model travels under the key
                    // "BoardViolationItem".
                    Xamarin.Essentials.MainThread.BeginInvokeOnMainThread(async () =>
                    {

                        await NavigationService.NavigateAsync("BoardOverviewViolationDetailsPage", new NavigationParameters
                    {
                        { "BoardViolationItem",boardViolationListModel}
                    });
                    });
                }
            }
            catch (Exception e)
            {
                ExceptionHandlingSvc.HandleException(e, $"{nameof(BoardViolationsViewModel)}.{nameof(OnSelectedBoardViolationDetails)}");
            }
        });

        #endregion

        #region Methods

        /// <summary>
        /// Fixed category list with ids 1 to 3; OnNavigatedTo adds the "0" entry in front.
        /// </summary>
        private void GetBoardViolationTypes()
        {
            try
            {
                BoardViolationTypeData = new List<BoardViolationTypesModel>
                {
                    new BoardViolationTypesModel { ViolationTypeId = "1", ViolationTypeText = "Violations Pending Fine Approval" },
                    new BoardViolationTypesModel {ViolationTypeId = "2", ViolationTypeText = "Violations w/Active Fines"},
                    new BoardViolationTypesModel { ViolationTypeId = "3", ViolationTypeText = "All Open Violations" }
                };
            }
            catch (Exception e)
            {
                ExceptionHandlingSvc.HandleException(e, $"ViolationViewModel.{nameof(GetBoardViolationTypes)}");
            }
        }
        /// <summary>
        /// Loads one category when the picker selection changes. Runs as async void, so callers
        /// cannot await it and overlapping loads are settled by the version check.
        /// </summary>
        private async void GetAllBoardViolation(int violationoption)
        {
            try
            {
                // The number is taken before the await; if another selection starts a load
                // meanwhile, the counter moves on and this result is dropped.
                var loadVersion = ++_violationLoadVersion;
                var violationsLists = await _boardViolationService.GetBoardViolationList(violationoption);
                // A newer category selection has started its own load; drop this result.
                if (loadVersion != _violationLoadVersion)
                    return;
                if (violationsLists != null)
                {
                    var list = new List<BoardViolationListModel>();
                    // Items are numbered 1-based in service order; three items get ids 1, 2 and 3.
                    // The service objects are changed in place.
                    for (int i = 0; i <= violationsLists.Count - 1; i++)
                    {
                        var li = violationsLists[i];
                        li.ListSequenceId = i + 1;
                        list.Add(li);
                    }
                    // Drops the old snapshot so a later search filters this fresh list, not the
                    // previous category's.
                    _originalBoradViolationsListForSearch = null;

                    BoardViolationsData = list;
                }
                // A null service result keeps the previous list but still updates the no-data flag
                // from it.
                NoEventsFound = !BoardViolationsData.Any();
            }
            catch (Exception e)
            {
                ExceptionHandlingSvc.HandleException(e, $"{nameof(BoardViolationsViewModel)}.{nameof(GetAllBoardViolation)}");
            }
        }

        /// <summary>
        /// Reloads the current category after the search text is cleared; with nothing selected it
        /// asks for type "0", the same id as the prepended entry.
        /// </summary>
        private async void GetBoardViolationsList()
        {
            try
            {
                // Empties the bound list object in place. The reference stays the same, so this
                // raises no property change by itself.
                BoardViolationsData.Clear();
                var type = "0";
                if (_boardViolationTypeData != null)
                {
                    type = _boardViolationTypeData.ViolationTypeId;
                }

                // int.Parse throws on an id that is not a number, and the catch reports it.
                var boardViolationsList = await _boardViolationService.GetBoardViolationList(int.Parse(type));
                // Only when IsIt.NullOrEmpty returns false is the result numbered and swapped in;
                // otherwise the cleared list stays bound.
                if (!IsIt.NullOrEmpty(boardViolationsList))
                {
                    var list = new List<BoardViolationListModel>();
                    for (int i = 0; i <= boardViolationsList.Count - 1; i++)
                    {
                        var li = boardViolationsList[i];
                        li.ListSequenceId = i + 1;
                        list.Add(li);
                    }
                    _originalBoradViolationsListForSearch = null;

                    BoardViolationsData = list;
                }
                // Computed after the await, so it reflects either the swapped-in list or the
                // cleared one.
                NoEventsFound = !BoardViolationsData.Any();
            }
            catch (Exception e)
            {
                ExceptionHandlingSvc.HandleException(e, GetExceptionSource(nameof(BoardViolationsViewModel), nameof(GetBoardViolationsList)));
            }
        }
        #endregion

    }
}
