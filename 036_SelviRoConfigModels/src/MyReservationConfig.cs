/*
 * My reservation module entry, carrying only the base fields, help-text module and ConfigType.
 */
using SelviRo.Core.Enums;
using SelviRo.Core.Enums.Config;
using SelviRo.Core.Models.Config;

namespace SelviRo.Config.Models;

public class MyReservationConfig : ConfigDetailBase
{
    public MyReservationConfig() : base(HelpTextModule.MyReservation)
    {
    }

    public override ConfigType ConfigType => ConfigType.MyReservation;
}
