/*
 * Holds a module's help title and text with a flag for whether to show help.
 */
namespace SelviRo.Core.Models.Common
{
    public class HelpText
    {
        public string ModuleName { get; set; }

        public string Text { get; set; }

        public string Title { get; set; }

        public bool ShowHelp { get; set; }
    }
}
