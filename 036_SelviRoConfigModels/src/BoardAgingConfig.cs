/*
 * Board aging module entry, carrying only the base fields, its help-text module and ConfigType.
 */
using SelviRo.Core.Enums;
using SelviRo.Core.Enums.Config;
using SelviRo.Core.Models.Config;

namespace SelviRo.Config.Models;

public class BoardAgingConfig : ConfigDetailBase
{
    public BoardAgingConfig() : base(HelpTextModule.BoardAging)
    {
    }

    public override ConfigType ConfigType => ConfigType.BoardAging;
}
