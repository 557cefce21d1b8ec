/*
 * FAQ module entry with only the base fields, help-text module and ConfigType.
 */
using SelviRo.Core.Enums;
using SelviRo.Core.Enums.Config;
using SelviRo.Core.Models.Config;

namespace SelviRo.Config.Models;

public class FaqConfig : ConfigDetailBase
{
    public FaqConfig() : base(HelpTextModule.Faq)
    {
    }

    public override ConfigType ConfigType => ConfigType.Faq;
}
