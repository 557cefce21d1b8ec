/*
 * Home owner list module entry with only the base fields, its help-text module and ConfigType.
 */
using SelviRo.Core.Enums;
using SelviRo.Core.Enums.Config;
using SelviRo.Core.Models.Config;

namespace SelviRo.Config.Models;

public class HomeOwnerListConfig : ConfigDetailBase
{
    public HomeOwnerListConfig() : base(HelpTextModule.HomeOwnerList)
    {
    }

    public override ConfigType ConfigType => ConfigType.HomeOwnerList;
}
