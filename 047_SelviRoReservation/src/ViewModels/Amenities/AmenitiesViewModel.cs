/*
 * Lists amenities fetched from IAmenityService, narrows them by search text, and routes taps to
 * the amenity's calendar or details page. The base list view model calls GetData to load items and
 * FilterItem on each item to decide whether it shows. Both commands cast the tapped item to
 * AmenityModel and navigate with its Id as the "id" parameter. Back presses go to the main menu
 * rather than leaving the page normally.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Threading.Tasks;
using System.Windows.Input;
using SelviRo.Config.Models;
using SelviRo.Config.Services;
using SelviRo.Core;
using SelviRo.Core.Enums;
using SelviRo.Core.Localization;
using SelviRo.Core.Models;
using SelviRo.Core.Services;
using SelviRo.Core.Utility;
using SelviRo.Core.ViewModels;
using SelviRo.Payments.Services;
using SelviRo.Reservation.Models;
using SelviRo.Reservation.Services.Amenities;
using SelviRo.Reservation.Services.Reservations;
using Newtonsoft.Json;
using Prism.Events;
using Prism.Navigation;
using Xamarin.Forms;

namespace SelviRo.Reservation.ViewModels.Amenities
{
    public class AmenitiesViewModel : SingleListViewModelBase<AmenityModel>, IAmenitiesViewModel
    {
        private readonly IAmenityService _service;

        public AmenitiesViewModel(IAmenityService service, IConfigService configService)
            : base(configService)
        {
            _service = service;
            // Uses the configured reservation title when it has non-whitespace text, otherwise the
            // localized ReservationListing string; the null-conditional chain also covers a
            // missing ConfigDetails or Reservation section.
            Title = string.IsNullOrWhiteSpace(ConfigService.ConfigDetails?.Reservation?.Title) ? StringResources.ReservationListing : ConfigService.ConfigDetails.Reservation.Title;
        }

        #region Base class overrides
        public override HelpTextModule HelpTextModuleName => HelpTextModule.ReservationListing;

        /// <summary>
        /// Keeps an item unless a non-blank search is active and none of name, description, street
        /// line or city/state/zip contains it, ignoring case. For example, "pool" keeps an amenity
        /// named "Pool House" even when it has no address. A null model is also kept.
        /// </summary>
        protected override bool FilterItem(AmenityModel model)
        {
            if (model != null && !string.IsNullOrWhiteSpace(SearchText))
            {
                // Apply search text
                if ((string.IsNullOrWhiteSpace(model.Name) || !model.Name.Contains(SearchText, System.StringComparison.OrdinalIgnoreCase))
                    && (string.IsNullOrWhiteSpace(model.AmenityDescription) || !model.AmenityDescription.Contains(SearchText, System.StringComparison.OrdinalIgnoreCase))
                    && (model.Address == null || string.IsNullOrWhiteSpace(model.Address.StreetNumberAndAddress) || !model.Address.StreetNumberAndAddress.Contains(SearchText, System.StringComparison.OrdinalIgnoreCase))
                    && (model.Address == null || string.IsNullOrWhiteSpace(model.Address.CityStateAndZip) || !model.Address.CityStateAndZip.Contains(SearchText, System.StringComparison.OrdinalIgnoreCase)))
                {
                    // Reached only when all four fields are blank, missing or lack the search
                    // text.
                    return false;
                }
            }

            return true;
        }

        /// <summary>
        /// Returns the service's task without awaiting it, so the caller receives the ReadAll task
        /// itself.
        /// </summary>
        protected override Task<List<AmenityModel>> GetData()
        {
            try
            {
                IsBusy = true;

                // Get the amenities from the service
                return _service.ReadAll();
            }
            finally
            {
                IsBusy = false;
            }
        }

        public override async Task<bool> GoBackButtonPressed()
        {
            // Sends the user to the main menu page and reports the press as handled with true.
            return await Cancel();
        }

        private async Task<bool> Cancel()
        {
            await NavigationService.NavigateAsync(PageNameConstants.NAMEOF_MAINMENU_PAGE);
            return true;
        }

        /// <summary>
        /// Unconditionally true; it is paired with GoBackButtonPressed, which does its own
        /// navigation to the main menu.
        /// </summary>
        public override bool SkipBaseGoBack()
        {
            // Don't exit the page
            return true;
        }


        /// <summary>
        /// Book Amenity Command
        /// </summary>
        public ICommand BookingCommand
        {
            get
            {
                // A new Command is built on every read. The bound parameter is cast with as, so an
                // item that is not an AmenityModel becomes null.
                return new Command((item) =>
                {
                    GoToBookingScreen(item as AmenityModel);
                });
            }
        }

        /// <summary>
        /// Click on item command
        /// </summary>
        public override Xamarin.Forms.Command ItemSelectedCommand
        {
            get
            {
                return new Command((item) =>
                {
                    GoToAmenityReservationDetails(item as AmenityModel);
                });
            }
        }


        /// <summary>
        /// Because this is async void, errors cannot reach the command and are caught here. A null
        /// model makes model.Id throw, which lands in the catch and goes to ExceptionHandlingSvc.
        /// IsBusy is cleared in finally once navigation ends or fails.
        /// </summary>
        private async void GoToBookingScreen(AmenityModel model)
        {
            try
            {
                IsBusy = true;

                await NavigationService.NavigateAsync("AmenityCalendarPage",
                    new NavigationParameters {
                        {
                            "id",
                            model.Id
                        }
                    });

            }
            catch (Exception ex)
            {
                ExceptionHandlingSvc.HandleException(ex, GetExceptionSource(nameof(AmenitiesViewModel), nameof(GoToBookingScreen)));
            }
            finally
            {
                IsBusy = false;
            }
        }

        private async void GoToAmenityReservationDetails(AmenityModel model)
        {
            try
            {
                IsBusy = true;

                // Uses the same "id" parameter convention as the calendar navigation, but targets
                // the details page.
                await NavigationService.NavigateAsync("AmenityDetailsPage",
                    new NavigationParameters {
                        {
                            "id",
                            model.Id
                        }
                    });

            }
            catch (Exception ex)
            {
                ExceptionHandlingSvc.HandleException(ex, GetExceptionSource("AmenityDetailsViewModel", nameof(GoToAmenityReservationDetails)));
            }
            finally
            {
                IsBusy = false;
            }
        }
        #endregion
    }
}
