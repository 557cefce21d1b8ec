/*
 * Property contact module entry. It has no constructor, so it gets HelpTextModule.None from the
 * base.
 */
using SelviRo.Core.Enums.Config;

namespace SelviRo.Config.Models;
public class PropertyContactModuleConfig : ConfigDetailBase
{
    public override ConfigType ConfigType => ConfigType.PropertyContactModule;
}
