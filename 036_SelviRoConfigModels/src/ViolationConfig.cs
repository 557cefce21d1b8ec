/*
 * Reuses the WorkOrderConfig settings for violations, passing its own help-text module and
 * reporting ConfigType.Violation.
 */
using SelviRo.Core.Enums;
using SelviRo.Core.Enums.Config;

namespace SelviRo.Config.Models;

public class ViolationConfig : WorkOrderConfig
{
    public ViolationConfig() : base(HelpTextModule.Violation)
    {
    }

    public override ConfigType ConfigType => ConfigType.Violation;
}
