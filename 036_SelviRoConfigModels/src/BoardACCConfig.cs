/*
 * Holds board ACC settings, here a single comment flag, identified by the BoardACC help-text
 * module and ConfigType.
 */
using SelviRo.Core.Enums;
using SelviRo.Core.Enums.Config;
using SelviRo.Core.Models.Config;

namespace SelviRo.Config.Models;

public class BoardACCConfig : ConfigDetailBase
{
    public BoardACCConfig() : base(HelpTextModule.BoardACC)
    {
    }

    public bool AllowToAddCommentACCReview { get; set; }

    public override ConfigType ConfigType => ConfigType.BoardACC;
}
