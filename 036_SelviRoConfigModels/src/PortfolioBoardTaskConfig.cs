/*
 * Portfolio board task module entry with only the base fields, its help-text module and
 * ConfigType.
 */
using SelviRo.Core.Enums;
using SelviRo.Core.Enums.Config;
using SelviRo.Core.Models.Config;

namespace SelviRo.Config.Models;

public class PortfolioBoardTaskConfig : ConfigDetailBase
{
    public PortfolioBoardTaskConfig() : base(HelpTextModule.PortfolioBoardTask)
    {
    }

    public override ConfigType ConfigType => ConfigType.PortfolioBoardTask;
}
