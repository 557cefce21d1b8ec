/*
 * Provides the shared fields of every settings class that derives from it. The constructor records
 * which help-text module applies, starts Title and HelpText as empty strings, and sets both flags
 * to false. Subclasses supply only their own ConfigType and any extra settings.
 */
using SelviRo.Core.Enums;
using SelviRo.Core.Enums.Config;
using SelviRo.Core.Models.Config;

namespace SelviRo.Config.Models;

public abstract class ConfigDetailBase : IConfigDetail
{
    /// <summary>
    /// Subclasses that declare no constructor come through here and get HelpTextModule.None.
    /// </summary>
    protected ConfigDetailBase() : this(HelpTextModule.None)
    {
    }

    protected ConfigDetailBase(HelpTextModule helpTextModule)
    {
        HelpTextModule = helpTextModule;
        Title = string.Empty;
        HelpText = string.Empty;
        ShowHelpText = false;
        WidgetAvailable = false;
    }

    public HelpTextModule HelpTextModule { get; set; }

    public bool WidgetAvailable { get; set; }

    public bool ShowHelpText { get; set; }

    public string Title { get; set; }

    public string HelpText { get; set; }

    public abstract ConfigType ConfigType { get; }
}
