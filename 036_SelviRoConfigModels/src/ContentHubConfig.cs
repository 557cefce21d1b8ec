/*
 * Holds content hub preview text and a URL. With no constructor, the base path applies:
 * HelpTextModule.None, empty Title and HelpText, and PreviewText and Url left null.
 */
using SelviRo.Core.Enums;
using SelviRo.Core.Enums.Config;
using SelviRo.Core.Models.Config;

namespace SelviRo.Config.Models;

public class ContentHubConfig : ConfigDetailBase
{
    public string PreviewText { get; set; }

    public string Url { get; set; }

    public override ConfigType ConfigType => ConfigType.ContentHub;
}
