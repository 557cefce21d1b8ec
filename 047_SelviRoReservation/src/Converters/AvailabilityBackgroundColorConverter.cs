using System;
using System.Globalization;
using SelviRo.Reservation.Enums;
using SelviRo.Reservation.Models;
using Xamarin.CommunityToolkit.Converters;
using Xamarin.Forms;

namespace SelviRo.Reservation.Converters
{
    /// <summary>
    /// The background of a time slot's availability cell: grey when the slot can't be booked.
    /// </summary>
    public class AvailabilityBackgroundColorConverter : ValueConverterExtension, IValueConverter
    {
        public object Convert(object value, Type targetType, object parameter, CultureInfo culture)
        {
            return value is TimeSlot slot && AvailabilityIsVisibleConverter.CanBook(slot) ? Color.Transparent : Color.FromHex("#EEEEEE");
        }

        public object ConvertBack(object value, Type targetType, object parameter, CultureInfo culture)
        {
            throw new NotSupportedException();
        }
    }
}
