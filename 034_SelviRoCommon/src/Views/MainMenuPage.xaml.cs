/*
 * Tabbed page that flags itself as the main menu and supplies an icon image file, an empty icon
 * title and an identifier taken from a shared page-name constant.
 */
using SelviRo.Core;
using SelviRo.Core.Views;
using Xamarin.Forms;
using Xamarin.Forms.Xaml;

namespace SelviRo.Common.Views
{
    public partial class MainMenuPage : TabbedBasePage
    {
        public MainMenuPage()
        {
            // Loads the page's XAML markup before the page is used.
            InitializeComponent();
        }


        public override bool IsMainMenu
        {
            get
            {
                return true;
            }
        }

        public override string IconImageSource
        {
            get
            {
                return "EllipsisNew1.png";
            }
        }

        public override string IconTitle
        {
            get
            {
                return "";
            }
        }

        public override string Id
        {
            get
            {
                return PageNameConstants.NAMEOF_MAINMENU_PAGE;
            }
        }
    }
}
