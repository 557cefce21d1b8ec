/*
 * Lists reservations for a status chosen from a fixed list, narrows them with a text search, and
 * opens the details page for a selected item. The base list class drives loading: GetData fetches
 * from the service for the selected status and FilterItem decides which items stay visible.
 * Changing SelectedStatus outside a load triggers Refresh through the OnPropertyChanged override.
 * Selection passes the confirmation number as a string "id", the form the details view model
 * reads.
 */
using System;
using System.Collections.Generic;
using System.Runtime.CompilerServices;
using System.Threading.Tasks;
using Xamarin.CommunityToolkit.Extensions;
using Xamarin.Forms;
using SelviRo.Config.Services;
using SelviRo.Core;
using SelviRo.Core.Enums;
using SelviRo.Core.Exceptions;
using SelviRo.Core.Localization;
using SelviRo.Core.Services;
using SelviRo.Core.Utility;
using SelviRo.Core.ViewModels;
using SelviRo.Reservation.Enums;
using SelviRo.Reservation.Services.Reservations;
using Prism.AppModel;
using Prism.Navigation;
using Prism.Services;
using SelviRo.Reservation.Models;

namespace SelviRo.Reservation.ViewModels.Reservations
{
    public class ReservationsViewModel : SingleListViewModelBase<MyReservationsModel>, IReservationsViewModel
    {
        #region Constructor

        private readonly IReservationService _service;

        public ReservationsViewModel(IReservationService service, IConfigService configService) : base(configService)
        {
            _service = service;
            // Uses the configured title when it is non-blank; the null-conditional chain falls
            // back to the localized default when any config level is missing.
            Title = (string.IsNullOrWhiteSpace(ConfigService.ConfigDetails?.MyReservation?.Title))
                ? StringResources.MyReservations
                : ConfigService.ConfigDetails.MyReservation.Title;
            AllowNavigateAllowBackReload = () => true;
        }

        #endregion

        #region Overrides

        public override Command ItemSelectedCommand => new(item => GoToDetailsPage(item as MyReservationsModel));

        private void GoToDetailsPage(MyReservationsModel model)
        {
            // The id is sent as a string because the details view model reads it with "as string"
            // and ignores other types.
            NavigationService.NavigateAsync(
                "ReservationDetailsPage",
                new NavigationParameters
                {
                    {"id", model.ConfirmationNumber.ToString()}
                });
        }

        /// <summary>
        /// Returns true to keep an item: null items and a blank search keep everything; otherwise
        /// it is a case-insensitive substring match on status, space name, amenity name or
        /// confirmation number.
        /// </summary>
        protected override bool FilterItem(MyReservationsModel model)
        {
            if (model == null)
            {
                return true;
            }

            if (string.IsNullOrWhiteSpace(SearchText))
            {
                return true;
            }

            // For example the search "pend" keeps an item whose Status is "Pending".
            if (!string.IsNullOrWhiteSpace(model.Status) && model.Status.Contains(SearchText, StringComparison.OrdinalIgnoreCase))
            {
                return true;
            }

            if (!string.IsNullOrWhiteSpace(model.SpaceName) && model.SpaceName.Contains(SearchText, StringComparison.OrdinalIgnoreCase))
            {
                return true;
            }

            if (!string.IsNullOrWhiteSpace(model.AmenityName) && model.AmenityName.Contains(SearchText, StringComparison.OrdinalIgnoreCase))
            {
                return true;
            }
            
            // The confirmation number is compared as text, so 10452 matches a search of "045".
            if (!string.IsNullOrWhiteSpace(model.ConfirmationNumber.ToString()) && model.ConfirmationNumber.ToString().Contains(SearchText, StringComparison.OrdinalIgnoreCase))
            {
                return true;
            }

            return false;
        }

        protected override Task OnLoad()
        {
            // A negative index is set to 0 before the base load runs.
            if (SelectedIndex < 0)
            {
                // NOTE: This has to be set here otherwise the Segment View,
                //       doesn't fire the OnPropertyChanged event
                SelectedIndex = 0;
            }
            
            return base.OnLoad();
        }

        protected override async Task<List<MyReservationsModel>> GetData()
        {
            try
            {
                IsBusy = true;
                
                // With no status selected the id falls back to 0, the same Id carried by the "All
                // Reservations" entry, and is cast to ReservationStatus.
                var apiItems = await _service.ReadAll((ReservationStatus)(SelectedStatus != null ? SelectedStatus.Id : 0));
                return apiItems;
            }
            catch (Exception ex)
            {
                // After the handler runs, control falls through to return an empty list, so the
                // view shows no items instead of the error propagating; the finally clears IsBusy
                // first.
                ExceptionHandlingSvc.HandleException(ex, "GetData", true, "Error occurred getting data", "Error occurred getting data.  Please try again later.", true);
            }
            finally
            {
                IsBusy = false;
            }

            return new List<MyReservationsModel>();
        }
        
        public override HelpTextModule HelpTextModuleName => HelpTextModule.ReservationStart;
        
        #endregion
        
        #region Properties

        protected override void OnPropertyChanged(System.ComponentModel.PropertyChangedEventArgs args)
        {
            // Skipped while IsLoading is true, so status changes made during a load do not start
            // another refresh; Refresh is started through TaskWrapper.Run and not awaited here.
            if (!IsLoading && args.PropertyName == nameof(SelectedStatus))
            {
                TaskWrapper.Run(Refresh);
            }

            base.OnPropertyChanged(args);
        }

        private ReservationStatusModel selectedStatus;
        public ReservationStatusModel SelectedStatus
        {
            get => selectedStatus;
            set
            {
                if (Equals(selectedStatus, value)) return;
                selectedStatus = value;
                OnPropertyChanged(nameof(SelectedStatus));
            }
        }

        private int selectedIndex;
        public int SelectedIndex
        {
            get => selectedIndex;
            set
            {
                if (selectedIndex == value)
                    return;

                selectedIndex = value;
                OnPropertyChanged(nameof(SelectedIndex));
            }
        }

        /// <summary>
        /// Builds a new list on each read; ids other than the first come from the ReservationStatus
        /// enum values, and names from their enum names.
        /// </summary>
        public List<ReservationStatusModel> ReservationStatuses =>
            new List<ReservationStatusModel>
            {
                new()
                {
                    // Id 0 matches the fallback GetData uses when SelectedStatus is null.
                    Id = 0,
                    Name = "All Reservations"
                },
                new()
                {
                    Id = (int) ReservationStatus.Pending,
                    Name = ReservationStatus.Pending.ToString()
                },
                new()
                {
                    Id = (int) ReservationStatus.Approved,
                    Name = ReservationStatus.Approved.ToString()
                },
                new()
                {
                    Id = (int) ReservationStatus.Cancelled,
                    Name = ReservationStatus.Cancelled.ToString()
                },
                new()
                {
                    Id = (int) ReservationStatus.Completed,
                    Name = ReservationStatus.Completed.ToString()
                }
            };

        #endregion
    }
}
