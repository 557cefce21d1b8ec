using System;
using System.Globalization;
using SelviRo.Reservation.Enums;
using Xamarin.CommunityToolkit.Converters;
using Xamarin.Forms;

namespace SelviRo.Reservation.Converters
{
    /// <summary>
    /// The colour of a time slot's availability dot, as the calendar's legend shows it.
    /// </summary>
    public class AvailabilityColorConverter : ValueConverterExtension, IValueConverter
    {
        public object Convert(object value, Type targetType, object parameter, CultureInfo culture)
        {
            switch (value is Availability availability ? availability : Availability.Available)
            {
                case Availability.Unavailable:
                    return Color.Silver;
                case Availability.SpaceAvailable:
                    return Color.Green;
                case Availability.Public:
                    return Color.Blue;
                case Availability.Private:
                    return Color.DarkOrange;
                default:
                    return Color.Transparent;
            }
        }

        public object ConvertBack(object value, Type targetType, object parameter, CultureInfo culture)
        {
            throw new NotSupportedException();
        }
    }
}
