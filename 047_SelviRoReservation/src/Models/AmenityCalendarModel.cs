using System.Collections.Generic;

namespace SelviRo.Reservation.Models
{
    /// <summary>
    /// An amenity's day for one space: its booking rules and the time slots of the day.
    /// Interval, MaxReserveTime and TimerMinutes are minutes.
    /// </summary>
    public class AmenityCalendarModel
    {
        public int AmenityId { get; set; }

        public string Name { get; set; }

        public int SpaceId { get; set; }

        public int Year { get; set; }

        public int Month { get; set; }

        public int Day { get; set; }

        public int Guests { get; set; }

        public int MaxGuests { get; set; }

        public int Interval { get; set; }

        public int MaxReserveTime { get; set; }

        public bool Shared { get; set; }

        public string TimeZone { get; set; }

        public string DisplayTimeZone { get; set; }

        public int TimerMinutes { get; set; }

        public decimal PayAmount { get; set; }

        public List<Space> Spaces { get; set; }

        public List<TimeSlot> TimeSlots { get; set; }
    }
}
