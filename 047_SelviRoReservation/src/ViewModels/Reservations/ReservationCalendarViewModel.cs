/*
 * Backs a reservation calendar screen whose only action is a command that navigates to the
 * "CalenderDetails" page. It shares the listing help text module with the amenities list.
 * Navigation and startup errors go to ExceptionHandlingSvc with a source naming this class and
 * method.
 */
using System;
using Prism.Navigation;
using Xamarin.Forms;
using Xamarin.Forms.Xaml;
using SelviRo.Core;
using SelviRo.Config.Services;
using SelviRo.Core.ViewModels;
using SelviRo.Core.Localization;
using SelviRo.Core.Models;
using SelviRo.Config.Models;
using SelviRo.Core.Templates;
using Prism.Services;
using SelviRo.Reservation.Services;
using SelviRo.Reservation.Services.Reservations;
using Xamarin.CommunityToolkit.Extensions;
using SelviRo.Reservation.Models;
using SelviRo.Core.Enums;
using SelviRo.Core.Services;
using SelviRo.Payments.Services;

namespace SelviRo.Reservation.ViewModels.Reservations
{
    public class ReservationCalendarViewModel : ViewModelBase
    {
        public ReservationCalendarViewModel(IConfigService configService)
            : base(configService)
        {
        }

        public override HelpTextModule HelpTextModuleName => HelpTextModule.ReservationListing;

        /// <summary>
        /// Creates a fresh parameterless Command on every get, and each execution starts
        /// GoToCalendarDetailsPage without awaiting it.
        /// </summary>
        public Command GoToCalendarDetails
        {
            get
            {
                return new Command(() =>
                {
                    GoToCalendarDetailsPage();
                });
            }
        }

        /// <summary>
        /// Errors raised while scheduling the TaskWrapper work or from base.OnNavigatedTo are
        /// handed to ExceptionHandlingSvc rather than thrown to the navigation service.
        /// </summary>
        public override void OnNavigatedTo(INavigationParameters parameters)
        {
            try
            {
                TaskWrapper.Run(async () =>
                {
                    IsBusy = true;

                    IsBusy = false;
                });

                base.OnNavigatedTo(parameters);
            }
            catch (Exception ex)
            {
                ExceptionHandlingSvc.HandleException(ex, GetExceptionSource(nameof(ReservationCalendarViewModel), nameof(OnNavigatedTo)));
            }
        }

        /// <summary>
        /// Because this is async void, callers cannot observe failure. The catch reports it, and
        /// finally clears IsBusy whether navigation succeeds or throws.
        /// </summary>
        protected async void GoToCalendarDetailsPage()
        {
            try
            {
                IsBusy = true;
                await NavigationService.NavigateAsync("CalenderDetails");
            }
            catch (Exception ex)
            {
                ExceptionHandlingSvc.HandleException(ex, GetExceptionSource(nameof(ReservationCalendarViewModel), nameof(GoToCalendarDetailsPage)));
            }
            finally
            {
                IsBusy = false;
            }
        }
    }
}
