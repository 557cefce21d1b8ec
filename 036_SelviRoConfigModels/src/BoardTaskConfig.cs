/*
 * Board task module entry, carrying only the base fields, its help-text module and ConfigType.
 */
using SelviRo.Core.Enums;
using SelviRo.Core.Enums.Config;
using SelviRo.Core.Models.Config;

namespace SelviRo.Config.Models;

public class BoardTaskConfig : ConfigDetailBase
{
    public BoardTaskConfig() : base(HelpTextModule.BoardTask)
    {
    }

    public override ConfigType ConfigType => ConfigType.BoardTask;
}
