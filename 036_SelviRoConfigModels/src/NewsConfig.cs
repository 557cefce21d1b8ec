/*
 * News module entry with the base fields and one comment flag, which starts false, tagged with the
 * News help-text module.
 */
using SelviRo.Core.Enums;
using SelviRo.Core.Enums.Config;
using SelviRo.Core.Models.Config;

namespace SelviRo.Config.Models;

public class NewsConfig : ConfigDetailBase
{
    public NewsConfig() : base(HelpTextModule.News)
    {
    }

    public bool AllowToAddCommentBWorkOder { get; set; }

    public override ConfigType ConfigType => ConfigType.News;
}
