/*
 * One help entry: an ID, the module it belongs to, a title, the text and a display switch.
 */
namespace SelviRo.Profile.DTOs
{
    public class HelpTextDTO
    {
        public int HelpTextID { get; set; }

        public string ModuleName { get; set; }

        public string Title { get; set; }

        public string HelpText { get; set; }

        public bool ShowHelp { get; set; }
    }


}
