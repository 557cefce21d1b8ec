/*
 * Holds recurring payment settings with an optional earliest payment date, tagged with the
 * RecurringPayment help-text module.
 */
using System;
using SelviRo.Core.Enums;
using SelviRo.Core.Enums.Config;
using SelviRo.Core.Models.Config;

namespace SelviRo.Config.Models;

public class RecurringPaymentConfig : ConfigDetailBase
{
    public RecurringPaymentConfig() : base(HelpTextModule.RecurringPayment)
    {
    }

    /// <summary>
    /// Nullable, so it stays null when no earliest date has been assigned.
    /// </summary>
    public DateTime? EarliestRecurringPaymentDate { get; set; }

    public override ConfigType ConfigType => ConfigType.RecurringPayment;
}
