/*
 * Loads the list of ACC requests for the history screen and turns each record into an
 * AccRequestHistoryItemModel with a Pending or Open status. OnNavigatedTo starts SetDataSource in
 * the background, and SetDataSource uses IsBusy so overlapping loads are dropped rather than
 * queued. The last fetched response is kept in a field and replaced on each load.
 */
using SelviRo.AccRequests.Models;
using SelviRo.AccRequests.Services;
using SelviRo.Core;
using SelviRo.Core.Models;
using SelviRo.Core.Services;
using SelviRo.Core.ViewModels;
using SelviRo.Core.Localization;
using Prism.Navigation;
using System;
using System.Collections.ObjectModel;
using System.Threading.Tasks;
using Xamarin.Forms;
using SelviRo.Config.Services;

namespace SelviRo.AccRequests.ViewModels
{
    public class AccRequestsViewModel : ViewModelBase, IAccRequestsViewModel
    {
        private readonly IHistoryItemService _historyItemService;
        private readonly IACCRequestServices _accRequestService;
        private readonly INavigationService _navigationService;

        private AccRequestsResponseModel _response;

        public AccRequestsViewModel(IConfigService configService, IHistoryItemService historyItemService, IACCRequestServices accRequestService, INavigationService navigationService) : base(configService)
        {
            _historyItemService = historyItemService;
            _accRequestService = accRequestService;
            _navigationService = navigationService;
        }

        public async Task<AccRequestHistoryItemModel[]> GetAll()
        {
            _response = await _accRequestService.FetchACCRequests();
            // The array is sized to the fetched list, so an empty list yields an empty array.
            var result = new AccRequestHistoryItemModel[_response.LstACCRequestHistoryModel.Count];

            foreach (var item in _response.LstACCRequestHistoryModel)
            {
                // Any status containing "Pending" (case-sensitive) maps to Pending, and everything
                // else, such as "Closed", maps to Open.
                var status = item.Status.Contains("Pending") ? Status.Pending : Status.Open;
                var historyItem = new AccRequestHistoryItemModel(item.Id, item.Number, ContentAccReqType.ACCInfo.ToString(), item.RequestDateText, status, item.Description);
                // Each item is written at its position in the fetched list, so the result order
                // matches the server order.
                result[_response.LstACCRequestHistoryModel.IndexOf(item)] = historyItem;
            }
            return result;
        }

        public async Task SetDataSource()
        {
            try
            {
                // A load already in progress makes this call return at once without refreshing
                // Items.
                if (IsBusy)
                    return;
                IsBusy = true;

                var items = await GetAll();
                Items = new ObservableCollection<AccRequestHistoryItemModel>(items);
                IsBusy = false;
            }
            catch (Exception e)
            {
                // IsBusy is also cleared on failure, so a later navigation can try again.
                IsBusy = false;
                ExceptionHandlingSvc.HandleException(e, GetExceptionSource("ServiceRequestsViewModel", nameof(SetDataSource)));
            }
        }

        public override void OnNavigatedTo(INavigationParameters parameters)
        {
            // Loads only when this flag is true; otherwise navigation leaves Items untouched.
            if (IsAccRequestsViewModel)
            {
                 // The load runs on the thread pool and is not awaited, so navigation finishes
                 // before the data arrives.
                 Task.Run(SetDataSource);
            }
        }
    }
}
