/*
 * Loads the violation list for one property when the page is navigated to, and exposes it for
 * binding together with two visibility flags that are always opposite. OnNavigatedTo reads the
 * "propertyId" parameter and starts the load. The load calls the tasks service, stores the result
 * and derives both flags from it, with IsBusy held true for the length of the call.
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
    public class BoardOverviewTaskViolationsViewModel : ViewModelBase
    {
        private readonly IBoardTasksService _boardTasksService;

        private List<BoardTaskViolation> _boardTaskViolations;
        private bool _shouldShowBoardTaskViolations;
        private bool _shouldShowNoData;
        
        public BoardOverviewTaskViolationsViewModel(IBoardTasksService boardTasksService, IConfigService configService)
            : base(configService)
        {
            _boardTasksService = boardTasksService;
        }

        public List<BoardTaskViolation> BoardTaskViolations
        {
            get => _boardTaskViolations;
            set
            {
                // List does not override Equals, so this compares references: assigning a new list
                // raises the change even if it holds the same items, while reassigning the same
                // instance does nothing.
                if (Equals(_boardTaskViolations, value))
                    return;

                _boardTaskViolations = value;
                RaisePropertyChanged(() => BoardTaskViolations);
            }
        }

        public bool ShouldShowBoardTaskViolations
        {
            get => _shouldShowBoardTaskViolations;
            set
            {
                if (_shouldShowBoardTaskViolations == value)
                    return;

                _shouldShowBoardTaskViolations = value;
                RaisePropertyChanged(() => ShouldShowBoardTaskViolations);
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

            // The id read from the navigation parameters is passed to the service unchanged.
            int propertyId = parameters.GetValue<int>("propertyId");

            // The load is not awaited, so navigation finishes before the data arrives, and the
            // bound properties update once the service call completes.
            GetBoardTaskViolationData(propertyId);
        }

        private async void GetBoardTaskViolationData(int propertyId)
        {
            try
            {
                IsBusy = true;

                BoardTaskViolations = await _boardTasksService.GetBoardTaskViolations(propertyId);
                // Null and empty results are treated alike: for an empty list this gives false and
                // the next line gives true, so the no-data view shows.
                ShouldShowBoardTaskViolations = BoardTaskViolations != null && BoardTaskViolations.Any();
                ShouldShowNoData = !ShouldShowBoardTaskViolations;
            }
            catch (Exception e)
            {
                // Failures go to the shared handler with a source built from the class and method
                // names, and the flags keep their previous values.
                ExceptionHandlingSvc.HandleException(e, GetExceptionSource(nameof(BoardOverviewTaskViolationsViewModel), nameof(GetBoardTaskViolationData)));
            }
            finally
            {
                // This runs on both success and failure, so the busy indicator is always cleared.
                IsBusy = false;
            }
        }
    }
}
