/*
 * Miscellaneous item module entry. With no constructor, it uses HelpTextModule.None.
 */
using SelviRo.Core.Enums.Config;

namespace SelviRo.Config.Models;

public class MISCItemConfig : ConfigDetailBase
{
    public override ConfigType ConfigType => ConfigType.MISCItem;
}
