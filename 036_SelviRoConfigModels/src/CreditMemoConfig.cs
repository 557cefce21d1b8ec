/*
 * Credit memo module entry with only the base fields, its help-text module and ConfigType.
 */
using SelviRo.Core.Enums;
using SelviRo.Core.Enums.Config;
using SelviRo.Core.Models.Config;

namespace SelviRo.Config.Models;

public class CreditMemoConfig : ConfigDetailBase
{
    public CreditMemoConfig() : base(HelpTextModule.CreditMemo)
    {
    }

    public override ConfigType ConfigType => ConfigType.CreditMemo;
}
