using System;
using System.Globalization;
using SelviRo.Reservation.Enums;
using SelviRo.Reservation.Models;
using Xamarin.CommunityToolkit.Converters;
using Xamarin.Forms;

namespace SelviRo.Reservation.Converters
{
    /// <summary>
    /// True for a time slot that can be booked (free, or free in this space), so its Reserve
    /// button shows.
    /// </summary>
    public class AvailabilityIsVisibleConverter : ValueConverterExtension, IValueConverter
    {
        internal static bool CanBook(TimeSlot slot) =>
            slot.Availability == Availability.Available || slot.Availability == Availability.SpaceAvailable;

        public object Convert(object value, Type targetType, object parameter, CultureInfo culture)
        {
            return value is TimeSlot slot && CanBook(slot);
        }

        public object ConvertBack(object value, Type targetType, object parameter, CultureInfo culture)
        {
            throw new NotSupportedException();
        }
    }
}
