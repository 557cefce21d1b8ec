/*
 * Holds board violation settings: a status string used to disable comments, plus the
 * BoardViolation help-text module and ConfigType.
 */
using SelviRo.Core.Enums;
using SelviRo.Core.Enums.Config;
using SelviRo.Core.Models.Config;

namespace SelviRo.Config.Models;

public class BoardViolationConfig : ConfigDetailBase
{
    public BoardViolationConfig() : base(HelpTextModule.BoardViolation)
    {
        // Set to empty in the constructor, so it is never null unless a caller assigns null.
        DisabledCommentViolationStatus = string.Empty;
    }

    public string DisabledCommentViolationStatus { get; set; }

    public override ConfigType ConfigType => ConfigType.BoardViolation;
}
