/*
 * Registration module entry with only the base fields, its help-text module and ConfigType.
 */
using SelviRo.Core.Enums;
using SelviRo.Core.Enums.Config;
using SelviRo.Core.Models.Config;

namespace SelviRo.Config.Models;

public class RegistrationConfig : ConfigDetailBase
{
    public RegistrationConfig() : base(HelpTextModule.Registration)
    {
    }

    public override ConfigType ConfigType => ConfigType.Registration;
}
