/*
 * Shows a list of violations. On the first navigation it asks the violations service for every
 * violation and wraps the result in an observable collection for binding. It then sets each item's
 * open and closed flags from its status text, and sets NoEventsFound when the list is empty so the
 * view can show the no-data text. Tapping an item through OnSelectedViolationDetails opens the
 * details page, passing that item's ViolationID.
 */
using System;
using System.Collections.Generic;
using System.Collections.ObjectModel;
using System.Linq;
using SelviRo.Config.Services;
using SelviRo.Core.Enums;
using SelviRo.Core.Localization;
using SelviRo.Core.ViewModels;
using SelviRo.Violations.Models;
using SelviRo.Violations.Services;
using Prism.Commands;
using Prism.Common;
using Prism.Navigation;
using Xamarin.Essentials;
using Xamarin.Forms;

namespace SelviRo.Violations.ViewModels
{
    public class ViolationViewModel : ViewModelBase
    {
        private readonly IViolationsService _violationService;
        private bool _initialized;
        private ObservableCollection<Models.ViolationListModel> _violationsListData;
        private string _noViolationDataFoundText;
        private bool _noEventsFound;
        private IList<Models.ViolationListModel> _categoryList;

        public ViolationViewModel(IViolationsService violationsService, IConfigService configService)
            : base(configService)
        {
            _noViolationDataFoundText = StringResources.Violation_NoViolationData;
            _violationService = violationsService;
            // The configured violation title is used only when it is non-blank; a missing config
            // section, or an empty or whitespace title, falls back to the localized menu item
            // text.
            Title = string.IsNullOrWhiteSpace(ConfigService.ConfigDetails?.Violation?.Title)
                 ? StringResources.MenuItemViolations
                 : ConfigService.ConfigDetails.Violation.Title;
        }

        /// <summary>
        /// The view binds to this list. The private setter swaps in a whole collection and raises
        /// change notification only when a different instance is assigned.
        /// </summary>
        public ObservableCollection<Models.ViolationListModel> ViolationsListData
        {
            get => _violationsListData;
            private set
            {
                if (Equals(_violationsListData, value)) return;
                _violationsListData = value;
                OnPropertyChanged();
            }
        }

        public string NoViolationDataFoundText
        {
            get => _noViolationDataFoundText;
            set
            {
                if (string.Equals(_noViolationDataFoundText, value, StringComparison.Ordinal)) return;
                _noViolationDataFoundText = value;
                OnPropertyChanged();
            }
        }

        public bool NoEventsFound
        {
            get => _noEventsFound;
            set
            {
                if (_noEventsFound == value) return;
                _noEventsFound = value;
                OnPropertyChanged();
            }
        }

        public IList<Models.ViolationListModel> CategoryList
        {
            get => _categoryList;
            set
            {
                if (Equals(_categoryList, value)) return;
                _categoryList = value;
                OnPropertyChanged();
            }
        }

        #region Commands

        /// <summary>
        /// A new Command is built each time this getter is read. Arguments that are not a
        /// ViolationListModel are ignored. The catch covers only posting the work to the main
        /// thread, because the navigation itself runs later inside the posted delegate.
        /// </summary>
        public Command OnSelectedViolationDetails => new Command((object item) =>
        {
            try
            {
                if (item is ViolationListModel violation)
                {           
                    MainThread.BeginInvokeOnMainThread(async () =>
                    {
                        var navigationParameters = new NavigationParameters();
                        // The selected item's ViolationID is sent under the key "ViolationId".
                        navigationParameters.Add("ViolationId", violation.ViolationID);
                        await NavigationService.NavigateAsync("ViolationDetailsPage", navigationParameters);
                    });
                }
            }
            catch (Exception ex)
            {
                ExceptionHandlingSvc.HandleException(ex, "ViolationViewModel.OnSelectedViolationDetails");
            }
        });

        #endregion

        public override HelpTextModule HelpTextModuleName => HelpTextModule.Violation;

        /// <summary>
        /// _initialized is set straight after the load starts, so later returns to this page keep
        /// the list already shown and do not fetch again.
        /// </summary>
        public override void OnNavigatedTo(INavigationParameters parameters)
        {
            try
            {
                IsBusy = true;

                if (!_initialized)
                {
                    GetAllViolation();
                    _initialized = true;
                }
                base.OnNavigatedTo(parameters);
            }
            catch (Exception ex)
            {
                ExceptionHandlingSvc.HandleException(ex, "ViolationViewModel.OnNavigatedTo");
            }
            finally
            {
                IsBusy = false;
            }
        }

        /// <summary>
        /// Fetches every violation from the service, wraps the result in a new observable
        /// collection, and marks each item open or closed. NoEventsFound is then updated from
        /// whether any items came back.
        /// </summary>
        private async void GetAllViolation()
        {
            try
            {
                var violationsListData = await _violationService.GetAllViolationsList();
                ViolationsListData = new ObservableCollection<Models.ViolationListModel>(violationsListData);
                for (int i = 0; i <= ViolationsListData.Count - 1; i++)
                {
                    // The comparison is exact and case-sensitive. "Open" or "Approved" gives
                    // OpenStatus true and CloseStatus false, while "Closed", "open" or a null
                    // status gives OpenStatus false and CloseStatus true.
                    if (ViolationsListData[i].Status == "Open" || ViolationsListData[i].Status == "Approved")
                    {
                        ViolationsListData[i].OpenStatus = true;
                        ViolationsListData[i].CloseStatus = false;
                    }
                    else if (ViolationsListData[i].Status != "Open" || ViolationsListData[i].Status != "Approved")
                    {
                        ViolationsListData[i].OpenStatus = false;
                        ViolationsListData[i].CloseStatus = true;
                    }
                }
                ViolationsListData = ViolationsListData;
                // An empty result sets NoEventsFound to true. If the service call throws, the code
                // jumps to the catch before this point, and the earlier list and flag stay as they
                // were.
                NoEventsFound = !ViolationsListData.Any();
            }
            catch (Exception ex)
            {
                // Failures are reported to the shared handler with this method's name as the
                // source and are not rethrown.
                ExceptionHandlingSvc.HandleException(ex, "ViolationViewModel.GetAllViolation");
            }
        }
    }
}
