/*
 * Holds reservation payment switches: blocked, offline allowed and online allowed. All three start
 * false and are independent, with no rule between them enforced here.
 */
using SelviRo.Core.Enums;
using SelviRo.Core.Enums.Config;
using SelviRo.Core.Models.Config;

namespace SelviRo.Config.Models;

public class ReservationConfig : ConfigDetailBase
{
    public ReservationConfig() : base(HelpTextModule.Reservation)
    {
    }

    public bool IsPaymentBlocked { get; set; }

    public bool AllowOfflinePayment { get; set; }

    public bool AllowOnlinePayment { get; set; }

    public override ConfigType ConfigType => ConfigType.Reservation;
}
