/*
 * Identifies the assessment balance message module by its help-text value and ConfigType, and adds
 * no settings of its own.
 */
using SelviRo.Core.Enums;
using SelviRo.Core.Enums.Config;
using SelviRo.Core.Models.Config;

namespace SelviRo.Config.Models;
public class AssessmentBalanceMessageConfig : ConfigDetailBase
{
    public AssessmentBalanceMessageConfig() : base(HelpTextModule.AssessmentBalanceMessage)
    {
    }
    public override ConfigType ConfigType => ConfigType.AssessmentBalanceMessage;
}
