/*
 * Loads the work orders for one property on navigation and exposes them for binding together with
 * two visibility flags that are always opposite. OnNavigatedTo takes "propertyId" from the
 * navigation parameters and starts the load. The load awaits the tasks service, stores the list,
 * derives the flags and keeps IsBusy true until the call ends.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using SelviRo.BoardOverview.Models;
using SelviRo.BoardOverview.Services.Tasks;
using SelviRo.Config.Services;
using SelviRo.Core.ViewModels;
using Prism.Navigation;

namespace SelviRo.BoardOverview.ViewModels.Tasks
{
    public class BoardOverviewTaskWorkOrdersViewModel : ViewModelBase
    {
        private readonly IBoardTasksService _boardTasksService;
        
        private List<BoardTaskWorkOrder> _boardTaskWorkOrders;
        private bool _shouldShowBoardTaskWorkOrders;
        private bool _shouldShowNoData;
        
        public BoardOverviewTaskWorkOrdersViewModel(IBoardTasksService boardTasksService, IConfigService configService)
            : base(configService)
        {
            _boardTasksService = boardTasksService;
        }

        public List<BoardTaskWorkOrder> BoardTaskWorkOrders
        {
            get => _boardTaskWorkOrders;
            set
            {
                // This is a reference comparison for List, so a freshly returned list always
                // raises the change, while the same instance is ignored.
                if (Equals(_boardTaskWorkOrders, value))
                    return;

                _boardTaskWorkOrders = value;
                RaisePropertyChanged(() => BoardTaskWorkOrders);
            }
        }

        public bool ShouldShowBoardTaskWorkOrders
        {
            get => _shouldShowBoardTaskWorkOrders;
            set
            {
                if (_shouldShowBoardTaskWorkOrders == value)
                    return;

                _shouldShowBoardTaskWorkOrders = value;
                RaisePropertyChanged(() => ShouldShowBoardTaskWorkOrders);
            }
        }

        public bool ShouldShowNoData
        {
            get => _shouldShowNoData;
            set
            {
                if (_shouldShowNoData == value)
                    return;

                _shouldShowNoData = value;
                RaisePropertyChanged(() => ShouldShowNoData);
            }
        }

        public override void OnNavigatedTo(INavigationParameters parameters)
        {
            base.OnNavigatedTo(parameters);

            // The id comes from the "propertyId" navigation parameter and is passed straight to
            // the service.
            int propertyId = parameters.GetValue<int>("propertyId");

            // The load is started but not awaited, so the page appears first and the bindings
            // refresh when the result is assigned.
            GetBoardWorkOrderData(propertyId);
        }

        private async void GetBoardWorkOrderData(int propertyId)
        {
            try
            {
                IsBusy = true;

                BoardTaskWorkOrders = await _boardTasksService.GetBoardTaskWorkOrders(propertyId);
                // A null or empty result hides the list, and the next line then shows the no-data
                // state. With three orders, for example, this is true and no-data is false.
                ShouldShowBoardTaskWorkOrders = BoardTaskWorkOrders != null && BoardTaskWorkOrders.Any();
                ShouldShowNoData = !ShouldShowBoardTaskWorkOrders;
            }
            catch (Exception e)
            {
                // Errors are reported with a source made from the class and method names, and the
                // visibility flags are left as they were.
                ExceptionHandlingSvc.HandleException(e, GetExceptionSource(nameof(BoardOverviewTaskWorkOrdersViewModel), nameof(GetBoardWorkOrderData)));
            }
            finally
            {
                // IsBusy is cleared whether the service call succeeded or threw.
                IsBusy = false;
            }
        }
    }
}
