/*
 * Holds account-information display settings: two balance-hiding flags and a day count. The module
 * is identified through the base help-text value and ConfigType.
 */
using SelviRo.Core.Enums;
using SelviRo.Core.Enums.Config;

namespace SelviRo.Config.Models;

public class AccountInformationConfig : ConfigDetailBase
{
    public AccountInformationConfig() : base(HelpTextModule.AccountInformation)
    {
    }

    public bool HideCurrentBalance { get; set; }

    public bool HideFutureBalance { get; set; }

    /// <summary>
    /// Stays 0 until set; no range is enforced here.
    /// </summary>
    public int ShowAccountInformationDaysInFuture { get; set; }

    public override ConfigType ConfigType => ConfigType.AccountInformation;
}
