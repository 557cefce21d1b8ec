/*
 * Holds document module settings: a default ordering string, started as empty rather than null,
 * alongside the Document help-text module.
 */
using SelviRo.Core.Enums;
using SelviRo.Core.Enums.Config;
using SelviRo.Core.Models.Config;

namespace SelviRo.Config.Models;

public class DocumentConfig : ConfigDetailBase
{
    public DocumentConfig() : base(HelpTextModule.Document)
    {
        DefaultOrder = string.Empty;
    }

    public string DefaultOrder { get; set; }

    public override ConfigType ConfigType => ConfigType.Document;
}
