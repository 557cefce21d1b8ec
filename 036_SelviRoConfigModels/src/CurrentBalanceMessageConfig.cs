/*
 * Current balance message module entry, carrying only the base fields, its help-text module and
 * ConfigType.
 */
using SelviRo.Core.Enums;
using SelviRo.Core.Enums.Config;

namespace SelviRo.Config.Models;
public class CurrentBalanceMessageConfig : ConfigDetailBase
{
    public CurrentBalanceMessageConfig() : base(HelpTextModule.CurrentBalanceMessage)
    {
    }

    public override ConfigType ConfigType => ConfigType.CurrentBalanceMessage;
}
