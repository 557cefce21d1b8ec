/*
 * Adds a calendar entry to the main menu's More section when the calendar configuration exists and
 * reports its widget as available.
 */
using System.Linq;
using System.Collections.Generic;
using SelviRo.Core.Localization;
using SelviRo.Core.Icons;
using SelviRo.Core.Models;
using SelviRo.Core.Models.Config;
using SelviRo.Core.Enums.Config;
using SelviRo.Core.Services;

namespace SelviRo.Calendar.Services
{
    public class CalendarMenuBuilder : MenuBuilderBase
    {
        public override void Build(IList<GroupedMenuItem> mainMenuItems, IConfigDetails configDetails)
        {
            var calendarConfig = configDetails.GetConfigDetail(ConfigType.Calendar);
            if (calendarConfig != null)
            {
                if (calendarConfig.WidgetAvailable)
                {
                    // If no More section exists, the null-conditional skips the add without error.
                    // The title falls back to the localized default when the configured title is
                    // null, empty or whitespace, and the item targets the "CalendarPage" name.
                    mainMenuItems.FirstOrDefault(item => item.SectionId == MenuSection.More)?.Add(
                        new MoreMenuItem(
                            !string.IsNullOrWhiteSpace(calendarConfig.Title) ? calendarConfig.Title : StringResources.MenuItemCalendar,
                            ImageSources.Calendar,
                            "CalendarPage", 2, true, TabIdentifiers.Calendar, false));
                }
            }
        }
    }
}
