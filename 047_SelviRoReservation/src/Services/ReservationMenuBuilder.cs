using System.Collections.Generic;
using System.Linq;
using SelviRo.Core.Enums.Config;
using SelviRo.Core.Icons;
using SelviRo.Core.Localization;
using SelviRo.Core.Models;
using SelviRo.Core.Models.Config;
using SelviRo.Core.Services;

namespace SelviRo.Reservation.Services
{
    /// <summary>
    /// Adds the amenity list, the owner's reservations and the reservation calendar to the main
    /// menu section, each when its config is present and its widget is available. A blank title
    /// falls back to the default label.
    /// </summary>
    public class ReservationMenuBuilder : MenuBuilderBase
    {
        public override void Build(IList<GroupedMenuItem> mainMenuItems, IConfigDetails configDetails)
        {
            var section = mainMenuItems.FirstOrDefault(item => item.SectionId == MenuSection.Main);
            Add(section, configDetails.GetConfigDetail(ConfigType.Reservation), StringResources.ReservationListing, ImageSources.Reservations, "AmenitiesPage");
            Add(section, configDetails.GetConfigDetail(ConfigType.MyReservation), StringResources.MyReservations, ImageSources.MyReservations, "ReservationsPage");
            Add(section, configDetails.GetConfigDetail(ConfigType.ReservationCalendar), "Reservation Calendar", ImageSources.ReservationCalendar, "ReservationCalendarPage");
        }

        private static void Add(GroupedMenuItem section, IConfigDetail configDetail, string defaultTitle, Xamarin.Forms.ImageSource icon, string pageName)
        {
            if (section != null && configDetail != null && configDetail.WidgetAvailable)
            {
                section.Add(new MoreMenuItem(!string.IsNullOrWhiteSpace(configDetail.Title) ? configDetail.Title : defaultTitle, icon, pageName));
            }
        }
    }
}
