/*
 * Holds assistant module settings with a greeting string. Both constructors end with
 * HelpTextModule.None, empty Title and HelpText, and both flags false, while Greeting stays null.
 */
using SelviRo.Core.Enums;
using SelviRo.Core.Enums.Config;
using SelviRo.Core.Models.Config;

namespace SelviRo.Config.Models;

public class SunnyAiConfig : ConfigDetailBase
{
    public SunnyAiConfig() : this(HelpTextModule.None)
    {
    }

    /// <summary>
    /// Without an explicit base call, this first runs the base parameterless constructor, which
    /// already sets these same values. The assignments below then repeat them.
    /// </summary>
    protected SunnyAiConfig(HelpTextModule helpTextModule)
    {
        HelpTextModule = helpTextModule;
        Title = string.Empty;
        HelpText = string.Empty;
        ShowHelpText = false;
        WidgetAvailable = false;
    }

    public override ConfigType ConfigType => ConfigType.SunnyAI;

    public string Greeting { get; set; }
}
