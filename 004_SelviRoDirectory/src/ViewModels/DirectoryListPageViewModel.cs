/*
 * Drives the directory page, where the user picks a directory and then views its user rows.
 * OnAppearing fills DirectoryList, and SearchTapped needs that list because it looks up the
 * selected name there before fetching users. A successful user fetch numbers the rows and switches
 * the page from search mode to results by flipping IsSearchVisible, IsDirectoryVisible and
 * IsCategoryChosen. The Fody PropertyChanged attribute raises change notifications for these
 * auto-properties, and that is how the flags reach the view. Both loads set IsBusy while they run
 * and clear it in a finally block, so an exception still resets the busy state before it
 * propagates.
 */
using SelviRo.Core.Enums;
using SelviRo.Core.Helpers;
using SelviRo.Core.Localization;
using SelviRo.Core.Services;
using SelviRo.Core.ViewModels;
using SelviRo.Core.Views;
using SelviRo.Directory.Models;
using SelviRo.Directory.Services;
using Prism.Navigation;
using PropertyChanged;
using System;
using System.Collections.Generic;
using System.Linq;
using System.Threading.Tasks;
using Xamarin.CommunityToolkit.ObjectModel;

namespace SelviRo.Directory.ViewModels
{
    [AddINotifyPropertyChangedInterface]
    public class DirectoryListPageViewModel : ViewModelBase
    {
        readonly IDirectoryService _directoryService;
        readonly INavigationService _navigationService;
        readonly IPageDialogService _pageDialogService;

        /// <summary>
        /// The base class also receives the navigation service, and the constructor keeps its own
        /// copy in a field.
        /// </summary>
        public DirectoryListPageViewModel(IDirectoryService directoryService,
            INavigationService navigationService,
            IPageDialogService pageDialogService) : base(navigationService)
        {
            Title = StringResources.MenuItemDirectory;
            _directoryService = directoryService;
            _navigationService = navigationService;
            _pageDialogService = pageDialogService;
            OnSearchTapped = new AsyncCommand(SearchTapped);
            OnShowMoreLessTapped = new AsyncCommand<DirectoryUserListDTO>(ShowMoreLessTapped);
        }

        #region BindableProperty
        /// <summary>
        /// Starts in search mode: the search panel is shown and the results are hidden until a user
        /// list loads.
        /// </summary>
        public bool IsSearchVisible { get; set; } = true;
        public bool IsDirectoryVisible { get; set; } = false;
        public List<DirectoryUserListDTO> DirectoryList { get; set; }
        /// <summary>
        /// Holds a directory name, not an ID; SearchTapped maps it to DirID by matching it against
        /// Name.
        /// </summary>
        public string SelectedDirectoryValue { get; set; }
        public List<DirectoryUserListDTO> DirectoryUserList { get; set; }

        public bool IsCategoryChosen { get; set; } = false;
        public string SearchText { get; set; }

        #endregion

        #region Commands

        public IAsyncCommand OnSearchTapped { get; set; }

        public IAsyncCommand<DirectoryUserListDTO> OnShowMoreLessTapped { get; set; }

        public async Task OnAppearing()
        {
            await GetAllDirectory();
        }

        private async Task SearchTapped()
        {
            if (!string.IsNullOrWhiteSpace(SelectedDirectoryValue))
            {
                // SingleOrDefault throws if two entries share the selected name, and it yields
                // null if none match, in which case a null ID is passed on to the service.
                var directoryData = DirectoryList.SingleOrDefault(item => item.Name == SelectedDirectoryValue);
                await GetAllDirectoryUserList(directoryData?.DirID);
            }
            else
            {
                ToastNotification.Show(StringResources.SelectDirectoryValue, ToastNotificationType.Error);
            }
        }

        /// <summary>
        /// Toggles the tapped row between expanded and collapsed.
        /// </summary>
        private async Task ShowMoreLessTapped(DirectoryUserListDTO item)
        {
            item.ShowMore = (!item.ShowMore);
        }
        #endregion
        #region AllAsyncMethods
        private async Task GetAllDirectory()
        {
            try
            {
                IsBusy = true;
                var result = await _directoryService.GetAllDirectory();
                // The list is applied only when both message lists are absent; any messages leave
                // the current state untouched and show nothing to the user.
                if (result != null && result.ExceptionMessages == null && result.ValidationMessages == null)
                {
                    DirectoryList = result.ListDirectoryListDTO;
                    IsSearchVisible = true;
                    IsCategoryChosen = false;
                }

            }
            finally
            {
                IsBusy = false;
            }
        }

        private async Task GetAllDirectoryUserList(string directoryId)
        {
            try
            {
                IsBusy = true;
                var result = await _directoryService.GetDirectoryUserList(directoryId);

                // A null result also passes this check, because both null-conditional reads give
                // null, and it then leads to DirectoryUserList being set to null.
                if (result?.ExceptionMessages == null && result?.ValidationMessages == null)
                {
                    // Numbers rows in order, so three returned users get ListSequenceId 0, 1 and
                    // 2; the same objects are then assigned below, so they keep these numbers.
                    int sequenceId = 0;

                    (result?.DirectoryUserListDTO ?? new List<DirectoryUserListDTO>()).ForEach((item) =>
                    {
                        item.ListSequenceId = sequenceId;
                        sequenceId += 1;
                    });

                    DirectoryUserList = result?.DirectoryUserListDTO;
                    // Switching these flags together hides the search panel and shows the results.
                    IsCategoryChosen = true;
                    IsDirectoryVisible = true;
                    IsSearchVisible = false;

                }
            }
            finally
            {
                IsBusy = false;
            }
        }
        #endregion
    }
}
