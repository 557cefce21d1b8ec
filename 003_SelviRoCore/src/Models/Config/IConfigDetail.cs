/*
 * A feature's configuration: its fixed ConfigType, help-text module, whether the widget is
 * available, whether help text shows, a title and the help text.
 */
using SelviRo.Core.Enums;
using SelviRo.Core.Enums.Config;
using Prism.Navigation.Xaml;

namespace SelviRo.Core.Models.Config
{
    public interface IConfigDetail
    {
        ConfigType ConfigType { get; }
        HelpTextModule HelpTextModule { get; set; }
        bool WidgetAvailable { get; set; }
        bool ShowHelpText { get; set; }
        string Title { get; set; }
        string HelpText { get; set; }
    }
}
