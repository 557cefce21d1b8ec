/*
 * Loads the board's ACC review requests through IBoardACCService into two lists, open and
 * completed, and opens a request's details. On arrival, the open list is fetched with today as
 * both dates and OpenSearchOption, and then the completed list is fetched for the
 * CompletedFromDate to CompletedToDate range. The completed tab's refresh command fetches only the
 * completed list again, using the dates currently chosen. IsBusy is set around each load, and
 * failures go to the shared exception handler.
 */
using System;
using System.Collections.Generic;
using System.Threading.Tasks;
using SelviRo.BoardOverview.Models.BoardAccReview;
using SelviRo.BoardOverview.Services.AccReview;
using SelviRo.Config.Services;
using SelviRo.Core.Enums;
using SelviRo.Core.Localization;
using SelviRo.Core.ViewModels;
using Prism.Navigation;
using Xamarin.Essentials;
using Xamarin.Forms;

namespace SelviRo.BoardOverview.ViewModels.AccReview
{
    /// <summary>
    /// The board's ACC review list: requests still open, and those completed between two dates.
    /// </summary>
    public class AccReviewViewModel : ViewModelBase
    {
        /// <summary>
        /// Search options of GetBoardACCList: the open requests, and those completed in the range.
        /// </summary>
        public const int OpenSearchOption = 1;
        /// <summary>
        /// Sent as the SearchOption of the list request, like OpenSearchOption.
        /// </summary>
        public const int CompletedSearchOption = 2;

        private readonly IBoardACCService _service;
        /// <summary>
        /// Stays null until the first load, and OnNavigatedTo uses that null to load even on a back
        /// navigation.
        /// </summary>
        private List<BoardACCListResponseModel> _openItems;
        private List<BoardACCListResponseModel> _completedItems;
        /// <summary>
        /// Set when the view model is created, to one month before that day; AddMonths clamps the
        /// day, so starting from the 31st it lands on the last day of a shorter previous month.
        /// </summary>
        private DateTime _completedFromDate = DateTime.Today.AddMonths(-1);
        private DateTime _completedToDate = DateTime.Today;

        public AccReviewViewModel(IBoardACCService service, IConfigService configService) : base(configService)
        {
            _service = service;
            // The null-conditional reads fall back to the localized menu title when ConfigDetails,
            // BoardACC or its title is missing or blank.
            Title = string.IsNullOrWhiteSpace(ConfigService.ConfigDetails?.BoardACC?.Title) ? StringResources.MenuItemACCReview : ConfigService.ConfigDetails.BoardACC.Title;
        }

        public override HelpTextModule HelpTextModuleName => HelpTextModule.BoardACC;

        public List<BoardACCListResponseModel> OpenItems
        {
            get => _openItems;
            set
            {
                _openItems = value;
                OnPropertyChanged();
            }
        }

        public List<BoardACCListResponseModel> CompletedItems
        {
            get => _completedItems;
            set
            {
                _completedItems = value;
                OnPropertyChanged();
            }
        }

        public DateTime CompletedFromDate
        {
            get => _completedFromDate;
            set
            {
                _completedFromDate = value;
                OnPropertyChanged();
            }
        }

        public DateTime CompletedToDate
        {
            get => _completedToDate;
            set
            {
                _completedToDate = value;
                OnPropertyChanged();
            }
        }

        public override void OnNavigatedTo(INavigationParameters parameters)
        {
            // Coming back from the details keeps the lists; any other arrival (the menu, or the
            // details after a committee decision) loads them again.
            if (parameters.GetNavigationMode() != NavigationMode.Back || OpenItems == null)
            {
                // The load is queued on the main thread, so OnNavigatedTo and base.OnNavigatedTo
                // return before the lists are filled.
                MainThread.BeginInvokeOnMainThread(async () =>
                {
                    try
                    {
                        IsBusy = true;
                        // The open search receives today as both its from and its to date.
                        OpenItems = await _service.GetBoardACCList(DateTime.Today, DateTime.Today, OpenSearchOption);
                        // The completed list is loaded only after the open list; if the open fetch
                        // throws, the completed list is not loaded.
                        await LoadCompletedItems();
                    }
                    catch (Exception ex)
                    {
                        ExceptionHandlingSvc.HandleException(ex, GetExceptionSource(nameof(AccReviewViewModel), nameof(OnNavigatedTo)), true);
                    }
                    finally
                    {
                        IsBusy = false;
                    }
                });
            }

            base.OnNavigatedTo(parameters);
        }

        private async Task LoadCompletedItems()
        {
            // .Date drops the time of day, so a chosen date that carries a time is still sent as
            // midnight.
            CompletedItems = await _service.GetBoardACCList(CompletedFromDate.Date, CompletedToDate.Date, CompletedSearchOption);
        }

        /// <summary>
        /// Reloads the completed tab for the chosen dates.
        /// </summary>
        public Command OnCompletedTabRefreshFilter => new Command(async () =>
        {
            try
            {
                IsBusy = true;
                // Only the completed list is reloaded, with the current CompletedFromDate and
                // CompletedToDate; the open list keeps its contents.
                await LoadCompletedItems();
            }
            catch (Exception ex)
            {
                ExceptionHandlingSvc.HandleException(ex, GetExceptionSource(nameof(AccReviewViewModel), nameof(OnCompletedTabRefreshFilter)), true);
            }
            finally
            {
                IsBusy = false;
            }
        });

        /// <summary>
        /// Opens a request's details (either tab) with its id, address and description.
        /// </summary>
        public Command NavigateToOpenTabAccReviewDetailsCommand => new Command<object>(async item =>
        {
            // Items of any other type are ignored.
            if (item is BoardACCListResponseModel review)
            {
                // Passes the id, full address and description as three separate parameters under
                // these keys, not the list model itself.
                await NavigationService.NavigateAsync(nameof(Views.AccReview.AccReviewDetailsPage), new NavigationParameters
                {
                    { "CorrespondenceID", review.CorrespondenceID },
                    { "PropertyFullAddress", review.PropertyFullAddress },
                    { "ACCDescription", review.ACCDescription }
                });
            }
        });
    }
}
