/*
 * One-time payment module entry, carrying only the base fields, help-text module and ConfigType.
 */
using SelviRo.Core.Enums;
using SelviRo.Core.Enums.Config;
using SelviRo.Core.Models.Config;

namespace SelviRo.Config.Models;

public class OneTimePaymentConfig : ConfigDetailBase
{
    public OneTimePaymentConfig() : base(HelpTextModule.OneTimePayment)
    {
    }

    public override ConfigType ConfigType => ConfigType.OneTimePayment;
}
