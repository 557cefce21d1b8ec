/*
 * Registers the amenity and reservation feature. Eight pages for amenities, bookings and
 * reservations are bound to view models for navigation. The amenity, booking and reservation
 * services are registered along with a named menu builder. The module declares no AutoMapper maps
 * of its own.
 */
using SelviRo.Core;
using SelviRo.Core.Services;
using SelviRo.Payments.Services;
using SelviRo.Reservation.Services;
using SelviRo.Reservation.Services.Amenities;
using SelviRo.Reservation.ViewModels.Amenities;
using SelviRo.Reservation.Views.Amenities;
using SelviRo.Reservation.ViewModels.Reservations;
using SelviRo.Reservation.Views.Reservations;
using SelviRo.Reservation.Services.Reservations;
using Prism.Ioc;

namespace SelviRo.Modules
{
    public class ReservationModule : VelberelModuleBase
    {
        public override void RegisterNavigation(IContainerRegistry registry)
        {
            registry.RegisterForNavigation<AmenitiesPage, AmenitiesViewModel>();
            registry.RegisterForNavigation<AmenityCalendarPage, AmenityCalendarViewModel>();
            registry.RegisterForNavigation<AmenityBookingPage, AmenityBookingViewModel>();
            registry.RegisterForNavigation<AmenityDetailsPage, AmenityDetailsViewModel>();
            registry.RegisterForNavigation<ReservationsPage, ReservationsViewModel>();
            registry.RegisterForNavigation<ReservationDetailsPage, ReservationDetailsViewModel>();
            registry.RegisterForNavigation<ReservationCalendarPage, ReservationCalendarViewModel>();
            // The navigation key is the page type name, so this page is reached as
            // "CalenderDetails", spelled as the type is.
            registry.RegisterForNavigation<CalenderDetails, CalenderDetailsViewModel>();

            base.RegisterNavigation(registry);
        }

        public override void RegisterServices(IContainerRegistry registry)
        {
            registry.Register<IMenuBuilder, ReservationMenuBuilder>("ReservationMenuBuilder");
            registry.Register<IAmenityService, AmenityService>();
            registry.Register<IAmenityBookingService, AmenityBookingService>();
            registry.Register<IReservationService, ReservationService>();
            // This is the same singleton IPaymentService registration that PaymentsModule makes,
            // so this module does not rely on that one to resolve PaymentService.
            registry.RegisterSingleton<IPaymentService, PaymentService>();
            base.RegisterServices(registry);
        }
    }
}
