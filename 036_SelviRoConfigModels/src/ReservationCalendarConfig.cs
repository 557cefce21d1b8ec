/*
 * Reservation calendar module entry, carrying only the base fields, help-text module and
 * ConfigType.
 */
using SelviRo.Core.Enums;
using SelviRo.Core.Enums.Config;
using SelviRo.Core.Models.Config;

namespace SelviRo.Config.Models;

public class ReservationCalendarConfig : ConfigDetailBase
{
    public ReservationCalendarConfig() : base(HelpTextModule.ReservationCalendar)
    {
    }

    public override ConfigType ConfigType => ConfigType.ReservationCalendar;
}
