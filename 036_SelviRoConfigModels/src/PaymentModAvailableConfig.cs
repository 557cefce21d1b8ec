/*
 * Holds payment module availability settings: a subledger flag, defaulting to false, plus the
 * PaymentModAvailable help-text module and ConfigType.
 */
using SelviRo.Core.Enums;
using SelviRo.Core.Enums.Config;
using SelviRo.Core.Models.Config;

namespace SelviRo.Config.Models;

public class PaymentModAvailableConfig : ConfigDetailBase
{
    public PaymentModAvailableConfig() : base(HelpTextModule.PaymentModAvailable)
    {
    }

    public bool SubledgersEnabled { get; set; }

    public override ConfigType ConfigType => ConfigType.PaymentModAvailable;
}
