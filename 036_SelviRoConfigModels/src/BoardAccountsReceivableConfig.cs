/*
 * Marks the board accounts receivable module through its help-text value and ConfigType. It adds
 * no fields beyond the base.
 */
using SelviRo.Core.Enums;
using SelviRo.Core.Enums.Config;
using SelviRo.Core.Models.Config;

namespace SelviRo.Config.Models;

public class BoardAccountsReceivableConfig : ConfigDetailBase
{
    public BoardAccountsReceivableConfig() : base(HelpTextModule.BoardAccountsReceivable)
    {
    }

    public override ConfigType ConfigType => ConfigType.BoardAccountsReceivable;
}
