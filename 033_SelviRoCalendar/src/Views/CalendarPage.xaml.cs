/*
 * Defines the calendar tab page and the title, icon image and identifier that it is listed under
 * as a navigation item.
 */
namespace SelviRo.Calendar.Views
{
    using SelviRo.Core;
    using SelviRo.Core.Localization;
    using SelviRo.Core.Views;
    using Prism.Ioc;
    using Xamarin.Forms;
    using Xamarin.Forms.Xaml;

	public partial class CalendarPage : TabbedBasePage
    {
        #region Constructor
        public CalendarPage()
        {
            // Loads the layout declared in the page's XAML, and must run before any named elements
            // from that markup are used.
            this.InitializeComponent();
        }
        #endregion

        #region NavigationItem overrides
        public override string IconTitle => StringResources.MenuItemCalendar;

        public override string IconImageSource => "CalendarNew.png";

        public override string Id => PageNameConstants.NAMEOF_CALENDAR_PAGE;

     
        #endregion NavigationItem 
    }
}
