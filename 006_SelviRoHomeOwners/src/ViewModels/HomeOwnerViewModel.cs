/*
 * Presents a searchable, sortable list of home owners that the base list view model loads through
 * GetData from the home-owner service. FilterItem decides which records pass the search text, and
 * Sort orders them by a key from GetSortExpression. SelectedIndex and SortDirection together
 * choose that key and its order. Changing SelectedIndex, or toggling the direction through the
 * command, calls Filter so that the list is rebuilt.
 */
using SelviRo.Config.Models;
using SelviRo.Config.Services;
using SelviRo.Core.Enums;
using SelviRo.Core.Utility;
using SelviRo.Core.ViewModels;
using SelviRo.HomeOwners.Models;
using SelviRo.HomeOwners.Services;
using SelviRo.HomeOwners.Views;
using System.Collections.Generic;
using System.Collections.ObjectModel;
using System.ComponentModel;
using System.Linq;
using System.Threading.Tasks;
using System.Windows.Input;
using Xamarin.Forms;

namespace SelviRo.HomeOwners.ViewModels
{
    public class HomeOwnerViewModel : SingleListViewModelBase<HomeOwnerModel>, IHomeOwnerViewModel
    {
        private readonly IHomeOwnerService _service;
        private SortDirection _sortDirection;
        private int _selectedIndex;

        public HomeOwnerViewModel(IHomeOwnerService service, IConfigService configService) : base(configService)
        {
            _service = service;
            // Falls back to "Home Owners" when the config details are null or when the configured
            // title is blank.
            Title = string.IsNullOrWhiteSpace(ConfigService.ConfigDetails?.HomeOwnerList.Title) ? "Home Owners" : ConfigService.ConfigDetails!.HomeOwnerList.Title;
        }

        /// <summary>
        /// A new Command is built on each get. The toggled model is found by Id in a copy of Items,
        /// and Items is then replaced with a new collection holding the same instances.
        /// </summary>
        public ICommand ShowInfoCommand => new Command(item =>
        {
            if (item is HomeOwnerModel modelFromPage)
            {
                var list = new List<HomeOwnerModel>(Items);
                var viewModel = list.FirstOrDefault(model => model.Id == modelFromPage.Id);
                if (viewModel != null)
                {
                    viewModel.ShowInfo = !viewModel.ShowInfo;
                    Items = new ObservableCollection<HomeOwnerModel>(list);
                }
            }
        });

        public override HelpTextModule HelpTextModuleName => HelpTextModule.HoaMemberInformation;

        protected override async Task<List<HomeOwnerModel>> GetData()
        {
            return  await _service.ReadAll();
        }

        protected override bool FilterItem(HomeOwnerModel? model)
        {
            // A null model always passes, and so does every model when the search is blank.
            // Otherwise the Name must contain the search text, ignoring case: "ann" matches
            // "Joanne", and a model with an empty Name is dropped.
            return model == null || string.IsNullOrWhiteSpace(SearchText) || (!IsIt.NullOrEmpty(model.Name) && model.Name.Contains(SearchText, System.StringComparison.OrdinalIgnoreCase));
        }

        protected override ObservableCollection<HomeOwnerModel> Sort(IEnumerable<HomeOwnerModel> items)
        {
            // Blank fields map to "", so in ascending order those records come first.
            return new ObservableCollection<HomeOwnerModel>(SortDirection == SortDirection.Ascending ? items.OrderBy(GetSortExpression) : items.OrderByDescending(GetSortExpression));
        }

        /// <summary>
        /// SelectedIndex is a position, not a SortFields Id. Position 1 sorts by street address,
        /// position 2 by additional owner, and 0 or any other value sorts by last name, which
        /// matches the order of SortFields.
        /// </summary>
        private string GetSortExpression(HomeOwnerModel model)
        {
            if (SelectedIndex == 1)
            {
                if (model.Address != null && !string.IsNullOrWhiteSpace(model.Address.StreetNumberAndAddress))
                {
                    return model.Address.StreetNumberAndAddress.Trim();
                }
                return "";
            }
            else if (SelectedIndex == 2)
            {
                if (!string.IsNullOrWhiteSpace(model.AdditionalOwner))
                {
                    return model.AdditionalOwner.Trim();
                }
                return "";
            }
            else
            {
                if (!string.IsNullOrWhiteSpace(model.LastName))
                {
                    return model.LastName.Trim();
                }
                return "";
            }
        }

        public override Command ItemSelectedCommand { get; }

        protected override void OnPropertyChanged(PropertyChangedEventArgs args)
        {
            if (args.PropertyName == nameof(SelectedIndex))
            {
                // Filter runs before the base raises the event, so listeners see the list already
                // rebuilt.
                Filter();
            }
            base.OnPropertyChanged(args);
        }

        public SortDirection SortDirection
        {
            get => _sortDirection;
            set
            {
                if (_sortDirection == value) return;
                    
                _sortDirection = value;
                // The command getter makes a new instance each time, so it is announced as changed
                // too. Setting SortDirection directly does not call Filter; only the toggle
                // command does.
                OnPropertyChanged(nameof(ToggleSortDirectionCommand));
                OnPropertyChanged();
            }
        }

        public ICommand ToggleSortDirectionCommand => new Command(() =>
        {
            SortDirection = SortDirection == SortDirection.Ascending ? SortDirection.Descending : SortDirection.Ascending;
            Filter();
        });
            
        /// <summary>
        /// A new list is built on each read, and its order must stay aligned with the SelectedIndex
        /// positions checked in GetSortExpression.
        /// </summary>
        public List<HomeOwnerSortBy> SortFields => new List<HomeOwnerSortBy>()
        {
            new HomeOwnerSortBy()
            {
                Id = 1,
                Name = "Sort by: Last Name"
            },
            new HomeOwnerSortBy()
            {
                Id = 2,
                Name = "Sort by: Street Address"
            },
            new HomeOwnerSortBy()
            {
                Id = 3,
                Name = "Sort by: Additional Owners"
            }
        };

        public int SelectedIndex
        {
            get => _selectedIndex;
            set
            {
                // Setting the same index again returns early, so Filter is not called a second
                // time.
                if (_selectedIndex == value)
                    return;

                _selectedIndex = value;
                OnPropertyChanged();
            }
        }
    }
}
